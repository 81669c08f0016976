/*
 * Lets the user change the inspecting body and the engineer of one inspection visit, shown as a
 * modal page. The constructor only stores the visit. OnInit sets the subtitle and title and builds
 * the save menu. OnLoad builds the search boxes, pre-filled from the visit, and their binding
 * handlers load the lists for the visit's company. Saving reads both search boxes, so OnLoad must
 * have run first. Salva then sends the body change and the engineer change as two calls and closes
 * the page.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_VisitaIspettiva_Ente : Xamarin.Forms.ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// These three controls are created in OnLoad, not in the constructor, so they stay null
        /// until OnLoad runs.
        /// </summary>
        private RenbeRex.GaltaZa.Control.TextBoxSearch TxtEnte;
        private RenbeRex.GaltaZa.Control.TextBoxSearch TxtIngegnere;
        private RenbeRex.GaltaZa.Control.TextBox TxtNomeIngegnere;

        /// <summary>
        /// The modal container assigns this from outside. OnInit and Salva both dereference it, so
        /// it must be set before OnInit is called.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        private VisitaIspettivaDetail VisitaIspettiva { get; set; }

        public Page_VisitaIspettiva_Ente(VisitaIspettivaDetail visita_ispettiva)
        {
            InitializeComponent();
            VisitaIspettiva = visita_ispettiva;
        }

        public void OnInit()
        {
            if (VisitaIspettiva != null)
            {
                this.pageModalBase.subTitlePage = VisitaIspettiva.Impianto.IndirizzoCompleto;
                Title = App.BL.Get_LabelText(this, "Title", "Cambio Ente\\Ingegnere");
            }

            LoadControlMenu();

            this.pageModalBase.OnClose += PageModalBase_OnClose;
        }

        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {

        }

        /// <summary>
        /// The typed search text is ignored. Each call fetches the full list of bodies for the
        /// visit's company and keeps the Ente object in Source, its code in Value and its
        /// description in Text.
        /// </summary>
        private List<PageSearch_ListItem> TxtEnte_binding(string text)
        {
            List<Ente> lst = App.BL.Client.client_Interventi.Get_Ente_Elenco(VisitaIspettiva.CompanyCode);
            List<PageSearch_ListItem> list = new List<PageSearch_ListItem>();

            foreach (Ente obj in lst)
            {
                list.Add(new PageSearch_ListItem() { Source = obj, Value = obj.Code, Text = obj.Descrizione });
            }

            return list;
        }

        /// <summary>
        /// Only the displayed text is copied here. Salva reads SelectedValue, which this handler
        /// does not set.
        /// </summary>
        private void TxtEnte_selectedItem(PageSearch_ListItem item, object source)
        {
            TxtEnte.Text = item.Text;
        }

        public void LoadControlMenu()
        {
            var menu = new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu(GetControlMenuItems());
            // The menu item's Operazione is cast back to EnCambioEnte. Only Salva does anything,
            // and any other value is ignored.
            menu.Tapped += (object sender, RenbeRex.GaltaZa.Control.Chiamata_ControlMenuEventArgs e) =>
            {
                EnCambioEnte operazione = (EnCambioEnte)e.Item.Operazione;

                switch (operazione)
                {
                    case EnCambioEnte.Salva:
                        Salva();
                        break;

                    default:
                        break;
                }
            };

            ControlBar.Children.Add(menu);
        }

        private void Salva()
        {
          
            // No pick means an empty code and the typed name. The blank first row of the engineer
            // list also sets an empty code, which clears the engineer.
            string codice_ingegnere = TxtIngegnere.SelectedValue == null ? "" : TxtIngegnere.SelectedValue.Value;
            // The list name wins when present. For example, picking a row with Value "A1" and Text
            // "X" sends code "A1" and name "X". Picking the blank row or nothing sends code "" and
            // the free-text name, or "" if that box is null.
            string nome_ingegnere = TxtIngegnere.SelectedValue == null || string.IsNullOrEmpty(TxtIngegnere.SelectedValue.Text) ? (TxtNomeIngegnere.Text ?? "") : TxtIngegnere.SelectedValue.Text;

            // Requires a selected body. If SelectedValue is null, a message is shown and nothing
            // is saved.
            if (TxtEnte.SelectedValue == null)
            {
                App.displayAlert(App.BL.Get_LabelText(this, "TxtEnte", "Ente"), App.BL.Get_LabelText(this, "EnteObbligatorio", "Selezionare un ente"), "OK");
                return;
            }
            // The body is saved before the engineer, as two separate calls. If the first call
            // throws, the engineer is not sent and the page stays open. The page closes only after
            // both calls return.
            App.BL.Client.client_Interventi.Set_Cambio_Ente(VisitaIspettiva.CompanyCode, VisitaIspettiva.Impianto.Codice, VisitaIspettiva.DataVisita, VisitaIspettiva.TipoVisita, TxtEnte.SelectedValue.Value);
            App.BL.Client.client_Interventi.Set_Cambio_Ingegnere(VisitaIspettiva.CompanyCode, VisitaIspettiva.Impianto.Codice, VisitaIspettiva.DataVisita, VisitaIspettiva.TipoVisita, codice_ingegnere, nome_ingegnere);
            this.pageModalBase.Close();
        }

        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>() {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem(){
                BackgroundColor = Color.Transparent,
                IconImage = "ico_menu_salva.png",
                Operazione = EnCambioEnte.Salva,
                Text =App.BL.Get_LabelText(this, EnCambioEnte.Salva.ToString(), "Salva"),
                }
            };
        }

        public void OnLoad()
        {
            // The box starts with the visit's current body description and code, so an unchanged
            // save resends the current body.
            TxtEnte = new RenbeRex.GaltaZa.Control.TextBoxSearch(true, App.BL.Get_LabelText(this, "TxtEnte", "Ente"), VisitaIspettiva.Ente_Descrizione, VisitaIspettiva.Ente_Codice, "SearchPage_CambioEnte", App.BL.GetLabelText(this.ToString(), "SearchControl_ricerca", "Ricerca"), true);
            TxtEnte.binding += TxtEnte_binding;
            TxtEnte.selectedItem += TxtEnte_selectedItem;
           
            // When the control resolved a selection from the initial code, the box shows that
            // selection's text.
            if (TxtEnte.SelectedValue != null) { TxtEnte.Text = TxtEnte.SelectedValue.Text; }

            TxtNomeIngegnere = new RenbeRex.GaltaZa.Control.TextBox(App.BL.Get_LabelText(this, "TxtNomeIngegnere", "Nome ingegnere"), "", App.BL.Get_LabelText(this, "TxtNomeIngegnere", ""),Color.Gray);

            // With no engineer on the visit, the overload without a code argument is used, so the
            // box starts empty.
            if (VisitaIspettiva.ingegnere != null)
            {        
                TxtIngegnere = new RenbeRex.GaltaZa.Control.TextBoxSearch(true, App.BL.GetLabelText(this.ToString(), "TxtIngegnere", "Ingegnere"), VisitaIspettiva.ingegnere.Nome_Cognome, VisitaIspettiva.ingegnere.Codice, "SearchPage_CambioIngegnere", App.BL.GetLabelText(this.ToString(), "CambioIngegnere_Ricerca", "Ricerca"), true);
            }           
            else
            {              
                TxtIngegnere = new RenbeRex.GaltaZa.Control.TextBoxSearch(true, App.BL.GetLabelText(this.ToString(), "TxtIngegnere", "Ingegnere"), "","SearchPage_CambioIngegnere", App.BL.GetLabelText(this.ToString(), "CambioIngegnere_Ricerca", "Ricerca"), true);
            }
               

            TxtIngegnere.binding += TxtIngegnere_binding;
            TxtIngegnere.selectedItem += TxtIngegnere_selectedItem;

            if (TxtIngegnere.SelectedValue != null) { TxtIngegnere.Text = TxtIngegnere.SelectedValue.Text; }

            ContentInput.Children.Add(TxtEnte);
            ContentInput.Children.Add(TxtIngegnere);
            ContentInput.Children.Add(TxtNomeIngegnere);

            // The free-text name field is shown only when no engineer name is displayed. This
            // matches the rule used after a selection.
            if (string.IsNullOrEmpty(TxtIngegnere.Text))
            {
                TxtNomeIngegnere.IsVisible = true;
            }
            else
            {
                TxtNomeIngegnere.IsVisible = false;
            }
        }

        private void TxtIngegnere_selectedItem(PageSearch_ListItem item, object source)
        {
           
            TxtIngegnere.Text = item.Text;

            // Choosing the blank first row gives empty text and reveals the name field. Choosing a
            // real engineer clears any typed name and hides the field, so Salva takes the list
            // name.
            if (TxtIngegnere.Text != "")
            {
                TxtNomeIngegnere.Text = "";
                TxtNomeIngegnere.IsVisible = false;            
            }
            else
            {
                TxtNomeIngegnere.IsVisible = true;                
            }
        }

        List<PageSearch_ListItem> TxtIngegnere_binding(string text)
        {
            List<Ingegnere> lst = App.BL.Client.client_Interventi.Get_Elenco_Ingegnere(VisitaIspettiva.CompanyCode);
            List<PageSearch_ListItem> list = new List<PageSearch_ListItem>();
            // This blank row, with empty Value and Text, lets the user remove the engineer.
            list.Add(new PageSearch_ListItem() { Text = "", Value = "" });
            foreach (Ingegnere obj in lst)
            {
                list.Add(new PageSearch_ListItem() { Value = obj.Codice, Text = obj.Nome_Cognome });
            }

            return list;
        }
    }
}
