// The elevator registry's operations (J20-J22, J26) over Store.Elevators and the rows of
// Store.ElevatorRegistry.cs and Store.Companies.cs. Client_Impianti checks Corretto, Client_Elevators and
// Client_Estimate.Get_Elenco_PreventiviOrdini check OperationOK; Get_EstimateAdministrator_List's
// caller checks no code, so it answers Success.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class ImpiantiService
    {
        /// <summary>The technical data of the elevator Code in the user's companies (all zero when none are recorded).</summary>
        public Results Get_Impianto_DatiTecnici(string deviceId, string Code)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                if (u == null) return NotLoggedIn();
                var e = S.Elevators.FirstOrDefault(x => Store.Same(x.Code, Code) && S.IsCompanyOf(u, x.CompanyCode));
                if (e == null) return R(EnResultsType.NoData, null, "Impianto non trovato: " + Code);
                var data = S.DataOf(e)?.TechnicalData ?? new Impianto_DatiTecnici();
                data.Codice = e.Code;
                data.CompanyCode = e.CompanyCode;
                return R(EnResultsType.Corretto, data);
            }
        }

        /// <summary>The tag with this id, when it was written for an elevator of one of the user's companies.</summary>
        public Results Get_Tag(string deviceId, string idTag)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                if (u == null) return NotLoggedIn();
                var tag = S.NfcTags.FirstOrDefault(t => Store.Same(t.Code, idTag) && S.IsCompanyOf(u, t.Ditta));
                return tag == null ? R(EnResultsType.NoData, null, "Tag non registrato: " + idTag) : R(EnResultsType.Corretto, tag);
            }
        }

        /// <summary>Stores the tag (its id in Code) against the elevator ExternalCode of the company Ditta; a tag written again moves to the new elevator.</summary>
        public Results Set_Tag_Impianto(string deviceId, TagNfc tag)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                if (u == null) return NotLoggedIn();
                if (tag == null || string.IsNullOrWhiteSpace(tag.Code)) return R(EnResultsType.Error, null, "Tag senza identificativo");
                if (!S.IsCompanyOf(u, tag.Ditta) || S.ElevatorOf(tag.ExternalCode, tag.Ditta) == null)
                    return R(EnResultsType.Error, null, $"Impianto non trovato: {tag.ExternalCode} ({tag.Ditta})");
                S.NfcTags.RemoveAll(t => Store.Same(t.Code, tag.Code));
                tag.Id = S.NfcTags.Select(t => t.Id).DefaultIfEmpty().Max() + 1;
                S.NfcTags.Add(tag);
                return R(EnResultsType.Corretto, tag);
            }
        }
    }

    public partial class ElevatorsService
    {
        /// <summary>
        /// The company's elevators whose field typeSearch holds the search text (0 all fields, 1 code,
        /// 2 address, 3 town, 4 agent, 5 location, 6 customer), ceased ones only when asked, top rows from index.
        /// </summary>
        public Results List_ElevatorSearch(string deviceId, string typeSearch, string search, bool? visualizzaCessati, int index, int top, string IdRisorsa)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var rows = S.Elevators.Where(e => Store.Same(e.CompanyCode, S.Company.Codice) && (visualizzaCessati == true || !e.Ceased))
                    .Where(e =>
                    {
                        var c = S.CustomerOf(e.CustomerCode, e.CompanyCode)?.Description;
                        switch (typeSearch)
                        {
                            case "1": return Store.Matches(search, e.Code, e.Description);
                            case "2": return Store.Matches(search, e.Address);
                            case "3": return Store.Matches(search, e.Locality);
                            case "4": return Store.Matches(search, e.Agent);
                            case "5": return Store.Matches(search, e.FullAddress);
                            case "6": return Store.Matches(search, c);
                            default: return Store.Matches(search, e.Code, e.Description, e.Address, e.Locality, e.Agent, e.Matr, c);
                        }
                    })
                    .OrderBy(e => e.Code).Skip(Math.Max(index, 0));
                if (top > 0) rows = rows.Take(top);
                return R(EnResultsType.OperationOK, rows.Select(e =>
                {
                    var a = Administrator(S, e);
                    var c = S.CustomerOf(e.CustomerCode, e.CompanyCode);
                    return new Elevator_ListItem
                    {
                        Code = e.Code, Description = e.Description, IndirizzoCompleto = e.Address + " " + e.Locality, Address = e.Address, Cap = e.Cap,
                        Locality = e.Locality, Prov = e.Prov, Matr = e.Matr, Agente = e.Agent, State = e.Ceased ? 0 : 1, PresenzaDisabile = e.DisabledPerson,
                        CompanyCode = e.CompanyCode, CustomerCode = int.TryParse(e.CustomerCode, out var cc) ? cc : 0, DataLastUpdate = e.LastUpdate,
                        amm_Code = a?.Code, amm_Description = a?.Description, amm_Address = a?.Address, amm_Cap = a?.Cap, amm_Locality = a?.Locality, amm_Prov = a?.Prov,
                        cust_Code = c?.Code, cust_Description = c?.Description, cust_Address = c?.Address, cust_Cap = c?.Cap, cust_Locality = c?.Locality, cust_Prov = c?.Prov
                    };
                }).ToList());
            }
        }

        public Results Get_ElevatorDetail(string deviceId, string code, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var e = S.ElevatorOf(code, companyCode);
                return e == null ? R(EnResultsType.NoData, null, "Impianto non trovato: " + code) : R(EnResultsType.OperationOK, Details(S, e));
            }
        }

        /// <summary>The elevator's contract, fee and inspection data with its address, customer and administrator.</summary>
        public Results Get_ElevatorRegistry(string deviceId, string code, string companyCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var e = S.ElevatorOf(code, companyCode);
                if (e == null) return R(EnResultsType.NoData, null, "Impianto non trovato: " + code);
                var r = S.DataOf(e)?.Registry ?? new Elevator_Registry();
                var c = S.CustomerOf(e.CustomerCode, e.CompanyCode);
                var it = CultureInfo.GetCultureInfo("it-IT");
                r.Code = e.Code;
                r.CodiceDescrittivo = e.Description;
                r.Address = e.Address;
                r.Cap = e.Cap;
                r.Locality = e.Locality;
                r.Prov = e.Prov;
                r.Matr = e.Matr;
                r.Contract_Description = r.Contract_Description ?? e.ContractType;
                r.Administrator = Accounts.Details(Administrator(S, e)) ?? new Amministrator_Details();
                r.Customer_Code = int.TryParse(e.CustomerCode, out var cc) ? cc : 0;
                r.Customer_Description = c?.Description;
                r.Fee_Amount_tostring = r.Fee_Amount.ToString("C", it);
                r.Derogation_Amount_tostring = r.Derogation_Amount.ToString("C", it);
                return R(EnResultsType.OperationOK, r);
            }
        }

        /// <summary>The elevator's own administrator, else its customer's.</summary>
        internal static Administrator Administrator(Store s, Elevator e) =>
            s.AdministratorOf(e.AdministratorCode ?? s.CustomerOf(e.CustomerCode, e.CompanyCode)?.AdministratorCode, e.CompanyCode);

        internal static Elevator_Details Details(Store s, Elevator e) => new Elevator_Details
        {
            Code = e.Code, Agente = e.Agent, Address = e.Address, Cap = e.Cap, Locality = e.Locality, Prov = e.Prov, Matr = e.Matr,
            IsContrattualizzato = !e.Ceased && !string.IsNullOrEmpty(e.ContractType), PresenzaDisabile = e.DisabledPerson,
            administrator = Accounts.Details(Administrator(s, e)), CompanyCode = e.CompanyCode,
            CustomerCode = int.TryParse(e.CustomerCode, out var c) ? c : 0, DataLastUpdate = e.LastUpdate
        };
    }

    public partial class EstimateService
    {
        /// <summary>
        /// The elevator's documents dated from InizioRicerca: Filtro 1 its history (quotes, orders in
        /// progress and done), 2 the quotes in progress, 3 the orders in progress. Newest first.
        /// </summary>
        public Results Get_Elenco_PreventiviOrdini(string deviceId, string ImpiantoCodice, DateTime InizioRicerca, int Filtro)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                if (u == null) return NotLoggedIn();
                Func<Estimate, bool> wanted;
                switch (Filtro)
                {
                    case 1: wanted = d => d.Order || !d.Closed; break;
                    case 2: wanted = d => !d.Order && !d.Closed; break;
                    case 3: wanted = d => d.Order && !d.Closed; break;
                    default: return R(EnResultsType.Error, null, "Filtro sconosciuto: " + Filtro);
                }
                return R(EnResultsType.OperationOK, S.Estimates
                    .Where(d => Store.Same(d.ElevatorCode, ImpiantoCodice) && S.IsCompanyOf(u, d.CompanyCode) && d.Date >= InizioRicerca && wanted(d))
                    .OrderByDescending(d => d.Date).Select(d => new PreventiviOrdini_Lista
                    {
                        Codice_Impianto = d.ElevatorCode, Descrizione_Impianto = S.ElevatorOf(d.ElevatorCode, d.CompanyCode)?.FullAddress,
                        NumeroDocumento = d.Number, DataDocumento = d.Date, Documento_Descrizione = d.Description, NumeroTipoDocumento = d.TypeDoc,
                        Lavori = d.Works.Select((w, i) => new Lavoro_Componenti { Sequenza = i + 1, DescrizioneSintetica = w }).ToList(),
                        EnStatoPreventiviOrdini = !d.Order ? EnStatoPreventiviOrdini.Preventivo : d.Closed ? EnStatoPreventiviOrdini.Evasi : EnStatoPreventiviOrdini.Ordine
                    }).ToList());
            }
        }

        /// <summary>
        /// The quotes and orders of a customer, an administrator or an elevator ("null" or empty: any),
        /// grouped by customer and elevator. Closed orders only when filterViewOrderClosed is "true",
        /// closed quotes only when filterEstimateOrderClosed is "true"; numDoc and dateDoc narrow it to one document.
        /// </summary>
        public Results Get_EstimateAdministrator_List(string deviceId, string customerCode, string administratorCode, string filterViewOrderClosed, string filterEstimateOrderClosed, string elevatorCode, string numDoc, string dateDoc)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                if (u == null) return NotLoggedIn();
                bool Any(string v) => string.IsNullOrWhiteSpace(v) || Store.Same(v, "null");
                var it = CultureInfo.GetCultureInfo("it-IT");
                var docs = S.Estimates.Where(d => S.IsCompanyOf(u, d.CompanyCode)
                        && (!d.Closed || (d.Order ? filterViewOrderClosed : filterEstimateOrderClosed) == "true")
                        && (Any(elevatorCode) || Store.Same(d.ElevatorCode, elevatorCode))
                        && (Any(numDoc) || d.Number.ToString() == numDoc.Trim())
                        && (Any(dateDoc) || (DateTime.TryParse(dateDoc, it, DateTimeStyles.None, out var day) && d.Date.Date == day.Date)))
                    .Select(d => (doc: d, elevator: S.ElevatorOf(d.ElevatorCode, d.CompanyCode)))
                    .Where(x => x.elevator != null)
                    .Select(x => (x.doc, x.elevator, customer: S.CustomerOf(x.elevator.CustomerCode, x.elevator.CompanyCode)))
                    .Where(x => (Any(customerCode) || Store.Same(x.elevator.CustomerCode, customerCode))
                        && (Any(administratorCode) || Store.Same(ElevatorsService.Administrator(S, x.elevator)?.Code, administratorCode)))
                    .ToList();

                Estimate_Details Doc(Estimate d) => new Estimate_Details
                {
                    Code = d.TypeDoc + "/" + d.Number, Number = d.Number, DataToString = d.Date.ToString("dd/MM/yyyy"), Type = d.Order ? 2 : 1,
                    Description = d.Description, Text = d.Text ?? "", Amount = d.Amount, AmountToString = d.Amount.ToString("C", it), TypeDoc = d.TypeDoc,
                    State = d.State, CodeState = d.Closed ? 1 : 0
                };
                var customers = docs.GroupBy(x => x.customer).Select(g => new Estimate_Customers_Details
                {
                    Customer = g.Key == null ? new Customer_Details() : new Customer_Details
                    {
                        Code = int.TryParse(g.Key.Code, out var cc) ? cc : 0, Description = g.Key.Description, Address = g.Key.Address, Cap = g.Key.Cap,
                        Locality = g.Key.Locality, Prov = g.Key.Prov, Tel = g.Key.Tel, TelFax = g.Key.TelFax, CompanyCode = g.Key.CompanyCode
                    },
                    EstimateNumber = g.Count(x => !x.doc.Order),
                    OrdersNumber = g.Count(x => x.doc.Order),
                    Elevators = g.GroupBy(x => x.elevator).OrderBy(e => e.Key.Code).Select(e =>
                    {
                        var quotes = e.Where(x => !x.doc.Order).OrderByDescending(x => x.doc.Date).Select(x => Doc(x.doc)).ToList();
                        var orders = e.Where(x => x.doc.Order).OrderByDescending(x => x.doc.Date).Select(x => Doc(x.doc)).ToList();
                        return new Estimate_Elevator_Details
                        {
                            Elevator = ElevatorsService.Details(S, e.Key), Estimates = quotes, Orders = orders,
                            EstimatesAmount = quotes.Sum(q => q.Amount), EstimatesAmountToString = quotes.Sum(q => q.Amount).ToString("C", it),
                            OrdersAmount = orders.Sum(o => o.Amount), OrdersAmountToString = orders.Sum(o => o.Amount).ToString("C", it)
                        };
                    }).ToList()
                }).ToList();
                return R(EnResultsType.Success, new Estimate_Administrator_Details
                {
                    Administrator = Any(administratorCode) ? null : Accounts.Details(S.AdministratorOf(administratorCode)),
                    Customers = customers, EstimateNumber = customers.Sum(c => c.EstimateNumber), OrdersNumber = customers.Sum(c => c.OrdersNumber)
                });
            }
        }
    }
}
