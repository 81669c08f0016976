/*
 * Full detail of a mounting order: its code and location, the order and elevator codes,
 * administrator and customer, the list of activities with the current one, the start date with its
 * display string, and the work logged by resources. It derives from ModelBase.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using RenbeRex.Global.Model;

    [Serializable]
    [DataContract()]
    public class MountingOrder_Details : ModelBase
    {        
        #region PROPERTIES

        [DataMember()]
        public string Code { get; set; }
        [DataMember()]
        public string Address { get; set; }
        [DataMember()]
        public string Cap { get; set; }
        [DataMember()]
        public string Locality { get; set; }
        [DataMember()]
        public string Prov { get; set; }
        [DataMember()]
        public string Matr { get; set; }
        [DataMember()]
        public bool IsStart { get; set; }

        [DataMember()]
        public List<MountingOrder_Activity> Activities { get; set; }

        [DataMember()]
        public Amministrator_Details Administrator { get; set; }
        [DataMember()]
        public Customer_Details Customer { get; set; }

        [DataMember()]
        public string Id { get; set; }

        /// <summary>
        /// A separate member; nothing here checks that it is one of Activities, and without
        /// reference preservation the serializer writes it as its own copy.
        /// </summary>
        [DataMember()]
        public MountingOrder_Activity CurrentActivity { get; set; }

        /// <summary>
        /// CodiceOrdine  che contiene le attivita'
        /// </summary>
        [DataMember()]
        public string OrderCode { get; set; }

        [DataMember()]
        public string ElevatorCode { get; set; }

        [DataMember()]
        public string DateStart_ToString    { get; set; }
        /// <summary>
        /// Non-nullable, so an unset start is DateTime.MinValue; DateStart_ToString is stored
        /// separately.
        /// </summary>
        [DataMember()]
        public DateTime DateStart { get; set; }

        [DataMember()]
        public List<MountingOrder_ResourceWork> ResourcesWorks { get; set; }

        #endregion
    }
}
