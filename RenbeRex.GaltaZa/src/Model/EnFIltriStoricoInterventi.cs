/*
 * Numbered explicitly from 1, so default(EnFIltriStoricoInterventi) is 0 and matches no named
 * member.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnFIltriStoricoInterventi
    {
        Tutti = 1,
        Chiamate = 2,
        Visite = 3,
        VisiteIspettive = 4,
        LavoriExtra = 5,
        Riparazioni = 6
    }
}
