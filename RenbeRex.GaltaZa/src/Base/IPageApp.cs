namespace RenbeRex.GaltaZa.Base
{

    /// <summary>
    /// Classe per la gestione cambio pagina
    /// </summary>
    public interface IPageApp
    {

       /// <summary>
       /// Called when the page becomes visible.
       /// </summary>
       void OnAppearing();
    }
}
