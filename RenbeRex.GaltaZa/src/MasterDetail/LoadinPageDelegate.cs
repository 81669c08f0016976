/*
 * Delegate for handlers that receive one untyped object as page data.
 */
namespace RenbeRex.GaltaZa.MasterDetail
{
    public delegate void LoadinPageDelegate(object data);
}
