// The other companies a user belongs to besides the one logged in to (UserLogin.ListCompany):
// an elevator code may then stand in more than one of the user's companies (J22).
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class Store
    {
        public List<OtherCompany> OtherCompanies { get; set; } = new List<OtherCompany>();

        /// <summary>The company of the login first, then the others the user belongs to.</summary>
        public List<Ditta> CompaniesOf(User u) =>
            new[] { Company }.Concat(OtherCompanies.Where(c => u != null && c.Users.Contains(u.Code)).Select(c => c.Company)).ToList();

        public bool IsCompanyOf(User u, string company) => CompaniesOf(u).Any(c => Same(c.Codice, company));
    }

    public class OtherCompany
    {
        public Ditta Company { get; set; }
        /// <summary>Codes of the users who belong to it.</summary>
        public List<string> Users { get; set; } = new List<string>();
    }
}
