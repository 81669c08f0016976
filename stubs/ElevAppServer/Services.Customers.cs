// The customers, administrators and payments jobs: the customer and administrator searches and
// cards with their elevators and account statements, and the collection of payments (choosing
// the invoices to collect, the cash and cheque payments, the note, sending them), over
// Store.Customers, Store.Administrators, Store.Elevators and Store.Invoices. Client_Customers,
// Client_Administrators and Client_Accounting check OperationOK.
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class CustomersService
    {
        /// <summary>The company's customers whose name (typeSearch "1"), address ("2"), town ("3"), or any of those or the code ("0") holds the text.</summary>
        public Results List_CustomerSearch(string deviceId, string typeSearch, string search, int index, int top)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var rows = Accounts.Search(S.Customers.Where(c => Store.Same(c.CompanyCode, S.Company.Codice)).OrderBy(c => c.Description), typeSearch, search, index, top,
                    c => c.Code, c => c.Description, c => c.Address, c => c.Locality);
                return R(EnResultsType.OperationOK, rows.Select(c => new Customer_ListItem
                {
                    Code = c.Code, Description = c.Description, Address = c.Address, Cap = c.Cap, Locality = c.Locality, Prov = c.Prov, CompanyCode = c.CompanyCode
                }).ToList());
            }
        }

        public Results Get_CustomerDetail(string deviceId, int code, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var c = S.CustomerOf(code.ToString(), companyCode);
                return c == null ? R(EnResultsType.NoData, null, "Cliente non trovato: " + code) : R(EnResultsType.OperationOK, Accounts.Details(c));
            }
        }

        /// <summary>The customer's invoices with their open balance; with an administrator named, its header too.</summary>
        public Results Get_Customer_StatementDetail(string deviceId, string customerCode, string administratorCode, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var c = S.CustomerOf(customerCode, companyCode);
                if (c == null) return R(EnResultsType.NoData, null, "Cliente non trovato: " + customerCode);
                return R(EnResultsType.OperationOK, Accounts.Statement(S, c, S.AdministratorOf(Store.CodeOrNull(administratorCode), c.CompanyCode)));
            }
        }
    }

    public partial class AdministratorsService
    {
        /// <summary>The company's administrators whose code (typeSearch "1"), address ("2"), town ("3"), or any of those or the name ("0") holds the text.</summary>
        public Results List_AdministratorSearch(string deviceId, string typeSearch, string search, int index, int top)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var rows = Accounts.Search(S.Administrators.Where(a => Store.Same(a.CompanyCode, S.Company.Codice)).OrderBy(a => a.Description), typeSearch, search, index, top,
                    a => a.Description, a => a.Code, a => a.Address, a => a.Locality);
                return R(EnResultsType.OperationOK, rows.Select(a => new Amministrator_ListItem
                {
                    Code = a.Code, Description = a.Description, Address = a.Address, Cap = a.Cap, Locality = a.Locality, Prov = a.Prov, CompanyCode = a.CompanyCode
                }).ToList());
            }
        }

        public Results Get_AdministratorDetail(string deviceId, string code, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var a = S.AdministratorOf(code, companyCode);
                return a == null ? R(EnResultsType.NoData, null, "Amministratore non trovato: " + code) : R(EnResultsType.OperationOK, Accounts.Details(a));
            }
        }

        public Results List_Elevators_Administrator(string deviceId, string code, string search, string companyCode) =>
            Elevators(deviceId, e => Store.Same(e.AdministratorCode, code), search, companyCode);

        public Results List_Elevators_Customer(string deviceId, string code, string search, string companyCode) =>
            Elevators(deviceId, e => Store.Same(e.CustomerCode, code), search, companyCode);

        Results Elevators(string deviceId, Func<Elevator, bool> whose, string search, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.OperationOK, S.Elevators.Where(e => whose(e) && (string.IsNullOrEmpty(companyCode) || Store.Same(e.CompanyCode, companyCode))
                        && Store.Matches(search, e.Code, e.Description, e.Address, e.Locality))
                    .OrderBy(e => e.Code).Select(e =>
                    {
                        var c = S.CustomerOf(e.CustomerCode, e.CompanyCode) ?? new Customer();
                        var a = S.AdministratorOf(e.AdministratorCode, e.CompanyCode) ?? new Administrator();
                        return new Elevator_ListItem
                        {
                            Code = e.Code, Description = e.Description, IndirizzoCompleto = e.FullAddress, Address = e.Address, Cap = e.Cap, Locality = e.Locality,
                            Prov = e.Prov, Matr = e.Matr, Agente = e.Agent, State = (int)(e.Ceased ? EnImpiantoStato.Cessato : EnImpiantoStato.Attivo),
                            PresenzaDisabile = e.DisabledPerson, CompanyCode = e.CompanyCode,
                            cust_Code = c.Code, cust_Description = c.Description, cust_Address = c.Address, cust_Cap = c.Cap, cust_Locality = c.Locality, cust_Prov = c.Prov,
                            amm_Code = a.Code, amm_Description = a.Description, amm_Address = a.Address, amm_Cap = a.Cap, amm_Locality = a.Locality, amm_Prov = a.Prov
                        };
                    }).ToList());
            }
        }

        /// <summary>The administrator's customers, each with its statement, and their total balance.</summary>
        public Results Get_Administrator_StatementDetail(string deviceId, string code, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var a = S.AdministratorOf(code, companyCode);
                if (a == null) return R(EnResultsType.NoData, null, "Amministratore non trovato: " + code);
                var customers = S.CustomersOf(null, a.Code, a.CompanyCode).OrderBy(c => c.Description).Select(c => Accounts.Statement(S, c, a)).ToList();
                return R(EnResultsType.OperationOK, new Amministrator_Statement_Details
                {
                    Administrator = Accounts.Details(a), AccountingEntries = customers, TotalBalance = Store.Eur(customers.Sum(c => c.TotalBalance)), CompanyCode = a.CompanyCode
                });
            }
        }
    }

    /// <summary>
    /// A party is a customer (its code given) or an administrator (no customer code, its code
    /// given): an administrator's lists hold all of its customers; the temporary payments and the
    /// note belong to the party.
    /// </summary>
    public partial class AccountingService
    {
        string Company(string companyCode) => string.IsNullOrEmpty(companyCode) ? S.Company.Codice : companyCode;

        /// <summary>An invoice's movements (the invoice, then the payments registered) and instalments.</summary>
        public Results Get_Statement_Details(string deviceId, string CustomerCode, string AdministratorCode, string NumRif, string DateRif, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var c = S.CustomerOf(CustomerCode, Company(companyCode));
                var i = c == null ? null : S.InvoicesOf(c).FirstOrDefault(x => Store.Same(x.NumDoc, NumRif) && Store.Same(x.DateRif, DateRif));
                if (i == null) return R(EnResultsType.NoData, null, $"Partita {NumRif} del {DateRif} non trovata");
                var entries = new List<Accounting_AccountingEntry> { Accounts.Entry(i, i.DateDoc, "Fattura", i.Total, i.WithholdingTax) };
                entries.AddRange(i.Movements.Select(m => Accounts.Entry(i, m.Date, m.Causal, m.Amount, m.WithholdingTax, m.PaymentType)));
                return R(EnResultsType.OperationOK, new Accounting_Statement_Details
                {
                    Customer = Accounts.Details(c), Administrator = Accounts.Details(S.AdministratorOf(Store.CodeOrNull(AdministratorCode), c.CompanyCode)),
                    AccountingEntries = entries, TotalBalance = i.ResidualGross, TotalBalanceString = Store.Eur(i.ResidualGross), CompanyCode = c.CompanyCode,
                    AccountingEntryExpiration = i.Instalments.OrderBy(x => x.Date).Select((x, n) => new Accounting_AccountingEntryExpiration
                    {
                        instalment_index = n + 1, instalment_description = "Rata " + (n + 1), installment_amount = x.Amount, installment_amount_Tostring = Store.Eur(x.Amount),
                        expiration_date = x.Date, expiration_date_Tostring = Store.Day(x.Date)
                    }).ToList()
                });
            }
        }

        /// <summary>The party's invoices to collect, per customer; onlyPayment leaves out those already sent.</summary>
        public Results Get_Accounting_Encashment_List(string deviceId, string customerCode, string administratorCode, string numDoc, string dateDoc, bool onlyPayment, bool loadExpandAll, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.OperationOK, Accounts.EncashmentList(S, customerCode, administratorCode, Company(companyCode), onlyPayment, loadExpandAll));
            }
        }

        /// <summary>Chooses how one invoice is collected: net or gross, in full or on account of pay_Down.</summary>
        public Results Save_Accounting_Encashment_Item(string deviceId, string customerCode, string customerCodeFilter, string administratorCode, string numRif, string dateRif, string pay_Type_Net_Gross, string pay_Type_Down_Balance, string pay_Down, string residualCrossAmount, string residualNetAmount, string residualWithholdingTax, string assessable, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var i = Invoice(customerCode, numRif, dateRif, companyCode);
                if (i == null) return R(EnResultsType.NoData, null, $"Partita {numRif} del {dateRif} non trovata");
                if (i.State == "5") return R(EnResultsType.Error, null, $"La partita {numRif} è già stata trasmessa");
                bool onAccount = pay_Type_Down_Balance == "1";
                var down = Store.Amount(pay_Down);
                if (onAccount && (down == null || down <= 0)) return R(EnResultsType.Error, null, "Inserire un importo in acconto valido");
                i.Choose(onAccount ? "3" : "2", pay_Type_Net_Gross == "1" ? "1" : "0", onAccount ? "1" : "0", onAccount ? down.Value : 0);
                return R(EnResultsType.OperationOK, Accounts.EncashmentList(S, customerCode, administratorCode, Company(companyCode), false, true));
            }
        }

        /// <summary>Collects the customer's invoices listed, in full; where no choice was made, net when ForceNet says so.</summary>
        public Results Save_Accounting_Encashment_Items_PayAll(string deviceId, string customerCode, string customerCodeFilter, string administratorCode, List<Accounting_Encashment_Customer_Statement_Details> statements, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                foreach (var st in statements ?? new List<Accounting_Encashment_Customer_Statement_Details>())
                {
                    var i = Invoice(customerCode, st.NumRif, st.DateRif, companyCode);
                    if (i == null || i.State == "5") continue;
                    string netGross = st.Pay_Type_NetGross == "-1" || st.Pay_Type_NetGross == null ? (st.ForceNet == true ? "0" : "1") : st.Pay_Type_NetGross;
                    var down = st.Pay_Type_DownBalance == "1" ? Store.Amount(st.AmountDown_Temp) ?? 0 : 0;
                    i.Choose(down > 0 ? "3" : "2", netGross, down > 0 ? "1" : "0", down);
                }
                return R(EnResultsType.OperationOK, Accounts.EncashmentList(S, customerCode, administratorCode, Company(companyCode), false, true));
            }
        }

        /// <summary>Drops the choice made for one invoice.</summary>
        public Results Delete_Accounting_Encashment_Item(string deviceId, string customerCode, string administratorCode, string numDoc, string dateDoc, string numRif, string dateRif, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var i = Invoice(customerCode, numRif, dateRif, companyCode);
                if (i == null) return R(EnResultsType.NoData, null, $"Partita {numRif} del {dateRif} non trovata");
                if (i.State != "5") i.Choose("1", "-1", "-1", 0);
                return R(EnResultsType.OperationOK);
            }
        }

        /// <summary>Drops the choices made for all the customer's invoices not yet sent.</summary>
        public Results Delete_Accounting_Encashment_Customer(string deviceId, string customerCode, string administratorCode, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                foreach (var c in S.CustomersOf(customerCode, null, Company(companyCode)))
                    foreach (var i in S.InvoicesOf(c).Where(i => i.State != "5")) i.Choose("1", "-1", "-1", 0);
                return R(EnResultsType.OperationOK, Accounts.EncashmentList(S, customerCode, administratorCode, Company(companyCode), false, true));
            }
        }

        public Results Get_Accounting_Payments_Temp(string deviceId, string customerCode, string administratorCode, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.OperationOK, Accounts.PaymentsTemp(S, customerCode, administratorCode, Company(companyCode)));
            }
        }

        /// <summary>Adds (id 0) or changes a cash (paymentType 2) or cheque (1) payment of the party.</summary>
        public Results Save_Accounting_Payment_Temp(string deviceId, string customerCode, string administratorCode, int id, string amount, string note, string bankCheck_Number, string bankCheck_Date, string photoData, int paymentType, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var value = Store.Amount(amount);
                if (value == null || value < 0) return R(EnResultsType.Error, null, "Importo non valido: " + amount);
                if (!Enum.IsDefined(typeof(EnPaymentType), paymentType)) return R(EnResultsType.Error, null, "Tipo di pagamento sconosciuto: " + paymentType);
                string company = Company(companyCode), customer = Store.CodeOrNull(customerCode), administrator = customer == null ? Store.CodeOrNull(administratorCode) : null;
                var p = S.TempPayments.FirstOrDefault(x => x.Id == id && id != 0 && Store.Same(x.CompanyCode, company) && Store.SameParty(x.CustomerCode, x.AdministratorCode, customerCode, administratorCode));
                if (p == null && id != 0) return R(EnResultsType.NoData, null, "Pagamento non trovato: " + id);
                if (p == null)
                    S.TempPayments.Add(p = new TempPayment { Id = S.TempPayments.Select(x => x.Id).DefaultIfEmpty().Max() + 1, CompanyCode = company, CustomerCode = customer, AdministratorCode = administrator });
                p.Type = (EnPaymentType)paymentType;
                p.Amount = value.Value;
                p.Note = note;
                p.BankCheckNumber = bankCheck_Number;
                p.BankCheckDate = bankCheck_Date;
                p.Photo = photoData;
                return R(EnResultsType.OperationOK, Accounts.PaymentsTemp(S, customerCode, administratorCode, company));
            }
        }

        public Results Delete_Accounting_Payment_Temp(string deviceId, string customerCode, string administratorCode, int id, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                S.TempPayments.RemoveAll(x => x.Id == id && Store.Same(x.CompanyCode, Company(companyCode)) && Store.SameParty(x.CustomerCode, x.AdministratorCode, customerCode, administratorCode));
                return R(EnResultsType.OperationOK);
            }
        }

        /// <summary>
        /// Sends the party's collection: the temporary payments and the invoices chosen become an
        /// Encashment, each invoice gets the payment as a movement and shows as sent ("5"), and the
        /// temporary payments are emptied.
        /// </summary>
        public Results Save_Accounting_Payments_Temp(string deviceId, string customerCode, string administratorCode, string companyCode)
        {
            lock (S)
            {
                var user = S.UserOfDevice(deviceId);
                if (user == null) return NotLoggedIn();
                string company = Company(companyCode), customer = Store.CodeOrNull(customerCode), administrator = customer == null ? Store.CodeOrNull(administratorCode) : null;
                var payments = S.TempPayments.Where(x => Store.Same(x.CompanyCode, company) && Store.SameParty(x.CustomerCode, x.AdministratorCode, customerCode, administratorCode)).ToList();
                if (payments.Sum(x => x.Amount) <= 0) return R(EnResultsType.Error, null, "Nessun importo incassato da inviare");
                var sent = new Encashment
                {
                    Id = S.Encashments.Count + 1, When = DateTime.Now, User = user.Code, CompanyCode = company, CustomerCode = customer, AdministratorCode = administrator, Payments = payments,
                    Note = S.AccountingNotes.FirstOrDefault(n => Store.Same(n.CompanyCode, company) && Store.SameParty(n.CustomerCode, n.AdministratorCode, customerCode, administratorCode))?.Text
                };
                string paidBy = string.Join(", ", payments.Select(x => x.Type).Distinct().Select(t => t == EnPaymentType.Cash ? "Contanti" : "Assegno"));
                foreach (var c in S.CustomersOf(customerCode, administratorCode, company))
                    foreach (var i in S.InvoicesOf(c).Where(i => i.Chosen).ToList())
                    {
                        sent.Items.Add(new EncashedItem { CustomerCode = c.Code, NumDoc = i.NumDoc, DateRif = i.DateRif, Amount = i.ToCollect, Net = i.Net, InFull = i.State == "2" });
                        i.Movements.Add(new Movement { Date = DateTime.Today, Causal = "Incasso", Amount = i.Settles, WithholdingTax = Math.Round(i.Settles - i.ToCollect, 2), PaymentType = paidBy });
                        i.State = "5";
                    }
                S.Encashments.Add(sent);
                S.TempPayments.RemoveAll(payments.Contains);
                return R(EnResultsType.OperationOK, Accounts.EncashmentList(S, customerCode, administratorCode, company, false, true));
            }
        }

        /// <summary>The party's note; an empty text removes it.</summary>
        public Results Save_Accounting_Notes(string deviceId, string customerCode, string administratorCode, string notes, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                string company = Company(companyCode), customer = Store.CodeOrNull(customerCode);
                S.AccountingNotes.RemoveAll(n => Store.Same(n.CompanyCode, company) && Store.SameParty(n.CustomerCode, n.AdministratorCode, customerCode, administratorCode));
                if (!string.IsNullOrEmpty(notes))
                    S.AccountingNotes.Add(new AccountingNote { CompanyCode = company, CustomerCode = customer, AdministratorCode = customer == null ? Store.CodeOrNull(administratorCode) : null, Text = notes });
                return R(EnResultsType.OperationOK);
            }
        }

        /// <summary>The party's note, "" when there is none.</summary>
        public Results Get_Accounting_Notes(string deviceId, string customerCode, string administratorCode, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.OperationOK, S.AccountingNotes.FirstOrDefault(n => Store.Same(n.CompanyCode, Company(companyCode))
                    && Store.SameParty(n.CustomerCode, n.AdministratorCode, customerCode, administratorCode))?.Text ?? "");
            }
        }

        Invoice Invoice(string customerCode, string numRif, string dateRif, string companyCode) =>
            S.Invoices.FirstOrDefault(i => Store.Same(i.CompanyCode, Company(companyCode)) && Store.Same(i.CustomerCode, Store.CodeOrNull(customerCode))
                && Store.Same(i.NumDoc, numRif) && Store.Same(i.DateRif, dateRif));
    }

    /// <summary>The store's rows as the wire models the pages read.</summary>
    static class Accounts
    {
        /// <summary>The rows whose field number typeSearch holds the text, any field for "0"; a page of top rows (all for 0) from index.</summary>
        public static IEnumerable<T> Search<T>(IEnumerable<T> rows, string typeSearch, string search, int index, int top, params Func<T, string>[] fields)
        {
            int n = int.TryParse(typeSearch, out var t) && t > 0 && t < fields.Length ? t : 0;
            rows = rows.Where(r => n > 0 ? Store.Matches(search, fields[n](r)) : Store.Matches(search, fields.Select(f => f(r)).ToArray())).Skip(Math.Max(index, 0));
            return top > 0 ? rows.Take(top) : rows;
        }

        public static Customer_Details Details(Customer c) => c == null ? null : new Customer_Details
        {
            Code = int.TryParse(c.Code, out var code) ? code : 0, Description = c.Description, Address = c.Address, Cap = c.Cap, Locality = c.Locality,
            Prov = c.Prov, Tel = c.Tel, TelFax = c.TelFax, CompanyCode = c.CompanyCode
        };

        public static Amministrator_Details Details(Administrator a) => a == null ? null : new Amministrator_Details
        {
            id = int.TryParse(a.Code, out var id) ? id : 0, Code = a.Code, Description = a.Description, Address = a.Address, Cap = a.Cap, Locality = a.Locality,
            Prov = a.Prov, Tel = a.Tel ?? "", TelMobile = a.TelMobile ?? "", Email = a.Email, CompanyCode = a.CompanyCode
        };

        /// <summary>The customer's invoices with what is left to pay on each.</summary>
        public static Customer_Statement_Details Statement(Store s, Customer c, Administrator a)
        {
            var invoices = s.InvoicesOf(c).ToList();
            double balance = Math.Round(invoices.Sum(i => i.ResidualGross), 2);
            return new Customer_Statement_Details
            {
                Customer = Details(c), Administrator = Details(a), TotalBalance = balance, TotalBalanceString = Store.Eur(balance), CompanyCode = c.CompanyCode,
                AccountingEntries = invoices.Select(i => Entry(i, i.DateDoc, "Fattura", i.ResidualGross, i.ResidualWithholding, i.PaymentType)).ToList()
            };
        }

        public static Accounting_AccountingEntry Entry(Invoice i, DateTime date, string causal, double gross, double withholding, string paymentType = null) => new Accounting_AccountingEntry
        {
            Assessable = i.Assessable, Balance_Total = gross, Balance_Total_toString = Store.Eur(gross), WithholdingTax = withholding,
            WithholdingTax_ToString = Store.Eur(withholding), Balance_Net = Math.Round(gross - withholding, 2), Balance_Net_toString = Store.Eur(gross - withholding),
            DocumentID = i.NumDoc, Date = date, Date_toString = Store.Day(date), NRif = i.NumDoc, DateRif = i.DateRif, Causal = causal,
            Document = $"Fattura {i.NumDoc} del {i.DateRif}", PaymentType = paymentType ?? i.PaymentType
        };

        /// <summary>
        /// The party's invoices still open or sent (sent ones left out when onlyPayment), per
        /// customer, with what is chosen to collect; with an administrator named, all its customers.
        /// </summary>
        public static Accounting_Encashment_List EncashmentList(Store s, string customerCode, string administratorCode, string company, bool onlyPayment, bool loadExpandAll)
        {
            var a = s.AdministratorOf(Store.CodeOrNull(administratorCode), company);
            var customers = new List<Accounting_Encashment_Customer>();
            foreach (var c in a != null ? s.CustomersOf(null, a.Code, company) : s.CustomersOf(customerCode, null, company))
            {
                var items = s.InvoicesOf(c).Where(i => i.State == "5" ? !onlyPayment : i.ResidualGross > 0).ToList();
                if (items.Count == 0) continue;
                var chosen = items.Where(i => i.Chosen).ToList();
                var summary = chosen.Select(i => Summary(i.NumDoc, i.DateRif, i.State == "2" ? i.ToCollect : 0, i.State == "3" ? i.ToCollect : 0, 0)).ToList();
                if (chosen.Count > 0)
                    summary.Add(Summary(null, null, chosen.Where(i => i.State == "2").Sum(i => i.ToCollect), chosen.Where(i => i.State == "3").Sum(i => i.ToCollect), chosen.Count));
                customers.Add(new Accounting_Encashment_Customer
                {
                    Customer = Details(c), CompanyCode = c.CompanyCode, Collapsed = !loadExpandAll, SummaryList = summary,
                    Total_Amount = items.Sum(i => i.ResidualGross), Total_Amount_toString = Store.Eur(items.Sum(i => i.ResidualGross)),
                    Total_Pay = chosen.Sum(i => i.ToCollect), Total_Pay_toString = Store.Eur(chosen.Sum(i => i.ToCollect)),
                    StatementList = items.Select(i => new Accounting_Encashment_Customer_Statement_Details
                    {
                        NumDoc = i.NumDoc, DateDoc = i.DateRif, NumRif = i.NumDoc, DateRif = i.DateRif, DocumentId = i.NumDoc, CompanyCode = i.CompanyCode,
                        ExpirationDate = i.NextDue == null ? "" : Store.Day(i.NextDue.Value), Assessable = Store.Eur(i.Assessable), Iva = Store.Eur(i.Iva),
                        TotalAmount = Store.Eur(i.Total), DownPayment = Store.Eur(i.Paid), ResidualGrossAmount = Store.Eur(i.ResidualGross),
                        ResidualWithholdingTax = Store.Eur(i.ResidualWithholding), ResidualNetAmount = Store.Eur(i.ResidualNet), State = i.State,
                        Pay_Type_NetGross = i.PayNetGross, Pay_Type_DownBalance = i.PayDownBalance, AmountDown_Temp = i.State == "3" ? Store.Eur(i.AmountDown) : "",
                        ForceNet = i.WithholdingTax > 0, ForceDownBalance = true
                    }).ToList()
                });
            }
            return new Accounting_Encashment_List
            {
                Administrator = Details(a), Customers = customers, CompanyCode = company,
                Total_Amount = customers.Sum(c => c.Total_Amount), Total_Amount_toString = Store.Eur(customers.Sum(c => c.Total_Amount)),
                Total_Pay = customers.Sum(c => c.Total_Pay), Total_Pay_toString = Store.Eur(customers.Sum(c => c.Total_Pay))
            };
        }

        static Accounting_Encashment_Customer_Summary Summary(string numDoc, string dateDoc, double inFull, double onAccount, int count) => new Accounting_Encashment_Customer_Summary
        {
            NumDoc = numDoc, DateDoc = dateDoc, AmountPayment = inFull, AmountPayment_string = Store.Eur(inFull), DownPayment = onAccount,
            DownPayment_string = Store.Eur(onAccount), DownBalance = inFull == 0 && onAccount > 0 ? 1 : 0, TotalAmount = inFull + onAccount,
            TotalAmount_string = Store.Eur(inFull + onAccount), DocCount = count
        };

        /// <summary>What the party's chosen invoices expect, against the cash and cheques entered so far.</summary>
        public static Accounting_Payments_Temp_Details PaymentsTemp(Store s, string customerCode, string administratorCode, string company)
        {
            bool byAdministrator = Store.CodeOrNull(customerCode) == null;
            var chosen = s.CustomersOf(customerCode, administratorCode, company).SelectMany(s.InvoicesOf).Where(i => i.Chosen).ToList();
            var payments = s.TempPayments.Where(x => Store.Same(x.CompanyCode, company) && Store.SameParty(x.CustomerCode, x.AdministratorCode, customerCode, administratorCode)).ToList();
            decimal inFull = D(chosen.Where(i => i.State == "2").Sum(i => i.ToCollect)), onAccount = D(chosen.Where(i => i.State == "3").Sum(i => i.ToCollect));
            decimal paid = D(payments.Sum(x => x.Amount)), cash = D(payments.Where(x => x.Type == EnPaymentType.Cash).Sum(x => x.Amount));
            decimal withheld = D(chosen.Sum(i => i.WithholdingTax * i.Settles / i.Total)), kept = D(chosen.Where(i => i.Net).Sum(i => i.Settles - i.ToCollect));
            decimal assessable = D(chosen.Sum(i => i.Assessable * i.Settles / i.Total));
            return new Accounting_Payments_Temp_Details
            {
                CompanyCode = company, Customer = byAdministrator ? null : Details(s.CustomerOf(customerCode, company)),
                Administrator = byAdministrator ? Details(s.AdministratorOf(Store.CodeOrNull(administratorCode), company)) : null,
                TotalPaymentExpected = inFull + onAccount, TotalPaymentExpected_ToString = E(inFull + onAccount), PaymentBalanceExpected = inFull,
                PaymentBalanceExpected_ToString = E(inFull), PaymentPartExpected = onAccount, PaymentPartExpected_ToString = E(onAccount),
                TotalAssessable = assessable, TotalAssessable_ToString = E(assessable), TotalPayment = paid, TotalPayment_ToString = E(paid),
                WithholdingTax = kept, WithholdingTax_ToString = E(kept), AdministratorDiscount_ToString = "",
                Payments = payments.Select(x => new Accounting_Payment_Temp
                {
                    Id = x.Id, Amount = x.Amount, Amount_ToString = Store.Eur(x.Amount), Type = x.Type, Note = x.Note ?? "", BankCheck_Number = x.BankCheckNumber,
                    BankCheck_Date = x.BankCheckDate, PhotoToBase = x.Photo ?? ""
                }).ToList(),
                Summary = new Accounting_Payment_Summary
                {
                    Payments = new List<Accounting_Payment_Summary_Temp>
                    {
                        Row("Atteso", inFull + onAccount, inFull, onAccount, chosen.Count),
                        Row("Incassato", paid, Math.Min(paid, inFull), paid - Math.Min(paid, inFull), payments.Count),
                        Row("Contanti", cash, 0, 0, payments.Count(x => x.Type == EnPaymentType.Cash)),
                        Row("Assegni", paid - cash, 0, 0, payments.Count(x => x.Type == EnPaymentType.BankCheck))
                    },
                    WithholdingTaxs = new List<Accounting_WithholdingTax_Summary_Temp>
                    {
                        new Accounting_WithholdingTax_Summary_Temp
                        {
                            Id = 1, Type = "Ritenuta", Calculated = withheld, Amount_Calculated = E(withheld), Residual = kept, Amount_Residual = E(kept),
                            Deleted = withheld - kept, Amount_Deleted = E(withheld - kept), Amount_Forced = E(0)
                        }
                    }
                }
            };
        }

        static Accounting_Payment_Summary_Temp Row(string type, decimal total, decimal inFull, decimal onAccount, int count) => new Accounting_Payment_Summary_Temp
        {
            Type = type, Amount_Total = total, Amount_Total_ToString = E(total), Amount_Balance = inFull, Amount_Balance_ToString = E(inFull),
            Amount_Part = onAccount, Amount_Part_ToString = E(onAccount), NDocument = count, NDocument_ToString = count.ToString()
        };

        static decimal D(double v) => Math.Round((decimal)v, 2);
        static string E(decimal v) => v.ToString("N2", Store.Italian);
    }
}
