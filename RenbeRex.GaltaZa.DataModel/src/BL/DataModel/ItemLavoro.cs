/*
 * Defines three row types on DataEntityBase, which gives each its own auto-increment ID and
 * DateLastUpdate without ModelBase's Data and validation. Lavoro and Lavoro_Prescritto declare the
 * same properties but are separate classes. sqlite-net therefore keeps them in separate tables,
 * and a change to one class does not reach the other. Lavoro_Componenti has its own shape.
 */
namespace RenbeRex.GaltaZa.BL.DataModel
{
    /// <summary>
    /// Element type of ChiamataDetail's LavoriEseguiti and LavoriSuggeriti, which are ignored
    /// there, so these rows are not stored with that record.
    /// </summary>
    public class Lavoro : DataEntityBase
    {
        public Lavoro()
        {
        }

        public string DescrizioneSinteticaConSostituzioni { get; set; }
        /// <summary>
        /// In memory only; not stored.
        /// </summary>
        [SQLite.Ignore]
        public FamigliaLavoro Famiglia { get; set; }
        public double LvAst { get; set; }
        public int LvDatL { get; set; }
        public string LvDol1 { get; set; }
        public string LvDol2 { get; set; }
        public string LvDol3 { get; set; }
        public string LvDol4 { get; set; }
        public string LvDol5 { get; set; }
        public int LvNRig { get; set; }
        public string Note { get; set; }
    }




    public class Lavoro_Componenti : DataEntityBase
    {
        public Lavoro_Componenti()
        {
        }


        public string IDComponente { get; set; }
        public string IDCommessa { get; set; }
        public int Sequenza { get; set; }
        public string DescrizioneSintetica { get; set; }
        public string DescrizioneSuOfferta { get; set; }
        public string Note { get; set; }
        public string FamigliaComponente { get; set; }
        public string CodiceComponente { get; set; }
        public string DescrizioneSuFattura { get; set; }
    }
    public class Lavoro_Prescritto : DataEntityBase
    {
        public Lavoro_Prescritto()
        {
        }

        public string DescrizioneSinteticaConSostituzioni { get; set; }
        /// <summary>
        /// Ignored like Lavoro.Famiglia, so only the scalar columns below are stored.
        /// </summary>
        [SQLite.Ignore]
        public FamigliaLavoro Famiglia { get; set; }
        public double LvAst { get; set; }
        public int LvDatL { get; set; }
        public string LvDol1 { get; set; }
        public string LvDol2 { get; set; }
        public string LvDol3 { get; set; }
        public string LvDol4 { get; set; }
        public string LvDol5 { get; set; }
        public int LvNRig { get; set; }
        public string Note { get; set; }
    }
}
