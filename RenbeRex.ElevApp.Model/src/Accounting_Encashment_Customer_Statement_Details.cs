/*
 * Carries one document's figures as serializable data. Dates, numbers and every amount are held as
 * preformatted strings, while the two force flags are nullable booleans. The second class pairs a
 * description with a string amount and does not derive from ModelBase. Both classes use
 * data-contract attributes, so only members marked DataMember cross serialization.
 */
using System;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;




namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class Accounting_Encashment_Customer_Statement_Details : ModelBase
    {
        /// <summary>
        /// Starts AmountDown_Temp as an empty string rather than null, while the other strings stay
        /// null until set. The data-contract serializer does not run constructors, so this default
        /// applies only to instances created in code.
        /// </summary>
        public Accounting_Encashment_Customer_Statement_Details()
        {
            AmountDown_Temp = "";
        }
        /// <summary>
        /// Nullable, so an unset flag (null) stays distinct from an explicit false.
        /// </summary>
        [DataMember]
        public Boolean? ForceNet { get; set; }

        [DataMember]
        public string DateDoc { get; set; }

        [DataMember]
        public string NumDoc { get; set; }

        [DataMember]
        public string ExpirationDate { get; set; }

        [DataMember]
        public string Assessable { get; set; }

        [DataMember]
        public string Iva { get; set; }

        [DataMember]
        public string TotalAmount { get; set; }

        [DataMember]
        public string DownPayment { get; set; }

        [DataMember]
        public string ResidualGrossAmount { get; set; }

        [DataMember]
        public string ResidualWithholdingTax { get; set; }

        [DataMember]
        public string ResidualNetAmount { get; set; }

        [DataMember]
        public string NumRif { get; set; }

        [DataMember]
        public string DateRif { get; set; }

        [DataMember]
        public string Pay_Type_NetGross { get; set; }

        [DataMember]
        public string Pay_Type_DownBalance { get; set; }

        [DataMember]
        public string AmountDown_Temp { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public string DocumentId { get; set; }

        [DataMember]
        public Boolean? ForceDownBalance { get; set; }
    }

    [Serializable]
    [DataContract]
    public class AdditionalTax
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Amount { get; set; }
    }
}
