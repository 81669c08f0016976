// The installation orders (J27) over Store.MountingOrders: the list, the detail, and the start and end
// of a technician's work on an activity. Client_Mounting takes OperationOK only; a refused start or end
// is the order's detail with the reason in its validation, which the page shows.
using System;
using System.Linq;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;

namespace ElevAppServer
{
    public partial class MountingOrderService
    {
        /// <summary>The orders of the device's user whose code, order, address, town or customer holds search; top rows from index (all when top is 0). The app's typeSearch "0" is the only kind.</summary>
        public Results List_MountingOrder(string deviceId, string typeSearch, string search, int index, int top)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                if (u == null) return NotLoggedIn();
                var rows = S.MountingOrders.Where(m => Store.Same(m.CompanyCode, S.Company.Codice) && m.Technicians.Contains(u.Code)
                        && Store.Matches(search, m.Code, m.OrderCode, m.Description, m.Address, m.Locality, S.CustomerOf(m.CustomerCode)?.Description))
                    .OrderBy(m => m.Code).Skip(Math.Max(index, 0));
                if (top > 0) rows = rows.Take(top);
                return R(EnResultsType.OperationOK, rows.Select(m =>
                {
                    var c = S.CustomerOf(m.CustomerCode);
                    var a = S.AdministratorOf(m.AdministratorCode);
                    return new MountingOrder_ListItem
                    {
                        Code = m.Code, OrderCode = m.OrderCode, Description = m.Description, ElevatorCode = m.ElevatorCode, Address = m.Address, Cap = m.Cap, Locality = m.Locality,
                        Prov = m.Prov, Matr = m.Matr, DateStart = m.DateStart, DateStart_ToString = m.DateStart.ToString("dd/MM/yyyy"),
                        Open = m.Works.Any(w => w.End == null).ToString(),
                        cust_Code = c?.Code, cust_Description = c?.Description, cust_Address = c?.Address, cust_Cap = c?.Cap, cust_Locality = c?.Locality, cust_Prov = c?.Prov,
                        amm_Code = a?.Code, amm_Description = a?.Description, amm_Address = a?.Address, amm_Cap = a?.Cap, amm_Locality = a?.Locality, amm_Prov = a?.Prov
                    };
                }).ToList());
            }
        }

        public Results Get_MountingOrderDetail(string deviceId, string code)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                if (u == null) return NotLoggedIn();
                var m = S.MountingOrders.FirstOrDefault(x => Store.Same(x.Code, code));
                return m == null ? R(EnResultsType.NoData, null, "Montaggio non trovato: " + code) : R(EnResultsType.OperationOK, Detail(m, u.Code));
            }
        }

        /// <summary>Starts the user's work on the activity: refused with no activity chosen (when the order has some), for a closed one, or while the user's work runs.</summary>
        public Results Start_Work(string deviceId, string code, string activitycode)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                if (u == null) return NotLoggedIn();
                var m = S.MountingOrders.FirstOrDefault(x => Store.Same(x.Code, code));
                if (m == null) return R(EnResultsType.NoData, null, "Montaggio non trovato: " + code);
                var activity = m.ActivityOf(activitycode);
                string refused = m.OpenWork(u.Code) != null ? "Lavoro già iniziato su questo montaggio"
                    : string.IsNullOrEmpty(activitycode) && m.Activities.Count > 0 ? "Selezionare l'attività su cui iniziare il lavoro"
                    : !string.IsNullOrEmpty(activitycode) && activity == null ? "Attività sconosciuta: " + activitycode
                    : activity?.End == true ? "L'attività " + activity.Description + " è già chiusa" : null;
                if (refused == null)
                    m.Works.Add(new MountingWork { Id = Guid.NewGuid().ToString("N"), User = u.Code, Activity = activity?.Code ?? "", Start = DateTime.Now });
                return R(EnResultsType.OperationOK, Detail(m, u.Code, refused));
            }
        }

        /// <summary>Ends the user's running work; with endActivity the activity is closed for good.</summary>
        public Results End_Work(string deviceId, string code, string activitycode, bool endActivity)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                if (u == null) return NotLoggedIn();
                var m = S.MountingOrders.FirstOrDefault(x => Store.Same(x.Code, code));
                if (m == null) return R(EnResultsType.NoData, null, "Montaggio non trovato: " + code);
                var work = m.OpenWork(u.Code);
                var activity = m.ActivityOf(activitycode);
                if (work == null && !(endActivity && activity != null)) return R(EnResultsType.OperationOK, Detail(m, u.Code, "Nessun lavoro in corso su questo montaggio"));
                if (work != null) work.End = DateTime.Now;
                if (endActivity && activity != null)
                {
                    activity.End = true;
                    if (work != null) work.EndActivity = true;
                }
                return R(EnResultsType.OperationOK, Detail(m, u.Code));
            }
        }

        /// <summary>The order as the user sees it: working or not, on which activity (the running work's, else the last one not closed), everyone's work.</summary>
        MountingOrder_Details Detail(MountingOrder m, string user, string refused = null)
        {
            var c = S.CustomerOf(m.CustomerCode);
            var a = S.AdministratorOf(m.AdministratorCode);
            var open = m.OpenWork(user);
            var current = m.ActivityOf((open ?? m.Works.LastOrDefault(w => w.User == user))?.Activity);
            var detail = new MountingOrder_Details
            {
                Id = m.Code, Code = m.Code, OrderCode = m.OrderCode, ElevatorCode = m.ElevatorCode, Address = m.Address + " - " + m.Cap + " " + m.Locality + " (" + m.Prov + ")",
                Cap = m.Cap, Locality = m.Locality, Prov = m.Prov, Matr = m.Matr, DateStart = m.DateStart, DateStart_ToString = m.DateStart.ToString("dd/MM/yyyy"),
                IsStart = open != null, CompanyCode = m.CompanyCode,
                CurrentActivity = current == null || (current.End && open == null) ? null : Wire(current),
                Activities = m.Activities.Select(Wire).ToList(),
                Customer = new Customer_Details
                {
                    Code = int.TryParse(c?.Code, out var cc) ? cc : 0, Description = c?.Description, Address = c == null ? null : c.Address + " - " + c.Cap + " " + c.Locality + " (" + c.Prov + ")",
                    Cap = c?.Cap, Locality = c?.Locality, Prov = c?.Prov, Tel = c?.Tel, TelFax = c?.TelFax
                },
                Administrator = a == null ? null : new Amministrator_Details
                {
                    Code = a.Code, Description = a.Description, Address = a.Address, Cap = a.Cap, Locality = a.Locality, Prov = a.Prov, Tel = a.Tel, TelMobile = a.TelMobile, Email = a.Email
                },
                ResourcesWorks = m.Works.Select(w => new MountingOrder_ResourceWork
                {
                    Code = w.Id, Resource = S.FindUser(w.User)?.Description ?? w.User, ActivityDescription = m.ActivityOf(w.Activity)?.Description, IsStart = w.End == null,
                    DateStart = w.Start, DateStart_ToString = w.Start.ToString("dd/MM/yyyy HH:mm"), DateEnd_ToString = w.End?.ToString("dd/MM/yyyy HH:mm") ?? "in corso", EndActivity = w.EndActivity
                }).ToList()
            };
            if (refused != null) detail.SetValidate("", refused, EnValidateType.Error);
            return detail;
        }

        static MountingOrder_Activity Wire(MountingActivity a) => new MountingOrder_Activity { Code = a.Code, Description = a.Description, End = a.End };
    }
}
