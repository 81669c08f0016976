/*
 * Shows a modal description form for ending a call, with five modes: terminate, end participation,
 * suspend, return, or save termination. The operation passed to the constructor picks the title,
 * the label, which ChiamataDetail field prefills the text, and the single menu button. A
 * searchable exit condition is added unless its ParametriMobile setting is NO or the mode is
 * return. On tap, the description and exit condition go to Chiamata_DescrizioneChiusura_Salva,
 * changeData(true) is raised before the modal closes, and for the four non-save modes an empty
 * description is refused when Flag03 is 1.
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
    public partial class Page_Chiamata_Chiusura : ContentPage, IPageModal
    {
        public RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail chiamataDetail { get; set; }
        /// <summary>
        /// Fixed at construction. It drives OnInit's switch and GetControlMenuItems, and through
        /// the menu item it drives the tap handler's branch.
        /// </summary>
        private RenbeRex.GaltaZa.Model.EnOperazioniDescrizioneChiusura operazioneEsterna;

        private TextBox TxtDescrizione;
        private TextBoxSearch ddlCondizioneUscita;
        private bool isNew;

        public ModalPage pageModalBase { get; set; }

        public event RenbeRex.GaltaZa.Base.ChangeData changeData;

        /// <summary>
        /// Only stores the arguments. The controls are created in OnInit, which needs pageModalBase
        /// already set.
        /// </summary>
        public Page_Chiamata_Chiusura(RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail chiamata, RenbeRex.GaltaZa.Model.EnOperazioniDescrizioneChiusura operazioneEsterna)
        {
            InitializeComponent();

            this.chiamataDetail = chiamata;
            this.operazioneEsterna = operazioneEsterna;
        }

        /// <summary>
        /// TxtDescrizione is assigned only inside the switch, so each mode's case creates it before
        /// it is added to ContentInput.
        /// </summary>
        public void OnInit()
        {
            // Clears the subtitle first, so only the SalvaTerminaChiamata case shows the address.
            pageModalBase.subTitlePage = "";

            // Each case sets a title and a description box with its own label key. The prefill
            // comes from DescrizioneChiusura, except for suspend (NoteSospensione) and return
            // (DataRestituzione_Description).
            switch (this.operazioneEsterna)
            {
                case RenbeRex.GaltaZa.Model.EnOperazioniDescrizioneChiusura.TerminaChiamata:
                    this.Title = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title_TerminaChiamata", "Descrizione chiusura");
                    TxtDescrizione = new TextBox(RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "TerminaChiamata_TxtDescrizione", "Descrizione chiusura"), chiamataDetail.DescrizioneChiusura, "", Xamarin.Forms.Color.Gray);
                    break;

                case RenbeRex.GaltaZa.Model.EnOperazioniDescrizioneChiusura.TerminaPartecipazione:
                    this.Title = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title_TerminaPartecipazione", "Descrizione chiusura");
                    TxtDescrizione = new TextBox(RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "TerminaPartecipazioneChiamata_TxtDescrizione", "Descrizione termina partecipazione"), chiamataDetail.DescrizioneChiusura, "", Xamarin.Forms.Color.Gray);
                    break;

                case RenbeRex.GaltaZa.Model.EnOperazioniDescrizioneChiusura.SospendiChiamata:
                    this.Title = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title_SospendiChiamata", "Descrizione sospensione");
                    TxtDescrizione = new TextBox(RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "SospendiChiamata_TxtDescrizione", "Descrizione sospensione"), chiamataDetail.NoteSospensione, "", Xamarin.Forms.Color.Gray);
                    break;

                case RenbeRex.GaltaZa.Model.EnOperazioniDescrizioneChiusura.RestituisciChiamata:
                    this.Title = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title_RestituisciChiamata", "Motivo restituzione");
                    TxtDescrizione = new TextBox(RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "RestituisciChiamata_TxtDescrizione", "Motivo sospensione"), chiamataDetail.DataRestituzione_Description, "", Xamarin.Forms.Color.Gray);
                    break;

                case RenbeRex.GaltaZa.Model.EnOperazioniDescrizioneChiusura.SalvaTerminaChiamata:
                    this.Title = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title_SalvaTerminaChiamata", "Descrizione chiusura");
                    TxtDescrizione = new TextBox(RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "SalvaTerminaChiamata_TxtDescrizione", "Descrizione chiusura"), chiamataDetail.DescrizioneChiusura, "", Xamarin.Forms.Color.Gray);
                    // The placeholder token is the label fallback, and Replace swaps it for the
                    // plant's full address. chiamataDetail.Impianto must be non-null here.
                    pageModalBase.subTitlePage = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "SubTitle", "{chiamata.Impianto.IndirizzoCompleto}").Replace("{chiamata.Impianto.IndirizzoCompleto}", chiamataDetail.Impianto.IndirizzoCompleto);
                    break;
            }

            // Created in every mode, even when not shown, because every save path reads its
            // SelectedText.
            ddlCondizioneUscita = new TextBoxSearch(true, RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "ddlCondizioneUscita", "Condizione impianto all’uscita"), chiamataDetail.CondizioneImpianto_Uscita, "SearchPage_CondizioneUscita", "Condizione all'uscita", false);
            ddlCondizioneUscita.binding += ddlCondizioneUscita_binding;
            ddlCondizioneUscita.selectedItem += ddlCondizioneUscita_selectedItem;

            LoadControlMenu();

            ContentInput.Children.Add(TxtDescrizione);

            // Hidden when the setting is NO or the call is being returned. The description box is
            // always shown.
            if (App.BL.ParametriMobile.ChiamataInserimentoCondizioneAllUscita != RenbeRex.ZenteniaMobile.Model.EnMobileSetting.NO
                && operazioneEsterna != EnOperazioniDescrizioneChiusura.RestituisciChiamata)
            {
                ContentInput.Children.Add(ddlCondizioneUscita);
            }
        }

        /// <summary>
        /// Copies the picked item's label into the box. The value sent on save is SelectedText.
        /// </summary>
        private void ddlCondizioneUscita_selectedItem(RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem item, object source)
        {
            ddlCondizioneUscita.Text = item.Text;
        }

        /// <summary>
        /// Ignores the typed text and reloads the full condition list for the company each time.
        /// The false flag separates this exit list from the arrival list, which uses true.
        /// </summary>
        private List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem> ddlCondizioneUscita_binding(string text)
        {
            List<RenbeRex.ZenteniaMobile.Model.CondizioneImpiantoChiamata> list = App.BL.Client.client_Interventi.Get_List_CondizioneImpianto(chiamataDetail.CompanyCode, false);
            List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem> list1 = new List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem>();
            foreach (var l in list)
            {
                list1.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Value = l.Code, Text = l.Descrizione });
            }
            return list1;
        }

        /// <summary>
        /// The tap handler builds its save arguments from the controls at tap time, so they hold
        /// whatever the user typed or picked.
        /// </summary>
        public void LoadControlMenu()
        {
            Chiamata_ControlMenu menu = new Chiamata_ControlMenu(this.GetControlMenuItems());
            menu.Tapped += (sender, e) =>
            {
                switch ((EnOperazioniDescrizioneChiusura)e.Item.Operazione)
                {
                    // Saves without checking Flag03, so an empty description is accepted in this
                    // mode.
                    case EnOperazioniDescrizioneChiusura.SalvaTerminaChiamata:

                        App.BL.Client.client_Interventi.Chiamata_DescrizioneChiusura_Salva(chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo,
                            TxtDescrizione.Text, ddlCondizioneUscita.SelectedText, "");

                        if (changeData != null)
                        {
                            changeData(true);
                        }

                        // Closes with no result, unlike the other modes, which return the
                        // description text.
                        pageModalBase.Close();
                        break;

                    // These four modes share one path and differ only in what their button is
                    // labelled.
                    case EnOperazioniDescrizioneChiusura.TerminaChiamata:
                    case EnOperazioniDescrizioneChiusura.TerminaPartecipazione:
                    case EnOperazioniDescrizioneChiusura.SospendiChiamata:
                    case EnOperazioniDescrizioneChiusura.RestituisciChiamata:

                        // Null and "" both count as empty. Whitespace such as " " is not empty and
                        // passes.
                        bool isDescrizioneChiusuraEmpty = (string.IsNullOrEmpty(TxtDescrizione.Text));

                        // When Flag03 is 1, an empty description shows an alert instead of saving.
                        // The modal stays open and changeData is not raised, so the user can type
                        // and tap again. When Flag03 is any other value, an empty description is
                        // saved.
                        if (App.BL.ParametriMobile.Flag03 == 1 && isDescrizioneChiusuraEmpty)
                        {
                            App.displayAlert(App.BL.Get_LabelText(this, "ChiusuraChiamata_Title", "Immessi dati non validi"),
                                            App.BL.Get_LabelText(this, "ChiusuraChiamata_Message", "Inserire la motivazione della chiusura della chiamata"),
                                            App.BL.Get_LabelText(this, "ChiusuraChiamata_Cancel", "Cancel"));
                        }
                        else
                        {
                            // The last argument is always "" from this page.
                            App.BL.Client.client_Interventi.Chiamata_DescrizioneChiusura_Salva(chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo,
                                TxtDescrizione.Text, ddlCondizioneUscita.SelectedText, "");

                            if (changeData != null)
                            {
                                changeData(true);
                            }

                            // Passes the description and true to the modal host after listeners
                            // have been notified.
                            pageModalBase.Close(TxtDescrizione.Text, true);
                        }

                        break;
                }
            };

            // Listeners are notified from the tapped handler, only after a save.
            ControlBar.Children.Add(menu);
        }

        /// <summary>
        /// Returns one item for each of the five modes, whose Operazione equals the mode itself,
        /// and an empty list for any other value. Labels are looked up by the enum name, with the
        /// Italian text as fallback.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> list = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            // Only this mode uses the save icon. It reaches the save branch that skips the Flag03
            // check.
            if (this.operazioneEsterna == EnOperazioniDescrizioneChiusura.SalvaTerminaChiamata)
            {
                list.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Xamarin.Forms.Color.Transparent,
                    IconImage = "ico_menu_salva.png",
                    Operazione = EnOperazioniDescrizioneChiusura.SalvaTerminaChiamata,
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, EnOperazioniDescrizioneChiusura.SalvaTerminaChiamata.ToString(), "Salva"),
                });
            }

            if (this.operazioneEsterna == EnOperazioniDescrizioneChiusura.TerminaChiamata)
            {
                list.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Xamarin.Forms.Color.Transparent,
                    IconImage = "ico_menu_termina.png",
                    Operazione = EnOperazioniDescrizioneChiusura.TerminaChiamata,
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, EnOperazioniDescrizioneChiusura.TerminaChiamata.ToString(), "Termina Chiamata"),
                });
            }

            if (this.operazioneEsterna == EnOperazioniDescrizioneChiusura.TerminaPartecipazione)
            {
                list.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Xamarin.Forms.Color.Transparent,
                    IconImage = "ico_menu_termina_partecipazione.png",
                    Operazione = EnOperazioniDescrizioneChiusura.TerminaPartecipazione,
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, EnOperazioniDescrizioneChiusura.TerminaPartecipazione.ToString(), "Termina partecipazione"),
                });
            }

            if (this.operazioneEsterna == EnOperazioniDescrizioneChiusura.RestituisciChiamata)
            {
                list.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Xamarin.Forms.Color.Transparent,
                    IconImage = "ico_menu_restituisci.png",
                    Operazione = EnOperazioniDescrizioneChiusura.RestituisciChiamata,
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, EnOperazioniDescrizioneChiusura.RestituisciChiamata.ToString(), "Restituisci Chiamata"),
                });
            }

            if (this.operazioneEsterna == EnOperazioniDescrizioneChiusura.SospendiChiamata)
            {
                list.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Xamarin.Forms.Color.Transparent,
                    IconImage = "ico_menu_sospendi.png",
                    Operazione = EnOperazioniDescrizioneChiusura.SospendiChiamata,
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, EnOperazioniDescrizioneChiusura.SospendiChiamata.ToString(), "Sospendi Chiamata"),
                });
            }

            return list;
        }

        /// <summary>
        /// Nothing runs on load. Unlike the opening page, this page never closes itself, because
        /// the description box is always shown.
        /// </summary>
        public void OnLoad()
        {
        }
    }
}
