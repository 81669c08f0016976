// The installation orders (montaggi): the new elevator's address, its customer and administrator
// (shared rows), the technicians on the order, its activities and the work each technician logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElevAppServer
{
    public partial class Store
    {
        public List<MountingOrder> MountingOrders { get; set; } = new List<MountingOrder>();
    }

    public partial class MountingOrder
    {
        public string Code { get; set; }
        /// <summary>The work order (commessa) the activities belong to.</summary>
        public string OrderCode { get; set; }
        public string CompanyCode { get; set; }
        public string Description { get; set; }
        /// <summary>The code the elevator being installed will have.</summary>
        public string ElevatorCode { get; set; }
        public string Address { get; set; }
        public string Cap { get; set; }
        public string Locality { get; set; }
        public string Prov { get; set; }
        public string Matr { get; set; }
        public string CustomerCode { get; set; }
        public string AdministratorCode { get; set; }
        public DateTime DateStart { get; set; }
        /// <summary>User codes of the technicians who see the order.</summary>
        public List<string> Technicians { get; set; } = new List<string>();
        public List<MountingActivity> Activities { get; set; } = new List<MountingActivity>();
        public List<MountingWork> Works { get; set; } = new List<MountingWork>();

        public MountingActivity ActivityOf(string code) => Activities.FirstOrDefault(a => Store.Same(a.Code, code));
        /// <summary>The user's work still running on this order, or null.</summary>
        public MountingWork OpenWork(string user) => Works.LastOrDefault(w => w.User == user && w.End == null);
    }

    public class MountingActivity
    {
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>Closed for good: no more work may start on it.</summary>
        public bool End { get; set; }
    }

    public class MountingWork
    {
        public string Id { get; set; }
        public string User { get; set; }
        /// <summary>The activity's code; empty when the order has no activities.</summary>
        public string Activity { get; set; }
        public DateTime Start { get; set; }
        public DateTime? End { get; set; }
        /// <summary>This work closed its activity.</summary>
        public bool EndActivity { get; set; }
    }
}
