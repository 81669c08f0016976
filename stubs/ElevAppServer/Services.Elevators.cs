// The elevator operations every intervention job uses: the elevator picker of the creation pages
// (Get_ListaImpianti) and the elevator's detail (Get_ImpiantoDetail), over Store.Elevators.
// Both answer Corretto, which Client_Impianti checks.
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class ImpiantiService : ServiceBase
    {
        public ImpiantiService(Store store) : base(store) { }

        /// <summary>
        /// The company's elevators whose code, description, address, town or customer holds the search
        /// text, changed after dateLastUpdate, ceased ones only when asked, a page of top rows from index
        /// (all when top is 0). typeSearch "10" is the app's full download: the same list.
        /// </summary>
        public Results Get_ListaImpianti(string deviceId, string typeSearch, string search, bool? visualizzaCessati, int index, int top, DateTime? dateLastUpdate)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var rows = S.Elevators.Where(e => Store.Same(e.CompanyCode, S.Company.Codice) && (visualizzaCessati == true || !e.Ceased)
                        && (dateLastUpdate == null || e.LastUpdate > dateLastUpdate)
                        && Store.Matches(search, e.Code, e.Description, e.Address, e.Locality, S.CustomerOf(e.CustomerCode, e.CompanyCode)?.Description))
                    .OrderBy(e => e.Code).Skip(Math.Max(index, 0));
                if (top > 0) rows = rows.Take(top);
                return R(EnResultsType.Corretto, rows.Select(e => new Lista_Impianto_Item
                {
                    Codice = e.Code, CodiceDescrittivo = e.Description, Indirizzo = e.Address, IndirizzoCompleto = e.FullAddress, Cap = e.Cap,
                    Localita = e.Locality, Prov = e.Prov, Matr = e.Matr, Stato = (int)(e.Ceased ? EnImpiantoStato.Cessato : EnImpiantoStato.Attivo),
                    ClienteRagioneSociale = S.CustomerOf(e.CustomerCode, e.CompanyCode)?.Description, CompanyCode = e.CompanyCode,
                    CustomerCode = int.TryParse(e.CustomerCode, out var c) ? c : 0, DataLastUpdate = e.LastUpdate
                }).ToList());
            }
        }

        /// <summary>The elevator progImpianto of the company ditta (any of them when empty), with its customer.</summary>
        public Results Get_ImpiantoDetail(string deviceId, string idRisorsaCollegata, string progImpianto, string ditta)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var e = S.ElevatorOf(progImpianto, ditta);
                if (e == null) return R(EnResultsType.NoData, null, "Impianto non trovato: " + progImpianto);
                var c = S.CustomerOf(e.CustomerCode, e.CompanyCode);
                return R(EnResultsType.Corretto, new Impianto_Detail
                {
                    Codice = e.Code, CodiceDescrittivo = e.Description, Indirizzo = e.Address, IndirizzoCompleto = e.FullAddress, Cap = e.Cap,
                    Localita = e.Locality, Prov = e.Prov, Latitudine = e.Latitude, Longitudine = e.Longitude, TipoContratto = e.ContractType,
                    Agente = e.Agent, PresenzaDisabile = e.DisabledPerson, CompanyCode = e.CompanyCode, RisorsaPerManutenzione = S.FindUser(e.Technician)?.Description,
                    CustomerCode = int.TryParse(e.CustomerCode, out var code) ? code : 0,
                    PostIt = S.PostItDetails(e), FermoImpianto = StopState(e),
                    Cliente = c == null ? null : new Cliente
                    {
                        Code = int.TryParse(c.Code, out var cc) ? cc : 0, Description = c.Description, Address = c.Address, Cap = c.Cap,
                        Locality = c.Locality, Prov = c.Prov, Tel = c.Tel, TelFax = c.TelFax
                    }
                });
            }
        }
    }
}
