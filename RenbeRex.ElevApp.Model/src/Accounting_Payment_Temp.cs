/*
 * Records a single payment: amount, type, note, bank-check number and date, and a photo kept both
 * as bytes and as a string. Setting Type also sets Type_ToString to a label for the two known
 * payment types.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;
    using RenbeRex.Global.Model;

    [Serializable]
    [DataContract()]
    public class Accounting_Payment_Temp
    {
        #region PROPERTIES

        [DataMember()]
        public int Id { get; set; }

        [DataMember()]
        public double Amount { get; set; }
       
        [DataMember()]
        public string Amount_ToString { get; set; }
       
        [DataMember()]
        public EnPaymentType Type
        {
            get { return _type; }
            set
            {
                _type = value;

                // Only BankCheck and Cash get a label ("Assegno" and "Contanti"); any other type
                // leaves Type_ToString as it was, so an earlier label can remain after a type
                // change.
                switch (_type)
                {
                    case EnPaymentType.BankCheck:
                        this.Type_ToString = "Assegno";
                        break;
                    case EnPaymentType.Cash:
                        this.Type_ToString = "Contanti";
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Backing field for Type; writing it directly skips the label update.
        /// </summary>
        private EnPaymentType _type;

        /// <summary>
        /// Also a data member: under DataContractSerializer's default alphabetical order it is read
        /// after Type, so a received value replaces the label the Type setter chose.
        /// </summary>
        [DataMember()]
        public string Type_ToString { get; set; }

        [DataMember()]
        public string Note { get; set; }

        [DataMember()]
        public string BankCheck_Number { get; set; }

        [DataMember()]
        public string BankCheck_Date { get; set; }

        [DataMember()]
        public byte[] Photo { get; set; }
        [DataMember()]
        public string PhotoToBase { get; set; }

        #endregion
    }

}
