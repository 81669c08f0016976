// The customers' accounts: the open invoices (seed "Invoices") with the movements already
// registered on them, the collection being prepared on the device (each invoice's choice, the
// temporary cash and cheque payments, the notes) and the collections sent (Encashments).
// Amounts travel as text in the Italian form the app compares with ("1.234,50").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RenbeRex.ElevApp.Model;

namespace ElevAppServer
{
    public partial class Store
    {
        public List<Invoice> Invoices { get; set; } = new List<Invoice>();
        public List<TempPayment> TempPayments { get; set; } = new List<TempPayment>();
        public List<AccountingNote> AccountingNotes { get; set; } = new List<AccountingNote>();
        public List<Encashment> Encashments { get; set; } = new List<Encashment>();

        public static readonly CultureInfo Italian = new CultureInfo("it-IT");
        public static string Eur(double v) => v.ToString("N2", Italian);
        public static string Day(DateTime d) => d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        /// <summary>An amount typed on the device ("120", "120,50", "1.120,50"); null when it is not one.</summary>
        public static double? Amount(string text) =>
            double.TryParse(text?.Trim(), NumberStyles.Number, Italian, out var v) ? Math.Round(v, 2) : null;

        /// <summary>The app sends a missing code as null, "" or the text "null".</summary>
        public static string CodeOrNull(string code) => string.IsNullOrWhiteSpace(code) || code.Trim() == "null" ? null : code.Trim();

        /// <summary>The customers of a party: the customer named, else the administrator's customers.</summary>
        public IEnumerable<Customer> CustomersOf(string customerCode, string administratorCode, string company)
        {
            customerCode = CodeOrNull(customerCode);
            administratorCode = CodeOrNull(administratorCode);
            return Customers.Where(c => Same(c.CompanyCode, company) && (customerCode != null ? Same(c.Code, customerCode)
                : administratorCode != null && Same(c.AdministratorCode, administratorCode)));
        }

        public IEnumerable<Invoice> InvoicesOf(Customer c) =>
            Invoices.Where(i => Same(i.CompanyCode, c.CompanyCode) && Same(i.CustomerCode, c.Code)).OrderBy(i => i.DateDoc);

        /// <summary>Whose temporary payments and note these are: the customer when one is named, else the administrator.</summary>
        public static bool SameParty(string customer, string administrator, string customerCode, string administratorCode) =>
            Same(customer, CodeOrNull(customerCode)) && (customer != null || Same(administrator, CodeOrNull(administratorCode)));
    }

    /// <summary>An invoice with its open balance (a "partita"), identified by NumDoc and DateRif.</summary>
    public class Invoice
    {
        public string CompanyCode { get; set; }
        public string CustomerCode { get; set; }
        public string NumDoc { get; set; }
        public DateTime DateDoc { get; set; }
        public double Assessable { get; set; }
        public double Iva { get; set; }
        /// <summary>The withholding tax (ritenuta d'acconto) a condominium keeps on the whole invoice.</summary>
        public double WithholdingTax { get; set; }
        public string PaymentType { get; set; }
        public List<Instalment> Instalments { get; set; } = new List<Instalment>();
        public List<Movement> Movements { get; set; } = new List<Movement>();

        // The collection being prepared: State "1" open, "2" to collect in full, "3" on account,
        // "5" sent; net ("0") or gross ("1"); full ("0") or on account ("1"); "-1" not chosen.
        public string State { get; set; } = "1";
        public string PayNetGross { get; set; } = "-1";
        public string PayDownBalance { get; set; } = "-1";
        public double AmountDown { get; set; }

        public string DateRif => Store.Day(DateDoc);
        public double Total => Math.Round(Assessable + Iva, 2);
        public double Paid => Math.Round(Movements.Sum(m => m.Amount), 2);
        public double ResidualGross => Math.Round(Total - Paid, 2);
        public double ResidualWithholding => Total == 0 ? 0 : Math.Round(WithholdingTax * ResidualGross / Total, 2);
        public double ResidualNet => Math.Round(ResidualGross - ResidualWithholding, 2);
        public bool Chosen => State == "2" || State == "3";
        public bool Net => PayNetGross == "0";

        /// <summary>What the customer hands over for the choice made.</summary>
        public double ToCollect => !Chosen ? 0 : State == "3" ? AmountDown : Net ? ResidualNet : ResidualGross;

        /// <summary>How much of the balance that settles: a net payment settles its withholding too.</summary>
        public double Settles => !Chosen ? 0 : State == "2" ? ResidualGross
            : Net && ResidualNet > 0 ? Math.Round(AmountDown * ResidualGross / ResidualNet, 2) : AmountDown;

        /// <summary>The first instalment the payments so far do not cover.</summary>
        public DateTime? NextDue
        {
            get
            {
                double covered = 0;
                foreach (var i in Instalments.OrderBy(i => i.Date))
                    if ((covered += i.Amount) > Paid + 0.005) return i.Date;
                return Instalments.Select(i => (DateTime?)i.Date).LastOrDefault();
            }
        }

        public void Choose(string state, string netGross, string downBalance, double amountDown)
        {
            State = state; PayNetGross = netGross; PayDownBalance = downBalance; AmountDown = amountDown;
        }
    }

    public class Instalment
    {
        public DateTime Date { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>A movement registered on an invoice: the payments received (Amount is what they settled).</summary>
    public class Movement
    {
        public DateTime Date { get; set; }
        public string Causal { get; set; }
        public double Amount { get; set; }
        public double WithholdingTax { get; set; }
        public string PaymentType { get; set; }
    }

    /// <summary>A cash or cheque payment entered on the device, waiting to be sent.</summary>
    public class TempPayment
    {
        public int Id { get; set; }
        public string CompanyCode { get; set; }
        public string CustomerCode { get; set; }
        public string AdministratorCode { get; set; }
        public EnPaymentType Type { get; set; }
        public double Amount { get; set; }
        public string Note { get; set; }
        public string BankCheckNumber { get; set; }
        public string BankCheckDate { get; set; }
        /// <summary>The cheque's photo, base64.</summary>
        public string Photo { get; set; }
    }

    public class AccountingNote
    {
        public string CompanyCode { get; set; }
        public string CustomerCode { get; set; }
        public string AdministratorCode { get; set; }
        public string Text { get; set; }
    }

    /// <summary>A collection sent from the device: the payments handed over and the invoices they pay.</summary>
    public class Encashment
    {
        public int Id { get; set; }
        public DateTime When { get; set; }
        public string User { get; set; }
        public string CompanyCode { get; set; }
        public string CustomerCode { get; set; }
        public string AdministratorCode { get; set; }
        public List<TempPayment> Payments { get; set; } = new List<TempPayment>();
        public List<EncashedItem> Items { get; set; } = new List<EncashedItem>();
        public string Note { get; set; }
    }

    public class EncashedItem
    {
        public string CustomerCode { get; set; }
        public string NumDoc { get; set; }
        public string DateRif { get; set; }
        public double Amount { get; set; }
        public bool Net { get; set; }
        public bool InFull { get; set; }
    }
}
