using RenbeRex.GaltaZa.Data.DataModel;

namespace RenbeRex.GaltaZa.BL.Model
{
    /// <summary>
    /// Modules named by the app function they gate.
    /// </summary>
    public static class ModuleApp
    {
        public const EnModulo APPVisitaManutenzione = EnModulo.ZenteniaMobile_App_Logica_VisiteManutenzione;
    }
}
