// The rows that several jobs share: the elevators, their customers and administrators. Each job's
// operations map them to the wire model their caller reads; a job that needs more of a row adds
// its properties in its own file (the classes are partial) and its own rows to seed.json.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElevAppServer
{
    public partial class Store
    {
        public List<Elevator> Elevators { get; set; } = new List<Elevator>();
        public List<Customer> Customers { get; set; } = new List<Customer>();
        public List<Administrator> Administrators { get; set; } = new List<Administrator>();

        /// <summary>The elevator with this code, in the company given (any company when it is empty).</summary>
        public Elevator ElevatorOf(string code, string company = null) =>
            Elevators.FirstOrDefault(e => Same(e.Code, code) && (string.IsNullOrEmpty(company) || Same(e.CompanyCode, company)));

        public Customer CustomerOf(string code, string company = null) =>
            Customers.FirstOrDefault(c => Same(c.Code, code) && (string.IsNullOrEmpty(company) || Same(c.CompanyCode, company)));

        public Administrator AdministratorOf(string code, string company = null) =>
            Administrators.FirstOrDefault(a => Same(a.Code, code) && (string.IsNullOrEmpty(company) || Same(a.CompanyCode, company)));

        /// <summary>True when the text is empty or found (case-insensitive) in one of the values.</summary>
        public static bool Matches(string search, params string[] values) =>
            string.IsNullOrWhiteSpace(search) || values.Any(v => v != null && v.IndexOf(search.Trim(), StringComparison.OrdinalIgnoreCase) >= 0);
    }

    public partial class Elevator
    {
        public string Code { get; set; }
        public string CompanyCode { get; set; }
        /// <summary>The code people use for it (CodiceDescrittivo).</summary>
        public string Description { get; set; }
        public string Address { get; set; }
        public string Cap { get; set; }
        public string Locality { get; set; }
        public string Prov { get; set; }
        /// <summary>The registration number (matricola).</summary>
        public string Matr { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string CustomerCode { get; set; }
        public string AdministratorCode { get; set; }
        public string Agent { get; set; }
        public string ContractType { get; set; }
        /// <summary>The user code of the technician who maintains it.</summary>
        public string Technician { get; set; }
        public bool Ceased { get; set; }
        public bool DisabledPerson { get; set; }
        public DateTime LastUpdate { get; set; }

        public string FullAddress => $"{Address} - {Cap} {Locality} ({Prov})";
    }

    public partial class Customer
    {
        /// <summary>A number: the app reads customer codes as int.</summary>
        public string Code { get; set; }
        public string CompanyCode { get; set; }
        public string Description { get; set; }
        public string Address { get; set; }
        public string Cap { get; set; }
        public string Locality { get; set; }
        public string Prov { get; set; }
        public string Tel { get; set; }
        public string TelFax { get; set; }
        public string Email { get; set; }
        public string AdministratorCode { get; set; }
    }

    public partial class Administrator
    {
        public string Code { get; set; }
        public string CompanyCode { get; set; }
        public string Description { get; set; }
        public string Address { get; set; }
        public string Cap { get; set; }
        public string Locality { get; set; }
        public string Prov { get; set; }
        public string Tel { get; set; }
        public string TelMobile { get; set; }
        public string Email { get; set; }
    }
}
