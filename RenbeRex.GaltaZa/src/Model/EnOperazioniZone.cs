/*
 * Five members on one line, numbered from SelezionaTutti 0 through PulisciDati 4.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniZone
    {
        SelezionaTutti,DeselezionaTutti,ScaricaDati,InviaDati,PulisciDati
    }
}
