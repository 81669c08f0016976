/*
 * Declares a delegate type for callbacks that take no arguments and return nothing, so handlers
 * receive no event data.
 */
namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    #region "Import"

    using System.ServiceModel;
    using RenbeRex.Global.Model;
    using RenbeRex.ElevApp.Model;
    using RenbeRex.ElevApp.Services;
    using RenbeRex.ElevApp.Services.Model;
    using RenbeRex.ZenteniaMobile.Model;
    #endregion

    public delegate void DelegateOpened();

}
