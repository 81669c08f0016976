namespace RenbeRex.GaltaZa.Base
{

    /// <summary>
    /// Callback to signal that data changed. reload asks for a reload.
    /// </summary>
    public delegate void ChangeData( bool reload);

    /// <summary>
    /// Classe per la gestione cambio pagina
    /// </summary>
    public interface IPage
    {
        /// <summary>
        /// Called when the page is loaded or switched to.
        /// </summary>
        void OnLoad();
    }
}
