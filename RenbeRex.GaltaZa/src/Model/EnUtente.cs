/*
 * Three-member enum: CambiaImmagineFotocamere 0, CambiaImmagineDaGalleria 1, Firma 2.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnUtente
    {
        CambiaImmagineFotocamere,CambiaImmagineDaGalleria,Firma
    }
}
