namespace RenbeRex.GaltaZa.BL.DataModel
{
    /// <summary>
    /// How a round visit was planned (Lista_VisitaManutenzione_Giro_Item.tipoGiro): by month from
    /// the contract, or on a set date.
    /// </summary>
    public enum EnTipoGiro
    {
        automatico = 1,
        manuale = 2
    }
}
