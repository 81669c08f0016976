/*
 * Data-contract class with three serialized members: an int NumeroBadge and the strings Cognome
 * and Nome.
 */
namespace RenbeRex.ElevApp.Model.Attendence
{
    using System.Runtime.Serialization;

    [DataContract()]
    public class Risorsa
    {
        #region Construction
        public Risorsa()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Non-nullable int, so it reads 0 when never set or absent from incoming data.
        /// </summary>
        [DataMember()]
        public int NumeroBadge { get; set; }

        [DataMember()]
        public string Cognome { get; set; }

        [DataMember()]
        public string Nome { get; set; }
        #endregion
    }
}
