/*
 * Shows a modal form for opening details on a call: a free-text description, a searchable arrival
 * condition and a searchable reason, each shown only when its ParametriMobile setting is not NO.
 * OnInit builds the controls and the menu and reads pageModalBase, so pageModalBase must be set
 * before it runs. The menu offers one button, chosen by the operation passed to the constructor.
 * Tapping it saves every field through client_Interventi, closes the modal and raises
 * changeData(true). OnLoad closes the page at once, without saving, when all three fields are
 * switched off.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Chiamata_Apertura : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// The call being edited. Its CompanyCode, Anno and Progressivo identify it on save, and
        /// its fields prefill the controls.
        /// </summary>
        public RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail chiamataDetail { get; set; }
        /// <summary>
        /// Fixed at construction. It selects which menu button GetControlMenuItems builds.
        /// </summary>
        private EnOperazioniDescrizioneApertura operazioneEsterna;

        private TextBox TxtDescrizione;
        private TextBoxSearch ddlCondizioneArrivo;
        private TextBoxSearch ddlMotivazione;
        private TextBox txtMotivazioneNote;
        private bool isNew;

        public ModalPage pageModalBase { get; set; }

        public event ChangeData changeData;

        /// <summary>
        /// Only stores the arguments. The input controls are built later in OnInit, so they stay
        /// null until OnInit has run.
        /// </summary>
        public Page_Chiamata_Apertura(RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail chiamata, EnOperazioniDescrizioneApertura operazioneEsterna)
        {
            InitializeComponent();

            this.chiamataDetail = chiamata;
            this.operazioneEsterna = operazioneEsterna;
        }

        /// <summary>
        /// Builds all four controls even when a setting hides them, because the save handler reads
        /// every one of them.
        /// </summary>
        public void OnInit()
        {
            this.Title = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title", "Aggiunta dettagli alla apertura");

            // Starts empty with a 1000-character limit. No existing description is prefilled.
            TxtDescrizione = new TextBox(RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "TxtDescrizione", "Descrizione"), "", "", Xamarin.Forms.Color.Gray, 1000);

            // Prefilled with chiamataDetail.Motivazione_Note and passed as the last argument of
            // the save call.
            txtMotivazioneNote = new TextBox(RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "txtMotivazioneNote", "CondizioneArrivoMotivazione"), chiamataDetail.Motivazione_Note, "", Xamarin.Forms.Color.Gray, 1000);

            // The two handlers fill the search list and copy the chosen item's text back into the
            // box.
            ddlMotivazione = new TextBoxSearch(true, RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "ddlMotivazione", "Motivazione"), chiamataDetail.Motivazione, "SearchPage_Motivazione", "Motivazione", false);
            ddlMotivazione.binding += DdlMotivazione_binding;
            ddlMotivazione.selectedItem += DdlMotivazione_selectedItem;

            ddlCondizioneArrivo = new TextBoxSearch(true, RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "ddlCondizioneArrivo", "Condizione impianto all’arrivo"), chiamataDetail.CondizioneImpianto_Arrivo, "SearchPage_CondizioneArrivo", "Condizione all'arrivo", false);
            ddlCondizioneArrivo.binding += DdlCondizioneArrivo_binding;
            ddlCondizioneArrivo.selectedItem += DdlCondizioneArrivo_selectedItem;

            // The label lookup falls back to the bare placeholder token, and Replace then swaps
            // the token for the plant's full address. For example, a label "Site:
            // {chiamata.Impianto.IndirizzoCompleto}" becomes "Site: " followed by
            // IndirizzoCompleto. chiamataDetail.Impianto must be non-null here.
            pageModalBase.subTitlePage = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "SubTitle", "{chiamata.Impianto.IndirizzoCompleto}").Replace("{chiamata.Impianto.IndirizzoCompleto}", chiamataDetail.Impianto.IndirizzoCompleto);

            LoadControlMenu();

            // Fields are appended in a fixed order: description, arrival condition, reason. Any
            // setting other than NO shows the field.
            if (App.BL.ParametriMobile.ChiamataInserimentoDescrizioneApertura != RenbeRex.ZenteniaMobile.Model.EnMobileSetting.NO)
            {
                ContentInput.Children.Add(TxtDescrizione);
            }

            if (App.BL.ParametriMobile.ChiamataInserimentoCondizioneAllArrivo != RenbeRex.ZenteniaMobile.Model.EnMobileSetting.NO)
            {
                ContentInput.Children.Add(ddlCondizioneArrivo);
            }

            if (App.BL.ParametriMobile.ChiamataInserimentoMotivazione != RenbeRex.ZenteniaMobile.Model.EnMobileSetting.NO)
            {
                ContentInput.Children.Add(ddlMotivazione);
            }
        }

        /// <summary>
        /// Shows the chosen item's Text in the box. The save call reads SelectedText, not Text.
        /// </summary>
        private void DdlMotivazione_selectedItem(RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem item, object source)
        {
            ddlMotivazione.Text = item.Text;
        }

        /// <summary>
        /// Ignores the typed text and reloads the full reason list for the call's company on every
        /// call. It maps Code to Value and Descrizione to Text, and returns an empty list when the
        /// service returns none.
        /// </summary>
        private List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem> DdlMotivazione_binding(string text)
        {
            List<RenbeRex.ZenteniaMobile.Model.MotivazioneCondizioneImpianto> list = App.BL.Client.client_Interventi.Get_List_MotivazioneCondizioneImpianto(chiamataDetail.CompanyCode);
            List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem> list1 = new List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem>();
            foreach (var l in list)
            {
                list1.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Value = l.Code, Text = l.Descrizione });
            }
            return list1;
        }

        private void DdlCondizioneArrivo_selectedItem(RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem item, object source)
        {
            ddlCondizioneArrivo.Text = item.Text;
        }

        private List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem> DdlCondizioneArrivo_binding(string text)
        {
            // Same mapping as the reason list. The boolean is true here and false in the closing
            // page's exit-condition lookup.
            List<RenbeRex.ZenteniaMobile.Model.CondizioneImpiantoChiamata> list = App.BL.Client.client_Interventi.Get_List_CondizioneImpianto(chiamataDetail.CompanyCode, true);
            List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem> list1 = new List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem>();
            foreach (var l in list)
            {
                list1.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Value = l.Code, Text = l.Descrizione });
            }
            return list1;
        }

        /// <summary>
        /// Only the item built by GetControlMenuItems can reach this handler. An Operazione value
        /// matching neither case does nothing.
        /// </summary>
        public void LoadControlMenu()
        {
            Chiamata_ControlMenu menu = new Chiamata_ControlMenu(this.GetControlMenuItems());
            menu.Tapped += (sender, e) =>
            {
                // Operazione is stored as a general value, so it is cast back to the opening enum
                // to pick the branch.
                switch ((EnOperazioniDescrizioneApertura)e.Item.Operazione)
                {
                    // Saves, then closes with no result. Listeners are told after the close.
                    case EnOperazioniDescrizioneApertura.SalvaAperturaChiamata:
                        App.BL.Client.client_Interventi.Chiamata_DescrizioneApertura_Salva(chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo,
                            TxtDescrizione.Text, ddlCondizioneArrivo.SelectedText, ddlMotivazione.SelectedText, txtMotivazioneNote.Text);
                        pageModalBase.Close();
                        if (changeData != null)
                        {
                            changeData(true);
                        }
                        break;

                    // Sends the same data as the save branch but closes with the description text
                    // and true, so the caller receives what was typed.
                    case EnOperazioniDescrizioneApertura.IniziaChiamata:
                        App.BL.Client.client_Interventi.Chiamata_DescrizioneApertura_Salva(chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo,
                            TxtDescrizione.Text, ddlCondizioneArrivo.SelectedText, ddlMotivazione.SelectedText, txtMotivazioneNote.Text);
                        pageModalBase.Close(TxtDescrizione.Text, true);
                        if (changeData != null)
                        {
                            changeData(true);
                        }
                        break;
                }
            };

            ControlBar.Children.Add(menu);
        }

        /// <summary>
        /// Returns at most one item. IniziaChiamata gives "Inizia", ApriChiamata gives a save
        /// button, and any other mode gives an empty list with no buttons.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> list = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            if (this.operazioneEsterna == EnOperazioniDescrizioneApertura.IniziaChiamata)
            {
                list.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Xamarin.Forms.Color.Transparent,
                    IconImage = "ico_menu_inizia.png",
                    Operazione = EnOperazioniDescrizioneApertura.IniziaChiamata,
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, EnOperazioniDescrizioneApertura.IniziaChiamata.ToString(), "Inizia"),
                });
            }

            // The button's Operazione is SalvaAperturaChiamata, not ApriChiamata, so it matches
            // the save branch of the tap handler.
            if (this.operazioneEsterna == EnOperazioniDescrizioneApertura.ApriChiamata)
            {
                list.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Xamarin.Forms.Color.Transparent,
                    IconImage = "ico_menu_salva.png",
                    Operazione = EnOperazioniDescrizioneApertura.SalvaAperturaChiamata,
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, EnOperazioniDescrizioneApertura.SalvaAperturaChiamata.ToString(), "Salva"),
                });
            }

            return list;
        }

        /// <summary>
        /// When all three settings are NO the form has nothing to show, so it closes the page
        /// itself, whatever the mode.
        /// </summary>
        public void OnLoad()
        {
            if (RenbeRex.GaltaZa.MasterDetail.App.BL.ParametriMobile.ChiamataInserimentoDescrizioneApertura == RenbeRex.ZenteniaMobile.Model.EnMobileSetting.NO
                && App.BL.ParametriMobile.ChiamataInserimentoCondizioneAllArrivo == RenbeRex.ZenteniaMobile.Model.EnMobileSetting.NO
                && App.BL.ParametriMobile.ChiamataInserimentoMotivazione == RenbeRex.ZenteniaMobile.Model.EnMobileSetting.NO)
            {
                // Nothing is saved. The close arguments match the IniziaChiamata branch, with an
                // empty description.
                pageModalBase.Close("", true);

                if (changeData != null)
                {
                    changeData(true);
                }
            }
        }
    }
}
