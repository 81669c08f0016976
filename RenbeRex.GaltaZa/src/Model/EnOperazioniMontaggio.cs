/*
 * Three-member enum with implicit values IniziaLavoro 0, TerminaAttività 1 and FineLavoro 2.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniMontaggio
    {
        IniziaLavoro,
        TerminaAttività,
        FineLavoro
    }
}
