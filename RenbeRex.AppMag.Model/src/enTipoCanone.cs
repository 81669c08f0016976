namespace RenbeRex.AppMag.Model
{
    public enum enTipoCanone { 
        nothing = 0,
        /// <summary>
        /// Each value equals the character code of the name's initial, for example Mensile = 77 =
        /// 'M'.
        /// </summary>
        Mensile = 77, // Mensile
        Bimestrale = 66, // Bimestrale
        Trimestrale = 84, // Trimestrale
        Semestrale = 83, //Semestrale 
        Quadrimestrale = 81, //Quadrimestrale
        Annuale = 65, // Annuale
    }
}
