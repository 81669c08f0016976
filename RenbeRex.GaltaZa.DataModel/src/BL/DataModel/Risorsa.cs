/*
 * Resource table row for sqlite-net, where IDRisorsa is an auto-increment primary key assigned on
 * insert, separate from the string Id. Photo maps to a blob, and unlike the list models this class
 * does not derive from DataModelBase.
 */
using System;
using SQLite;

namespace RenbeRex.GaltaZa.BL.DataModel
{
    public class Risorsa
    {

        public Risorsa() { }

        #region Table
        #region PKs
        [PrimaryKey, AutoIncrement] public int IDRisorsa { get; set; }
        #endregion

        public String Descrizione { get; set; }

        public String Email { get; set; }
        public String Id { get; set; }

        public string IdRisorsa_Responsabile { get; set; }

        public String LoginPalmare { get; set; }

        public string PasswordPalmare { get; set; }

        public byte[] Photo { get; set; }

        public string Telefono { get; set; }
        public DateTime? DateLastUpdate { get; set; }

        public string CompanyCode { get; set; }
        #endregion

    }
}
