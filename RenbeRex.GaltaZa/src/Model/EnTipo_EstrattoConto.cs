/*
 * Incassi 0, EstrattoConto 1, Cliente 2, IncassiCliente 3; Accounting is an alias of Incassi and
 * shares 0.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnTipo_EstrattoConto
    {
        Incassi,EstrattoConto,Cliente,IncassiCliente,
        Accounting = Incassi
    }
}
