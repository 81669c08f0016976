/*
 * Builds a modal form for opening a new call with four inputs: installation, opening reason,
 * requester and opening notes. OnInit needs pageModalBase already assigned; it creates the menu
 * and all four inputs, optionally preselecting the installation passed to the constructor. The
 * installation box searches by address, and each pick updates companyCode, which decides which
 * opening reasons the reason box lists. Tapping Salva checks that a reason and an installation are
 * present, saves through the interventions client, shows the new call's number and closes the
 * page.
 */
using System;
using System.Collections.Generic;

using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.MasterDetail;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.ZenteniaMobile.Model;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;
using Lista_Impianto_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item;


namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_Chiamata_Creazione : ContentPage, IPageModal, IPage
    {
        TextBoxSearch TxtImpianto;
        /// <summary>
        /// Optional installation used to preselect the search box and seed companyCode.
        /// </summary>
        Impianto_Detail impiantoDetail;
        TextBox TxtRichiedente;
        TextBox TxtdescrizioneApertura;
         
        TextBoxSearch ddlVoci;
        /// <summary>
        /// Shared by the installation and reason boxes: it starts from impiantoDetail, changes on
        /// each installation pick, and is sent with the new call.
        /// </summary>
        string companyCode;


        public ModalPage pageModalBase { get; set; }


        public Page_Chiamata_Creazione(Impianto_Detail impianto)
        {
            this.impiantoDetail = impianto;

            if (this.impiantoDetail != null)
                companyCode = impiantoDetail.CompanyCode;

            this.InitializeComponent();

        }
        /// <summary>
        /// Creates the page with no installation preselected, leaving companyCode null until the
        /// user picks one.
        /// </summary>
        public Page_Chiamata_Creazione()
            : this(null)
        { }

        public void OnInit()
        {

            Title = App.BL.Get_LabelText(this, "Title", "Creazione chiamata");
            this.LoadControlMenu();


            TxtImpianto = new TextBoxSearch(true, App.BL.Get_LabelText(this, "TxtImpianto", "Impianto"), "",
                                         "SearchPage_ricercaImpianti", "Ricerca impianti per nuova chiamata", true);
            TxtImpianto.binding += TxtImpianto_binding;
            TxtImpianto.selectedItem += TxtImpianto_selectedItem;

            if (this.impiantoDetail != null)
            {
                // The preset item's Source is an Impianto_Detail and its Text is the bare address,
                // whereas search results add the descriptive code in parentheses.
                TxtImpianto.SelectedValue = new PageSearch_ListItem
                {
                    Source = this.impiantoDetail,
                    Text = this.impiantoDetail.IndirizzoCompleto,
                    Value = this.impiantoDetail.Codice
                };
                this.TxtImpianto.Text = TxtImpianto.SelectedValue.Text;
            }

            ddlVoci = new RenbeRex.GaltaZa.Control.TextBoxSearch(true, App.BL.Get_LabelText(this, "ddlVoci", "Voce apertura"),
                                    "", "SearchPage_voceApertura", "Voci apertura", false);
            ddlVoci.binding += DdlVoci_binding;
            ddlVoci.selectedItem += DdlVoci_selectedItem;

            TxtRichiedente = new GaltaZa.Control.TextBox(App.BL.Get_LabelText(this, "TxtRichiedente", "Richiedente"), "", App.BL.Get_LabelText(this, "TxtRichiedente_PH", ""), Color.Gray);
            TxtdescrizioneApertura = new GaltaZa.Control.TextBox(App.BL.Get_LabelText(this, "TxtdescrizioneApertura", "Note apertura"), "", App.BL.Get_LabelText(this, "TxtdescrizioneApertura_PH", ""), Color.Gray);


            // The order of addition sets the on-screen order of the inputs.
            ContentInput.Children.Add(TxtImpianto);
            ContentInput.Children.Add(ddlVoci);
            ContentInput.Children.Add(TxtRichiedente);
            ContentInput.Children.Add(TxtdescrizioneApertura);



        }

        private void DdlVoci_selectedItem(PageSearch_ListItem item, object source)
        {
            // Save checks this Text to decide whether a reason was chosen.
            ddlVoci.Text = item.Text;
        }

        /// <summary>
        /// Ignores the typed text and reloads the full reason list for the current companyCode, so
        /// picking an installation of another company changes the choices.
        /// </summary>
        List<PageSearch_ListItem> DdlVoci_binding(string text)
        {
            List<VoceAperturaChiamata> voci = App.BL.Client.client_Interventi.Get_List_VociApertura(companyCode);
            List<PageSearch_ListItem> list = new List<PageSearch_ListItem>();
            foreach (VoceAperturaChiamata voce in voci)
            {
                list.Add(new PageSearch_ListItem()
                {
                    Value = voce.Code,
                    Text = voce.Descrizione
                });
            }
            return list;
        }
       

        #region boundText

        List<PageSearch_ListItem> TxtImpianto_binding(string text)
        {
            List<Lista_Impianto_Item> items = App.BL.Client.client_Impianti.Get_ElencoImpianti("0", text, (int)EnImpsearch.perindirizzo, 0, 0, null);

            List<PageSearch_ListItem> list = new List<PageSearch_ListItem>();
            // The descriptive code is trimmed before being wrapped in parentheses, e.g. address
            // "Via Roma 1" and code "A12  " give "Via Roma 1 (A12)".
            foreach (Lista_Impianto_Item item in items)
                list.Add(new PageSearch_ListItem { Source = item, Value = item.Codice, Text = item.IndirizzoCompleto + " (" + item.CodiceDescrittivo.Trim() + ")" });
            return list;
        }

        void TxtImpianto_selectedItem(PageSearch_ListItem item, object source)
        {
            // Source is a Lista_Impianto_Item for every search result built by
            // TxtImpianto_binding.
            companyCode = ((Lista_Impianto_Item)item.Source).CompanyCode;
            this.TxtImpianto.Text = item.Text;

        }
        #endregion


        public void LoadControlMenu()
        {
            RenbeRex.GaltaZa.Control.Chiamata_ControlMenu controlmenu = new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu(this.GetControlMenuItems());
            controlmenu.Tapped += (object sender, Chiamata_ControlMenuEventArgs e) =>
            {
                EnMenuChiamata_Creazione item = (EnMenuChiamata_Creazione)e.Item.Operazione;

                switch (item)
                {
                    case EnMenuChiamata_Creazione.Salva:
                        // The reason is checked first, so with both fields empty only the reason
                        // alert shows. The alert is not awaited, and break stops the save.
                        if (string.IsNullOrEmpty(ddlVoci.Text))
                        {
                            App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_Crea_MotivazioneObbligatoria_title",
                                "Motivazione obbligatoria"),
                                App.BL.Get_LabelText(this, "Chiamata_Crea_MotivazioneObbligatoria_message", ""),
                                  App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));

                            break;
                        }
                        if (TxtImpianto.SelectedValue == null)
                        {
                            App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_Crea_ImpiantoObbligatorio_title",
                                "Impianto obbligatorio"),
                                App.BL.Get_LabelText(this, "Chiamata_Crea_ImpiantoObbligatorio_message", ""),
                                  App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));

                            break;
                        }
                        // Sends the installation code as the first argument; when no reason item
                        // is selected, its code and description go as empty strings.
                        ChiamataDetail chiamata_nuova = App.BL.Client.client_Interventi.Chiamata_NuovaChiamata_Salva
                            (TxtImpianto.SelectedValue.Value,
                            companyCode,
                            ddlVoci.SelectedValue != null ? ddlVoci.SelectedValue.Value : "",
                                ddlVoci.SelectedValue != null ? ddlVoci.SelectedValue.Text : "",
                            TxtRichiedente.Text,
                            TxtdescrizioneApertura.Text
                            );

                        // The placeholders are replaced with fields of the returned call, e.g.
                        // progressivo 42 gives "Creata chiamata N. 42 - ..." with the default
                        // text.
                        App.displayMessage(this, App.BL.Get_LabelText(this, "Salva_title", "Creazione chiamata"),
                            App.BL.Get_LabelText(this, "Salva_message", "Creata chiamata N. {chiamata.Numero} - Impianto {chiamata.Impianto.CodiceDescrittivo} - {chiamata.Impianto.IndirizzoCompleto}")
                            .Replace("{chiamata.Numero}", chiamata_nuova.Progressivo.ToString())
                            .Replace("{chiamata.Impianto.CodiceDescrittivo}", chiamata_nuova.Impianto.CodiceDescrittivo)
                            .Replace("{chiamata.Impianto.IndirizzoCompleto}", chiamata_nuova.Impianto.IndirizzoCompleto),
                            App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));


                        pageModalBase.Close();

                        break;

                }
            };

            this.ControlBar.Children.Add(controlmenu);

        }





        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> ret_val = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            // The enum member name is also the label key for the button text.
            ret_val.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem
            {
                BackgroundColor = Color.Transparent,
                IconImage = "ico_menu_salva.png",
                Operazione = EnMenuChiamata_Creazione.Salva,
                Text = App.BL.Get_LabelText(this, EnMenuChiamata_Creazione.Salva.ToString(), "Salva")
            });


            return ret_val;
        }

        /// <summary>
        /// Empty because every input is created in OnInit.
        /// </summary>
        public void OnLoad()
        {



        }
    }
}
