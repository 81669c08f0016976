/*
 * Five members on one line, numbered from Aggiungi 0 through Leggenda 4.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniMaterialiUtilizzati
    {
        Aggiungi,Salva,Elimina,LetturaBarcode,Leggenda
    }
}
