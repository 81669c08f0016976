/*
 * Two-member enum: Salva 0, SospendiVisita 1.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniDescrizioneSospensione
    {
        Salva,SospendiVisita
    }
}
