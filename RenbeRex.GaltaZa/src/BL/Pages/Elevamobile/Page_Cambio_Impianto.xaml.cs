/*
 * Lets the user move a call, a maintenance visit or an inspection visit to a different
 * installation. The constructor stores whichever detail objects it receives. OnInit needs
 * pageModalBase already assigned and builds the title, the subtitle and the one-button menu.
 * OnLoad then adds the installation search box, which TxtImpianto_binding fills with results.
 * Tapping Salva asks for confirmation, then, for each detail that is set, sends the chosen
 * installation code to the interventions client and closes the modal with saved = true.
 */
using System;
using System.Collections.Generic;

using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.MasterDetail;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.GaltaZa.BL;
using RenbeRex.Global.Model;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;
using Lista_Impianto_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_Cambio_Impianto : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// Created in OnLoad, so Salva and the selection handler rely on OnLoad having run first.
        /// </summary>
        TextBoxSearch TxtImpianto;

        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// Null unless passed to a constructor; OnInit and Salva each act only on the details that
        /// are set.
        /// </summary>
        private ChiamataDetail Chiamata { get; set; }
        private VisitaManutenzioneDetail VisitaManutenzione { get; set; }
        private VisitaIspettivaDetail VisitaIspettiva { get; set; }

        /// <summary>
        /// Set from the chosen list item, while Salva sends each detail's own CompanyCode.
        /// </summary>
        string companyCode;

        public Page_Cambio_Impianto(VisitaIspettivaDetail visita_ispettiva)
        {
            this.InitializeComponent();

            this.VisitaIspettiva = visita_ispettiva;

        } 
        /// <summary>
        /// Either argument may be null; OnInit and Salva treat each one independently.
        /// </summary>
        public Page_Cambio_Impianto(ChiamataDetail chiamata, VisitaManutenzioneDetail visitaManutenzione)
        {
            this.VisitaManutenzione = visitaManutenzione;
            this.Chiamata = chiamata;

            this.InitializeComponent();
        }

        public void OnInit()
        {
            string xtitletemp = "";
            // The three checks run in order and each overwrites the title part and subtitle, so
            // when both a call and a maintenance visit are given, the visit's wording and address
            // win.
            if (Chiamata != null)
            {
                xtitletemp = App.BL.Get_LabelText(this, "Title_Chiamata", "Chiamata");
                this.pageModalBase.subTitlePage = this.Chiamata.Impianto.IndirizzoCompleto;
            }
            if (VisitaManutenzione != null)
            {
                xtitletemp = App.BL.Get_LabelText(this, "Title_VisitaDiManutenzione", "Visita di manutenzione");
                this.pageModalBase.subTitlePage = this.VisitaManutenzione.Impianto.IndirizzoCompleto;
            }
            if (VisitaIspettiva != null)
            {
                xtitletemp = App.BL.Get_LabelText(this, "Title_VisitaIspettiva", "Visita ispettiva");
                this.pageModalBase.subTitlePage = this.VisitaIspettiva.Impianto.IndirizzoCompleto;
            }
                      
            // The label keeps an [ID1] placeholder that is swapped for the detail kind, e.g.
            // "Chiamata: Cambio impianto" with the default texts; with no detail set it becomes ":
            // Cambio impianto".
            Title = App.BL.Get_LabelText(this, "Title", "[ID1]: Cambio impianto").Replace("[ID1]", xtitletemp);

            this.LoadControlMenu();
            // The handler is empty, so closing the modal triggers no extra work here.
            pageModalBase.OnClose += PageModalBase_OnClose;
        }

        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
        }

        #region boundText

        /// <summary>
        /// Called by the search box with the typed text, which is used as an address search. Each
        /// result shows as the address plus the descriptive code, e.g. "Via Roma 1 (A12)", with the
        /// installation code as Value.
        /// </summary>
        List<PageSearch_ListItem> TxtImpianto_binding(string text)
        {
            List<Lista_Impianto_Item> items = App.BL.Client.client_Impianti.Get_ElencoImpianti("0", text, (int)EnImpsearch.perindirizzo, 0, 0, null);

            List<PageSearch_ListItem> list = new List<PageSearch_ListItem>();
            foreach (Lista_Impianto_Item item in items)
                list.Add(new PageSearch_ListItem { Source = item, Value = item.Codice, Text = item.IndirizzoCompleto + " (" + item.CodiceDescrittivo + ")" });
            return list;
        }

        void TxtImpianto_selectedItem(PageSearch_ListItem item, object source)
        {
            // The cast holds because every item built by TxtImpianto_binding carries a
            // Lista_Impianto_Item as Source.
            companyCode = ((Lista_Impianto_Item)item.Source).CompanyCode;
            this.TxtImpianto.Text = item.Text;

        }
        #endregion


        public void LoadControlMenu()
        {
            RenbeRex.GaltaZa.Control.Chiamata_ControlMenu controlmenu = new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu(this.GetControlMenuItems());
            controlmenu.Tapped += (object sender, Chiamata_ControlMenuEventArgs e) =>
            {
                // Operazione is held as an object on the menu item, so it is cast back to the enum
                // that GetControlMenuItems put there; only Salva is acted on.
                EnCambioImpianto item = (EnCambioImpianto)e.Item.Operazione;
                switch (item)
                {
                    case EnCambioImpianto.Salva:
                        this.Salva();
                        break;
                }
            };

            this.ControlBar.Children.Add(controlmenu);

        }

        /// <summary>
        /// async void: exceptions thrown after the await are not returned to the menu handler. If
        /// no installation has been chosen, nothing is saved.
        /// </summary>
        private async void Salva()
        {
            if (TxtImpianto.SelectedValue == null)
                return;

            // Nothing is sent unless the user confirms.
            if (await App.displayConfirm(App.BL.Get_LabelText(this, "CambioImpianto_TitleConferma", "Conferma"), App.BL.Get_LabelText(this, "CambioImpianto_TxtConferma", "Sei sicuro di voler cambiare l'impianto?"), App.BL.Get_LabelText(this, "CambioImpianto_SiConferma", "SI"), App.BL.Get_LabelText(this, "TCambioImpianto_NoConferma", "NO")) == true)
            {
                if (Chiamata != null)
                {
                    // A call is identified by year and progressivo and sends the logged-in user's
                    // description. Visits pass null for those two, and send the visit date and
                    // type with the selected user instead.
                    App.BL.Client.client_Interventi.Set_Cambio_Impianto(Chiamata.CompanyCode, App.BL.UtenteLoggato.UserDescription, EnTipologiaInterventi.chiamata, (short)Chiamata.Anno, Chiamata.Progressivo, TxtImpianto.SelectedValue.Value, null, null);
                    pageModalBase.Close(null, true);

                }
                if (VisitaManutenzione != null)
                {
                    App.BL.Client.client_Interventi.Set_Cambio_Impianto(VisitaManutenzione.CompanyCode, App.BL.UtenteSelezionato, EnTipologiaInterventi.visitamanutenzione, null, null, TxtImpianto.SelectedValue.Value, VisitaManutenzione.DataVisita, VisitaManutenzione.TipoVisita);
                    pageModalBase.Close(null, true);
                }
                if (VisitaIspettiva != null)
                {
                    App.BL.Client.client_Interventi.Set_Cambio_Impianto(VisitaIspettiva.CompanyCode, App.BL.UtenteSelezionato, EnTipologiaInterventi.visitaispettiva, null, null, TxtImpianto.SelectedValue.Value, VisitaIspettiva.DataVisita, VisitaIspettiva.TipoVisita);
                    pageModalBase.Close(null, true);
                }


            }


        }

        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> ret_val = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            // The enum member name doubles as the label key, so renaming the member changes which
            // text is looked up.
            ret_val.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem
            {
                BackgroundColor = Color.Transparent,
                IconImage = "ico_menu_salva.png",
                Operazione = EnCambioImpianto.Salva,
                Text = App.BL.Get_LabelText(this, EnCambioImpianto.Salva.ToString(), "Salva")
            });


            return ret_val;
        }

        public void OnLoad()
        {

            // Only a call gets a read-only row with its opening description.
            if (this.Chiamata != null)
                ContentInput.Children.Add(new RenbeRex.GaltaZa.Control.LabelValue_Detail("Descrizione chiamata", this.Chiamata.DataApertura_Description, "CambioImpianto_DescrizioneAperturia", this));



            TxtImpianto = new TextBoxSearch(true, App.BL.Get_LabelText(this, "TxtImpianto", "Impianto"), "",
                                        "SearchPage_CambioImpianto_ricercaImpianti", "Ricerca impianti", true);
            TxtImpianto.binding += TxtImpianto_binding;
            TxtImpianto.selectedItem += TxtImpianto_selectedItem;
            // Shows the selection's text if the newly built control already holds one.
            if (TxtImpianto.SelectedValue!=null)
            {
                this.TxtImpianto.Text = TxtImpianto.SelectedValue.Text;
            }
            ContentInput.Children.Add(TxtImpianto);



        }

    }
}
