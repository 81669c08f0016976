/*
 * Four-member enum, implicitly Barcode 0, CodiceArticolo 1, Descrizione 2 and Nfc 3.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuInventario
    {
        Barcode,
        CodiceArticolo,
        Descrizione,
        Nfc 
    }
}
