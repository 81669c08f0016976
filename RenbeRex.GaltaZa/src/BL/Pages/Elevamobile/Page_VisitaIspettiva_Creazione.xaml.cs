/*
 * Modal form that creates an inspection visit: the user picks an impianto and a visit type through
 * two TextBoxSearch fields, then taps Salva in the control bar. Each search box calls back into a
 * binding method, which turns service results into PageSearch_ListItem entries, and into a
 * selectedItem method, which copies the chosen text into the box. OnInit must run to build the
 * menu and the inputs. Salva checks both selections and calls VisitaIspettiva_NuovaVisita_Salva;
 * on success it shows a summary and closes through pageModalBase.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using RenbeRex.GaltaZa.BL.DataModel;
using Lista_Impianto_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_VisitaIspettiva_Creazione : ContentPage, IPageModal, IPage
    {
        private TextBoxSearch TxtImpianto;

        private TextBoxSearch ddlTipoVisita;

        /// <summary>
        /// When set before OnInit, it pre-fills the impianto box with this item as source, its
        /// address as text and its Codice as value.
        /// </summary>
        private Impianto_Detail Impianto;

        /// <summary>
        /// Salva calls Close on this after a successful save, so it must be assigned before the
        /// user can save.
        /// </summary>
        public RenbeRex.GaltaZa.Pages.ModalPage pageModalBase
        {
            get;set;
        }

        /// <summary>
        /// Only the XAML setup happens here; the title, control menu and search boxes are created
        /// in OnInit.
        /// </summary>
        public Page_VisitaIspettiva_Creazione()
        {
            this.InitializeComponent();
        }


        public void OnInit()
        {
            base.Title = App.BL.Get_LabelText(this, "Title", "Creazione visita");
            // The menu is added to ControlBar before the inputs are placed in ContentInput.
            this.LoadControlMenu();
            this.TxtImpianto = new TextBoxSearch(true, App.BL.Get_LabelText(this, "TxtImpianto", "Impianto"), "", "SearchPage_ricercaImpianti", "Ricerca impianti per nuova visita Ispettiva", true);
            this.TxtImpianto.binding += new DataBound(this.TxtImpianto_binding);
            this.TxtImpianto.selectedItem += new SelectedItem(this.TxtImpianto_selectedItem);
            if (this.Impianto != null)
            {
                this.TxtImpianto.SelectedValue = new PageSearch_ListItem();
                this.TxtImpianto.SelectedValue.Source = this.Impianto;
                this.TxtImpianto.SelectedValue.Text = this.Impianto.IndirizzoCompleto;
                this.TxtImpianto.SelectedValue.Value = this.Impianto.Codice;
                this.TxtImpianto.Text = this.Impianto.IndirizzoCompleto;
            }
            this.ddlTipoVisita = new TextBoxSearch(true, App.BL.Get_LabelText(this, "ddlTipoVisita", "Tipo visita"), "", "SearchPage_tipoVisita", "Tipo visita", false);
            this.ddlTipoVisita.binding += new DataBound(this.DdlTipoVisita_binding);
            this.ddlTipoVisita.selectedItem += new SelectedItem(this.DdlTipoVisita_selectedItem);
            this.ContentInput.Children.Add(this.TxtImpianto);
            this.ContentInput.Children.Add(this.ddlTipoVisita);
        }

        private void DdlTipoVisita_selectedItem(PageSearch_ListItem item, object source)
        {
            this.ddlTipoVisita.Text = item.Text;
        }

        /// <summary>
        /// The typed text is not used: every call returns the full list of visit types, with Code
        /// as value and Descrizione as text.
        /// </summary>
        private List<PageSearch_ListItem> DdlTipoVisita_binding(string text)
        {
			List<TipoVisitaIspettiva> tipiVisita = App.BL.Client.client_Interventi.Get_List_TipoVisitaIspettiva();
			List<PageSearch_ListItem> items = new List<PageSearch_ListItem>();
            foreach (TipoVisitaIspettiva tipo in tipiVisita)
            {
                items.Add(new PageSearch_ListItem
                {
                    Value = tipo.Code,
                    Text = tipo.Descrizione
                });
            }
            return items;
        }

        /// <summary>
        /// Receives the text typed in the impianto box and passes it on as the search filter. The
        /// display text is the address followed by the trimmed code in parentheses: address "A"
        /// with code " 0042 " gives "A (0042)". Value keeps Codice untrimmed.
        /// </summary>
        private List<PageSearch_ListItem> TxtImpianto_binding(string text)
        {
            List<Lista_Impianto_Item> elencoImpianti;
            
			elencoImpianti = App.BL.Client.client_Impianti.Get_ElencoImpianti("0", text, new int?(2), 0, 0, null);
			List<PageSearch_ListItem> items = new List<PageSearch_ListItem>();
            foreach (Lista_Impianto_Item impianto in elencoImpianti)
            {
                items.Add(new PageSearch_ListItem
                {
                    Value = impianto.Codice,
                    Text = impianto.IndirizzoCompleto + " (" + impianto.Codice.Trim() + ")"
                });
            }
            return items;
        }

        private void TxtImpianto_selectedItem(PageSearch_ListItem item, object source)
        {
            this.TxtImpianto.Text = item.Text;
        }

        public void LoadControlMenu()
        {
            RenbeRex.GaltaZa.Control.Chiamata_ControlMenu chiamata_ControlMenu = new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu(this.GetControlMenuItems());
            // Salva handler: e.Item.Operazione is cast back to EnMenuChiamata_Creazione, matching
            // the single item from GetControlMenuItems.
            chiamata_ControlMenu.Tapped += delegate (object sender, Chiamata_ControlMenuEventArgs e)
            {
                EnMenuChiamata_Creazione operazione = (EnMenuChiamata_Creazione)e.Item.Operazione;
                if (operazione == RenbeRex.GaltaZa.Model.EnMenuChiamata_Creazione.Salva)
                {
                    // Both boxes need a selected text; otherwise an alert names the missing field.
                    if (!string.IsNullOrEmpty(this.TxtImpianto.SelectedText) && !string.IsNullOrEmpty(this.ddlTipoVisita.SelectedText))
                    {
                        // Uses the logged user's first company, so ListCompany must hold at least
                        // one entry. The impianto is passed by its selected text, the visit type
                        // by both its value and its text.
                        ElevApp.Services.Model.Results results = App.BL.Client.client_Interventi.VisitaIspettiva_NuovaVisita_Salva(RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.ListCompany[0].Codice, this.TxtImpianto.SelectedText, this.ddlTipoVisita.SelectedValue.Value, this.ddlTipoVisita.SelectedValue.Text);
                        VisitaIspettivaDetail visitaIspettivaDetail = null;
                        // Only OK with a non-null VisitaIspettivaDetail closes the modal. OK with
                        // null data, or any code other than OK and Warning, returns with no
                        // message and the form stays open.
                        if (results.ResultCode == ElevApp.Services.Model.EnResultsType.OK)
                        {
                            visitaIspettivaDetail = (VisitaIspettivaDetail)results.DataResult;
                            if (visitaIspettivaDetail != null)
                            {
                                // The label key is built from the enum's integer, so a value of 2
                                // gives "TipoVisitaIspettiva_2"; the enum name is the fallback
                                // text.
                                string tipoVisita = App.BL.Get_LabelText(this, "TipoVisitaIspettiva_" + ((int)visitaIspettivaDetail.EnTipoVisita).ToString(), visitaIspettivaDetail.EnTipoVisita.ToString());
                                // The placeholders in the message label are replaced with the
                                // resolved type name and with the impianto's descriptive code and
                                // full address.
                                RenbeRex.GaltaZa.MasterDetail.App.displayAlert(App.BL.Get_LabelText(this, "Salva_title", "Creazione visita"), App.BL.Get_LabelText(this, "Salva_message", "Creata visita ispettiva [TIPO_VISITA], impianto:[VISITA.IMPIANTO.CODICEDESCRITTIVO] di [VISITA.IMPIANTO.INDIRIZZOCOMPLETO]").Replace("[TIPO_VISITA]", tipoVisita).Replace("[VISITA.IMPIANTO.CODICEDESCRITTIVO]", visitaIspettivaDetail.Impianto.CodiceDescrittivo).Replace("[VISITA.IMPIANTO.INDIRIZZOCOMPLETO]", visitaIspettivaDetail.Impianto.IndirizzoCompleto), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                                this.pageModalBase.Close();
                                return;
                            }
                        }
                        else if (results.ResultCode == ElevApp.Services.Model.EnResultsType.Warning)
                        {
                            RenbeRex.GaltaZa.MasterDetail.App.displayAlert(App.BL.Get_LabelText(this, "VisitaIspettiva_Alert", "Attenzione."), results.MessageResult, "Cancel");
                            return;
                        }
                    }
                    else
                    {
                        // The impianto is checked first, so when both fields are empty only the
                        // impianto alert appears.
                        if (string.IsNullOrEmpty(this.TxtImpianto.SelectedText))
                        {
                            RenbeRex.GaltaZa.MasterDetail.App.displayAlert(App.BL.Get_LabelText(this, "VisitaManut_Title_Impianti", "Immessi dati non validi"), App.BL.Get_LabelText(this, "VisitaManut_Text_Impianti", "Specificare il codice impianto"), "Canel");
                            return;
                        }
                        RenbeRex.GaltaZa.MasterDetail.App.displayAlert(App.BL.Get_LabelText(this, "VisitaManut_Title_TipoVisita", "Immessi dati non validi"), App.BL.Get_LabelText(this, "VisitaManut_Text_TipoVisita", "Specificare il tipo visita"), "Canel");
                        return;
                    }
                }
            };
            this.ControlBar.Children.Add(chiamata_ControlMenu);
        }

        /// <summary>
        /// A single Salva entry; its Operazione value is what the Tapped handler compares against.
        /// </summary>
        public List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem>
            {
                new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_salva.png",
                    Operazione = RenbeRex.GaltaZa.Model.EnMenuChiamata_Creazione.Salva,
                    Text = App.BL.Get_LabelText(this, RenbeRex.GaltaZa.Model.EnMenuChiamata_Creazione.Salva.ToString(), "Salva")
                }
            };
        }

        public void OnLoad()
        {
        }
    
    }
}
