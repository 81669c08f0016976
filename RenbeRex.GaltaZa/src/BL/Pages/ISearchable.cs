using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Pages
{

    /// <summary>
    /// CallBack di notifica recupero dei dati dalla classe SearchPage
    /// </summary>
    public delegate List<PageSearch_ListItem> DataBound(string text);


    /// <summary>
    /// Delegato notificaFiltro Cambiato
    /// </summary>
    public delegate void SearchFilter_Closed(List<ControlMenu_Filtri> source);
    /// <summary>
    /// Delegato Chiamato quando viene selezionato la lista
    /// </summary>
    public delegate void SelectedItem(PageSearch_ListItem item, Object source);
    /// <summary>
    /// Evento chiamato quando ho tappato sul toolbar per cominiciare a cercare
    /// </summary>
    public delegate void IniziaRicerca(string Text, string typeSearch, Object Source);

}
