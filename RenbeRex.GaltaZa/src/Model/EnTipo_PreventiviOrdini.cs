/*
 * Three-member enum: Amministratore 0, Impianto 1, Cliente 2.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnTipo_PreventiviOrdini
    {
        Amministratore,Impianto,Cliente
    }
}
