/*
 * Carries the data for one filter menu entry: display colour and text, filter operation type,
 * associated page, description and id, plus a chosen value alongside a list of PageSearch_ListItem
 * values.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Control
{
    public class ControlMenu_Filtri
    {
        public Color BackgroundColor { get; set; }
        public string Text { get; set; }
        public GaltaZa.Model.EnOperazioneFiltri TipoFiltro { get; set; }
        public Xamarin.Forms.Page Pagina { get; set; }
        public bool ShowIconInfoInSwitchInfo { get; set; }
        public string Descrizione { get; set; }
        public string Id { get; set; }
        public object SelectValue { get; set; }
        public List<BL.Model.PageSearch_ListItem> ListValue { get; set; }
    }
}
