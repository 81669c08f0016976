/*
 * Seven-member enum numbered from LavoriPrescritti 0 through PostIt 6 by declaration order.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuVisitaIspettiva
    {
        LavoriPrescritti,
        Prescrizioni,
        Verbali,
        Tempi,
        ImpiantoDettaglio,
        Firma,
        PostIt
    }
}
