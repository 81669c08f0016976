/*
 * Delegate taking one untyped object, declared in GaltaZa.Client.BL.Client rather than under
 * RenbeRex.
 */
namespace GaltaZa.Client.BL.Client
{
    public delegate void Aggiornamenti(object item);
}
