/*
 * Callback that receives one untyped result object from the caller.
 */
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public delegate void callbackDelegate(object data);
}
