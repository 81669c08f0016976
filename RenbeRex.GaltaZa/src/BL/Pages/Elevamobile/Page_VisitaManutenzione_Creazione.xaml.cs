/*
 * Creates a maintenance visit from a modal page where the user picks a plant and a visit type
 * through two search boxes. The plant can be preset from the constructor. Each box gets its list
 * from a service call through its binding handler and copies the chosen item's text back into
 * itself. The single Salva menu item checks that both choices are present, sends them to the
 * visit-creation service, and on success shows a confirmation and closes the modal through
 * pageModalBase, which must be set before the user taps Salva.
 */
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using Lista_Impianto_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_VisitaManutenzione_Creazione : ContentPage, IPageModal
    {

        /// <summary>
        /// Host modal of this page; the Salva handler closes the page through it once a visit has
        /// been created.
        /// </summary>
        public ModalPage pageModalBase { get; set; }


        private RenbeRex.GaltaZa.Control.TextBoxSearch TxtImpianto;
        private RenbeRex.GaltaZa.Control.TextBoxSearch ddlTipoVisita;

        /// <summary>
        /// Plant handed to the constructor, possibly null; OnInit reads it to preselect the plant
        /// search box.
        /// </summary>
        private RenbeRex.ZenteniaMobile.Model.Impianto_Detail Impianto;


        /// <summary>
        /// Chains with a null plant, so OnInit leaves the plant box empty and the user has to
        /// search.
        /// </summary>
        public Page_VisitaManutenzione_Creazione()
            : this(null) { }
        /// <summary>
        /// Impianto may be null, as the parameterless constructor passes; then the plant must be
        /// searched by the user.
        /// </summary>
        public Page_VisitaManutenzione_Creazione(RenbeRex.ZenteniaMobile.Model.Impianto_Detail impianto)
        {
            this.Impianto = impianto;
            // The plant is stored before the XAML is loaded; OnInit reads it later, while
            // ContentInput and ControlBar from the XAML receive the built controls.
            this.InitializeComponent();
        }
        public void OnInit()
        {
            // Label lookups take this page, a key and a default text; here the default title is
            // Creazione visita.
            this.Title = App.BL.Get_LabelText(this, "Title", "Creazione visita");

            // genera eventuali operazioni di menu
            this.LoadControlMenu();

            // Plant search box tied to the SearchPage_ricercaImpianti search page; its results
            // come from TxtImpianto_binding.
            this.TxtImpianto = new RenbeRex.GaltaZa.Control.TextBoxSearch(true, App.BL.Get_LabelText(this, "TxtImpianto", "Impianto"),
                                            "", "SearchPage_ricercaImpianti", "Ricerca impianti per nuova visita manutenzione", true);
            // The binding handler supplies the result list for the typed text, and selectedItem
            // runs when the user picks a row.
            this.TxtImpianto.binding += new DataBound(TxtImpianto_binding);
            this.TxtImpianto.selectedItem += new SelectedItem(TxtImpianto_selectedItem);
            // Preselect the given plant by filling SelectedValue as a search result would, so a
            // save works without a new search.
            if (this.Impianto != null)
            {
                // A fresh PageSearch_ListItem is built with the plant itself as Source, its code
                // as Value and its full address as Text.
                this.TxtImpianto.SelectedValue = new PageSearch_ListItem();
                this.TxtImpianto.SelectedValue.Source = this.Impianto;
                this.TxtImpianto.SelectedValue.Text = this.Impianto.IndirizzoCompleto;
                this.TxtImpianto.SelectedValue.Value = this.Impianto.Codice;
                this.TxtImpianto.Text = this.Impianto.IndirizzoCompleto;
            }

            // The visit type uses the same search control, but its list comes from
            // DdlTipoVisita_binding.
            this.ddlTipoVisita = new RenbeRex.GaltaZa.Control.TextBoxSearch(true, App.BL.Get_LabelText(this, "ddlTipoVisita", "Tipo visita"),
                                           "", "SearchPage_tipoVisita", "Tipo visita", false);

            this.ddlTipoVisita.binding += new DataBound(DdlTipoVisita_binding);
            this.ddlTipoVisita.selectedItem += new SelectedItem(DdlTipoVisita_selectedItem);


            // Aggiungo i controlli di input
            this.ContentInput.Children.Add(this.TxtImpianto);
            // Plant box is added before the visit type box, so it appears first in ContentInput.
            this.ContentInput.Children.Add(this.ddlTipoVisita);

        }
        /// <summary>
        /// Shows the chosen visit type's description in the box.
        /// </summary>
        void DdlTipoVisita_selectedItem(PageSearch_ListItem item, object source)
        {
            this.ddlTipoVisita.Text = item.Text;
        }
        /// <summary>
        /// The typed text is not used, so every search returns the whole list of visit types from
        /// the service.
        /// </summary>
        List<PageSearch_ListItem> DdlTipoVisita_binding(string text)
        {
            // Visit types are always loaded for the first company of the logged user; an empty
            // company list throws here.
            var list = App.BL.Client.client_Interventi.Get_List_TipoVisitaManutenzione(App.BL.UtenteLoggato.ListCompany[0].Codice);
            // Each service entry becomes a search row, with its Code as the value and its Desc as
            // the visible text.
            List<PageSearch_ListItem> listPageSearchItem = new List<PageSearch_ListItem>();
            foreach (var tipoVisita in list)
            {
                listPageSearchItem.Add(new PageSearch_ListItem()
                {
                    Value = tipoVisita.Code,
                    Text = tipoVisita.Desc
                });
            }
            return listPageSearchItem;
        }


        /// <summary>
        /// Builds the plant search rows from the service list for the text the user typed.
        /// </summary>
        List<PageSearch_ListItem> TxtImpianto_binding(string text)
        {
            // The plant search passes the typed text straight to the service with fixed extra
            // arguments.
            var list = App.BL.Client.client_Impianti.Get_ElencoImpianti("0", text, (int?)2, 0, 0);
            List<PageSearch_ListItem> listPageSearchItem = new List<PageSearch_ListItem>();
            foreach (Lista_Impianto_Item impianto in list)
            {
                // Row text joins the address and code, so an address ADDR with code 42 shows as
                // "ADDR (42)", while Value keeps only 42.
                listPageSearchItem.Add(new PageSearch_ListItem()
                {
                    Value = impianto.Codice,
                    Text = impianto.IndirizzoCompleto + " (" + impianto.Codice + ")"
                });
            }
            return listPageSearchItem;
        }

        /// <summary>
        /// Shows the chosen row's text, that is address plus code in brackets, in the plant box.
        /// </summary>
        void TxtImpianto_selectedItem(PageSearch_ListItem item, object source)
        {
            this.TxtImpianto.Text = item.Text;
        }

        /// <summary>
        /// Carica e configura le opereazioni di menu
        /// </summary>
        public void LoadControlMenu()
        {
            // The menu is built from GetControlMenuItems, so the Operazione values it returns are
            // the ones this handler switches on.
            var cl = new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu(this.GetControlMenuItems());
            cl.Tapped += (s, a) =>
            {
                // Operazione is cast to EnMenuChiamata_Creazione, the same enum
                // GetControlMenuItems stores in it.
                var op = (EnMenuChiamata_Creazione)a.Item.Operazione;
                switch (op)
                {


                    case EnMenuChiamata_Creazione.Salva:
                        // Saving requires both a plant and a visit type; otherwise the else branch
                        // tells which one is missing, plant first.
                        if (!string.IsNullOrEmpty(this.TxtImpianto.SelectedText) && !string.IsNullOrEmpty(this.ddlTipoVisita.SelectedText))
                        {
                            

                            // salva dati nuova visita manutenzione
                            RenbeRex.ElevApp.Services.Model.Results result = App.BL.Client.client_Interventi.VisitaManutenzione_NuovaVisita_Salva(App.BL.UtenteLoggato.ListCompany[0].Codice, this.TxtImpianto.SelectedText, this.ddlTipoVisita.SelectedValue.Value, this.ddlTipoVisita.SelectedValue.Text);
                            // Stays null unless the service answers DataFound, and no confirmation
                            // is shown while it is null.
                            VisitaManutenzioneDetail visitaManutenzione = null;

                            // Only DataFound with a non-null detail shows a confirmation and
                            // closes the page; other result codes besides ErrorGenericoMsg leave
                            // the page open with no message.
                            if (result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.DataFound)
                            {
                                // DataResult is cast straight to VisitaManutenzioneDetail; a
                                // different type would throw here.
                                visitaManutenzione = (VisitaManutenzioneDetail)result.DataResult;

                                // The confirmation label key ends with the numeric visit type, so
                                // type value 3 reads key TipoVisitaManutenzione_3, with the enum
                                // name as the default text.
                                if (visitaManutenzione != null)
                                {
                                    // Mostro messaggio di conferma
                                    string TipoVisita = App.BL.Get_LabelText(this, "TipoVisitaManutenzione_" + ((int)visitaManutenzione.EnTipoVisita).ToString(), visitaManutenzione.EnTipoVisita.ToString());

                                    // Placeholders in the label text are replaced with the created
                                    // visit's type and plant data.
                                    App.displayAlert(App.BL.Get_LabelText(this, "Salva_title", "Creazione visita"),
                                        App.BL.Get_LabelText(this, "Salva_message", "Creata visita di manutenzione [TIPO_VISITA], impianto:[VISITA.IMPIANTO.CODICEDESCRITTIVO] di [VISITA.IMPIANTO.INDIRIZZOCOMPLETO]")
                                        .Replace("[TIPO_VISITA]", TipoVisita)
                                        .Replace("[VISITA.IMPIANTO.CODICEDESCRITTIVO]", visitaManutenzione.Impianto.CodiceDescrittivo)
                                        .Replace("[VISITA.IMPIANTO.INDIRIZZOCOMPLETO]", visitaManutenzione.Impianto.IndirizzoCompleto), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));

                                    // chiusura della pagina
                                    ((IPageModal)this).pageModalBase.Close();
                                }
                            }
                            else if (result.ResultCode == ElevApp.Services.Model.EnResultsType.ErrorGenericoMsg)
                            {
                                // Shows the service's own message and returns with the page still
                                // open, so the user can change the data and save again.
                                App.displayAlert(App.BL.Get_LabelText(this, "VisitaManut_Alert", "Attenzione."), result.MessageResult, "Cancel");
                                return;
                            }
                        }
                        else
                        {

                            // Only one message is shown per tap: the plant check returns before
                            // the visit type message.
                            if (string.IsNullOrEmpty(this.TxtImpianto.SelectedText))
                            {
                                // The return skips the visit type message, so only the plant
                                // warning is shown on this tap.
                                App.displayAlert(App.BL.Get_LabelText(this, "VisitaManut_Title_Impianti", "Immessi dati non validi"), App.BL.Get_LabelText(this, "VisitaManut_Text_Impianti", "Specificare il codice impianto"), "Canel");
                                return;
                            }
                            // Reached only when a plant is chosen but the visit type is empty.
                            App.displayAlert(App.BL.Get_LabelText(this, "VisitaManut_Title_TipoVisita", "Immessi dati non validi"), App.BL.Get_LabelText(this, "VisitaManut_Text_TipoVisita", "Specificare il tipo visita"), "Canel");
                        }
                        break;

                    default:
                        break;
                }
            };
            // The menu goes into the page's control bar from the XAML.
            this.ControlBar.Children.Add(cl);
        }
        /// <summary>
        /// Le operazioni di menu
        /// </summary>
        /// <returns></returns>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            // The list holds one item, Salva, whose Operazione value the tap handler in
            // LoadControlMenu reads back.
            return new List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
                {
                    // salva
                    new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem(){
                        BackgroundColor=Color.Transparent,
                        IconImage="ico_menu_salva.png",
                        Operazione = EnMenuChiamata_Creazione.Salva,
                        Text = App.BL.Get_LabelText(this, EnMenuChiamata_Creazione.Salva.ToString(),"Salva")
                    }
                };
        }


        /// <summary>
        /// Does nothing; all set-up is done in OnInit.
        /// </summary>
        public void OnLoad()
        {
            
        }
    }
}
