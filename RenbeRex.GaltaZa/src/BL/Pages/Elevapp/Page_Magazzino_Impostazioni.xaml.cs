/*
 * Shows and edits per-device warehouse settings: how article codes are entered, which article
 * search mode is used, whether the detected quantity is prefilled with 1, whether search starts
 * while typing, and which article statuses are displayed. OnInit styles the page and puts a
 * loading placeholder into scrollContent, and OnLoad then reads each setting with
 * client_Users.Get_DeviceParameter, builds the controls from those values and replaces the
 * placeholder. Every handler writes its new value at once through App.BL.Set_DeviceParameter,
 * storing booleans as the strings "1" and "0", so the page has no save step. The Stato Articoli
 * switch shows or hides the frame with the four status switches, and switching it off also writes
 * "0" to all four status parameters.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using ImageButton = RenbeRex.GaltaZa.BL.Control.ImageButton;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.ElevApp.Model;
using RenbeRex.GaltaZa.BL.Model;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_Magazzino_Impostazioni : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// Modal host of this page; PageModalBase_OnClose closes it.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        private bool isNew = false;

        #region Control
        /// <summary>
        /// All of these are created in OnLoad rather than in XAML. Where an ImageButton and a
        /// Switch_Info cover the same setting, both write the same device parameter, so the stored
        /// value follows whichever one was changed last.
        /// </summary>
        TextBoxSearch ddlModalitàInserimento;
        Switch_Info StatoAttivo;
        Switch_Info StatoArticoli;
        Switch_Info StatoEliminabile;
        Switch_Info StatoFuoriListino;
        ImageButton chkStatoAttivo;
        ImageButton chkStatoEliminabile;
        ImageButton ChkStatoFuoriListino;
        ImageButton chkProponi1QuantitaRilevata;
        ImageButton chkRicercaDigitazione;
        TextBoxSearch TxtSRicercaper;
        Frame FrmStatoArticoli;
        ImageButton ChkStatoNonUtilizzabile;
        Switch_Info StatoNonUtilizzabile;
        #endregion

        /// <summary>
        /// Only loads the XAML. scrollContent exists from here on, but it gets no content until
        /// OnInit and OnLoad run.
        /// </summary>
        public Page_Magazzino_Impostazioni()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ignores param, saved and callback and only closes the modal host. No value is saved
        /// here, because the handlers below have already stored each change.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            pageModalBase.Close();
        }

        /// <summary>
        /// Must run before OnLoad. It fills scrollContent with a loading placeholder that OnLoad
        /// later replaces with the real controls.
        /// </summary>
        public void OnInit()
        {
            //CentralContent è definito nella pagina XAML corrente
            this.Style = AppStyle.PageStyle;
            // The third argument is the default label text, used when no localized label exists
            // for the "Title" key.
            this.Title = App.BL.Get_LabelText(this, "Title", "Impostazioni magazzino");
            this.Content.BackgroundColor = AppStyle.PageBG_color;
            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;

            //Questo oggetto verra' aggiornato successivamente, nell'onload della pagina
            scrollContent.Content = new StackLayout()
            {
                Children = 
                {
                    RootPage.InitLoading()
                },
                Padding = new Thickness(5, 0, 5, 0)
            };
        }

        /// <summary>
        /// Delegates to the overload with reload set to true.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }

        /// <summary>
        /// Each call creates new controls and handlers from the current stored parameters and
        /// replaces scrollContent.Content, so a second call rebuilds the whole form instead of
        /// updating the existing controls.
        /// </summary>
        public void OnLoad(bool reload)
        {

            #region Creazione Controlli

            // Modalità inserimento codice articolo
            ddlModalitàInserimento = new TextBoxSearch(true, App.BL.Get_LabelText(this, "ddlModalitàInserimento", "Modalità inserimento codice articolo"), "", "SearchPage_ddlModalitàInserimento", "Modalità inserimento codice articolo", false);
            // binding supplies the list the search control offers, and selectedItem saves the
            // user's choice.
            ddlModalitàInserimento.binding += ddlModalitàInserimento_binding;
            ddlModalitàInserimento.selectedItem += ddlModalitàInserimento_selectedItem;

            // Campo di ricerca articoli
            TxtSRicercaper = new TextBoxSearch(true, App.BL.GetLabelText(this.ToString(), "TxtSRicercaper", " Ricerca per: "), "", "SearchPage_TxtSRicercaper", App.BL.GetLabelText(this.ToString(), "TxtSRicercaper", " Ricerca per: "), false);
            // Labels here are read with GetLabelText on this.ToString(), not with
            // Get_LabelText(this, ...) as on the other controls.
            TxtSRicercaper.binding += TxtSRicercaper_binding;
            TxtSRicercaper.selectedItem += TxtSRicercaper_selectedItem;


            #region Imposta selezione della modalità di ricerca articoli
            // Restores the saved search mode by matching the stored string against each Valore
            // converted to a string. For example, a stored "2" selects the item whose Valore is 2.
            // If nothing matches, the control stays empty, and if several items match, the last
            // one wins.
            var tipoRicercaArticolo = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.ModalitaDiRicerca);
            foreach (var item in App.BL.Client.client_Inventory.Get_ListModalitàRicerca())
            {
                // A null or missing parameter never equals a Valore string, so no item is
                // preselected.
                if (item.Valore.ToString() == tipoRicercaArticolo)
                {
                    var pl = new PageSearch_ListItem() { Value = item.Valore.ToString(), Text = item.Modalità };
                    TxtSRicercaper.SelectedValue = pl;
                    TxtSRicercaper.Text = pl.Text;
                }

            }
            #endregion
            #region Imposta selezione della modalità di inserimento dei codici articoli
            // The same matching as for the search mode, against the list of code entry modes and
            // the ModalitaInserimento parameter.
            List<Inventario_ModalitàInserimento> mi = App.BL.Client.client_Inventory.Get_ListModalitàInserimento();
            var modalitaInserimentoCodArticolo = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.ModalitaInserimento);
            foreach (var item in mi)
            {
                if (item.Valore.ToString() == modalitaInserimentoCodArticolo)
                {
                    var pl = new PageSearch_ListItem() { Value = item.Valore.ToString(), Text = item.Modalità };
                    ddlModalitàInserimento.SelectedValue = pl;
                    ddlModalitàInserimento.Text = pl.Text;
                }
            }
            #endregion

            chkProponi1QuantitaRilevata = new ImageButton(new ImageButtonItem() { IconImageOff = "ico_checkbutton_off.png", IconImage = "ico_checkbutton_on.png", Text = App.BL.Get_LabelText(this, "chkProponi1QuantitaRilevata", "Proponi '1' sulla quantità rilevata:") }, true);
            // A setting counts as on only when the stored string is exactly "1". Any other value,
            // including null or empty, shows as unchecked.
            chkProponi1QuantitaRilevata.Checked = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.ProponiUno) == "1";
            chkProponi1QuantitaRilevata.Tapped += ChkProponi1QuantitaRilevata_Tapped;







            chkRicercaDigitazione = new ImageButton(new ImageButtonItem() { IconImageOff = "ico_checkbutton_off.png", IconImage = "ico_checkbutton_on.png", Text = App.BL.Get_LabelText(this, "chkRicercaDigitazione", "Avvia la ricerca articoli durante la digitazione") }, true);
            chkRicercaDigitazione.Checked = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.RicercaInDigitazione) == "1";
            chkRicercaDigitazione.Tapped += ChkRicercaDigitazione_Tapped;


            chkStatoAttivo = new ImageButton(new ImageButtonItem() { IconImageOff = "ico_checkbutton_off.png", IconImage = "ico_checkbutton_on.png", Text = App.BL.Get_LabelText(this, "chkStatoAttivo", "Attivo") }, true);
            chkStatoAttivo.Checked = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraAttivo) == "1";
            chkStatoAttivo.Tapped += ChkStatoAttivo_Tapped; ;

            chkStatoEliminabile = new ImageButton(new ImageButtonItem() { IconImageOff = "ico_checkbutton_off.png", IconImage = "ico_checkbutton_on.png", Text = App.BL.Get_LabelText(this, "chkStatoEliminabile", "Eliminabile") }, true);
            chkStatoEliminabile.Checked = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraEliminabile) == "1"; ;
            chkStatoEliminabile.Tapped += ChkStatoEliminabile_Tapped; ;

            ChkStatoFuoriListino = new ImageButton(new ImageButtonItem() { IconImageOff = "ico_checkbutton_off.png", IconImage = "ico_checkbutton_on.png", Text = App.BL.Get_LabelText(this, "ChkStatoFuoriListino", "Fuori listino") }, true);
            ChkStatoFuoriListino.Checked = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraFuoriListino) == "1"; ;
            ChkStatoFuoriListino.Tapped += ChkStatoFuoriListino_Tapped;

            ChkStatoNonUtilizzabile = new ImageButton(new ImageButtonItem() { IconImageOff = "ico_checkbutton_off.png", IconImage = "ico_checkbutton_on.png", Text = App.BL.Get_LabelText(this, "chkStatoAttivo", "Attivo") }, true);
            ChkStatoNonUtilizzabile.Checked = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraŃonUtilizzabile) == "1";
            ChkStatoNonUtilizzabile.Tapped += ChkStatoNonUtilizzabile_Tapped;

            // Frame that groups the four status switches. Its visibility follows the Stato
            // Articoli switch, both here at load and later in StatoArticoli_changedvalue.
            this.FrmStatoArticoli = new Frame()
            {
                HasShadow = true,
                OutlineColor = Color.Gray,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            #region stato articoli
            // MostraStatusArticolo sets both the master switch's initial state and whether the
            // status frame starts visible.
            var showstatus = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraStatusArticolo) == "1";
            this.FrmStatoArticoli.IsVisible = showstatus;
            StatoArticoli = new Switch_Info(this, "Stato Articoli", App.BL.Get_LabelText(this, "Switch_StatoArticoli_info", ""), showstatus);
            StatoArticoli.changedvalue += StatoArticoli_changedvalue;
            // Each status switch starts from its own stored parameter, whatever the state of the
            // master switch.
            var statoAttivo = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraAttivo) == "1";
            StatoAttivo = new Switch_Info(this, App.BL.Get_LabelText(this, "Switch_StatoAttivo", "Visualizza articoli con stato attivo:"), App.BL.Get_LabelText(this, "Switch_StatoAttivo_Info", ""), statoAttivo);
            StatoAttivo.changedvalue += StatoAttivo_changedvalue;
            var statoEliminabile = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraEliminabile) == "1";
            StatoEliminabile = new Switch_Info(this, App.BL.Get_LabelText(this, "Switch_StatoEliminabile", "Visualizza articoli con stato eliminabile:"), App.BL.Get_LabelText(this, "Switch_StatoEliminabile_Info", ""), statoEliminabile);
            StatoEliminabile.changedvalue += StatoEliminabile_changedvalue;
            var statoFuoriListino = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraFuoriListino) == "1";
            StatoFuoriListino = new Switch_Info(this, App.BL.Get_LabelText(this, "Switch_StatoFuoriListino", "Visualizza articoli con stato fuori listino:"), App.BL.Get_LabelText(this, "Switch_StatoFuoriListino_Info", ""), statoFuoriListino);
            StatoFuoriListino.changedvalue += StatoFuoriListino_changedvalue;
            var statoNonUtilizzabile = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraŃonUtilizzabile) == "1";
            StatoNonUtilizzabile = new Switch_Info(this, App.BL.Get_LabelText(this, "Switch_StatoNonUtilizzabile", "Visualizza articoli con stato non utilizzabili:"), App.BL.Get_LabelText(this, "Switch_StatoNonUtilizzabile_Info", ""), statoNonUtilizzabile);
            StatoNonUtilizzabile.changedvalue += StatoNonUtilizzabile_changedvalue;
            var ricercaDigitazione = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.RicercaInDigitazione) == "1";
            var proporrecantità = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.ProponiUno) == "1";
            // These two switches are local variables, not fields. Their handlers only write
            // parameters, so nothing else on the page needs to reach them.
            var proponi1quantitarilevata = new Switch_Info(this, App.BL.Get_LabelText(this, "Switch_Proponi1quantitarilevata", "Proponi 1 sulla quantità rilevata:"), App.BL.Get_LabelText(this, "Switch_Proponi1quantitarilevata_info", ""), proporrecantità);
            proponi1quantitarilevata.changedvalue += Proponi1quantitarilevata_changedvalue;
            var ricercaInDigitazione = new Switch_Info(this, App.BL.Get_LabelText(this, "Switch_RicercaDigitazione", "Ricerca digitazione:"), App.BL.Get_LabelText(this, "Switch_RicercaDigitazione_Info", ""), ricercaDigitazione);
            ricercaInDigitazione.changedvalue += RicercaDigitazione_changedvalue;
            #endregion

            // The four status switches sit inside the frame, so hiding FrmStatoArticoli hides all
            // of them together.
            this.FrmStatoArticoli.Content = new StackLayout()
            {
                Children =  {
                    StatoAttivo,
                    StatoEliminabile,
                    StatoFuoriListino,
                    StatoNonUtilizzabile
                },
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Padding = new Thickness(2, 2, 2, 2)
            };


            //Imposta il contenuto della pagina XAML
            var centralContent = new StackLayout()
            {
                Children = 
                {
                    ddlModalitàInserimento,
                    TxtSRicercaper,
                    proponi1quantitarilevata,
                    ricercaInDigitazione,
                    StatoArticoli,
                    FrmStatoArticoli
                }
                ,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            #endregion

            // An exception thrown while assigning the content is caught and discarded, and OnLoad
            // returns normally.
            try
            {
                scrollContent.Content = centralContent;
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Stores the non-usable status flag as "1" or "0". When it is turned on while the master
        /// switch is on, it sets IsToggled to true again.
        /// </summary>
        private void StatoNonUtilizzabile_changedvalue(bool ResultSwitch, string ControlID)
        {
            var val = ResultSwitch ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.MostraŃonUtilizzabile, val);
            if (ResultSwitch && this.StatoArticoli.IsToggled)
            {
                StatoNonUtilizzabile.IsToggled = true;
            }
        }

        /// <summary>
        /// Flips the checkbox first and then stores its new state, so a tap on an unchecked box
        /// writes "1".
        /// </summary>
        private void ChkStatoNonUtilizzabile_Tapped(object sender, ImageButtonEventArgs e)
        {
            ChkStatoNonUtilizzabile.Checked = !ChkStatoNonUtilizzabile.Checked;
            var val = ChkStatoNonUtilizzabile.Checked ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.MostraŃonUtilizzabile, val);
        }

        /// <summary>
        /// Shows the chosen text and stores item.Value, the Valore string from
        /// TxtSRicercaper_binding, as the search mode.
        /// </summary>
        private void TxtSRicercaper_selectedItem(PageSearch_ListItem item, object source)
        {
            TxtSRicercaper.Text = item.Text;
            App.BL.Set_DeviceParameter(EnDeviceParameter.ModalitaDiRicerca, item.Value);
        }

        /// <summary>
        /// Master switch for the status filters. Its own value is always stored, and then the
        /// dependent frame and parameters are updated.
        /// </summary>
        private void StatoArticoli_changedvalue(bool ResultSwitch, string IdControl)
        {
            var val = ResultSwitch ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.MostraStatusArticolo, val);

            // On enable, each child switch is reloaded from its stored parameter, so it shows the
            // value saved last.
            if (ResultSwitch)
            {
                this.FrmStatoArticoli.IsVisible = true;
                StatoAttivo.IsToggled = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraAttivo) == "1";
                StatoEliminabile.IsToggled = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraEliminabile) == "1";
                StatoFuoriListino.IsToggled = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraFuoriListino) == "1";
                StatoNonUtilizzabile.IsToggled = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraŃonUtilizzabile) == "1";

            }
            else
            {
                // Hiding the frame is not enough on its own: the four status parameters are also
                // set to "0". For example, if Attivo was on and the master is switched off and
                // then on, Attivo is read back as "0" and shows off.
                this.FrmStatoArticoli.IsVisible = false;
                App.BL.Set_DeviceParameter(EnDeviceParameter.MostraAttivo, "0");
                App.BL.Set_DeviceParameter(EnDeviceParameter.MostraEliminabile, "0");
                App.BL.Set_DeviceParameter(EnDeviceParameter.MostraFuoriListino, "0");
                App.BL.Set_DeviceParameter(EnDeviceParameter.MostraŃonUtilizzabile, "0");
            }
        }

        /// <summary>
        /// Stores the search-while-typing flag. The ChkRicercaDigitazione_Tapped handler writes the
        /// same parameter.
        /// </summary>
        private void RicercaDigitazione_changedvalue(bool ResultSwitch, string IdControl)
        {
            var val = ResultSwitch ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.RicercaInDigitazione, val);
        }

        /// <summary>
        /// Stores whether quantity 1 is proposed, as "1" or "0", in the same ProponiUno parameter
        /// used by the checkbox handler.
        /// </summary>
        private void Proponi1quantitarilevata_changedvalue(bool ResultSwitch, string IdControl)
        {
            var val = ResultSwitch ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.ProponiUno, val);
        }

        /// <summary>
        /// Same pattern as the other status switches: the value is stored first, then the switch is
        /// set on again when both it and the master are on.
        /// </summary>
        private void StatoFuoriListino_changedvalue(bool ResultSwitch, string IdControl)
        {
            var val = ResultSwitch ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.MostraFuoriListino, val);
            if (ResultSwitch && this.StatoArticoli.IsToggled)
            {
                StatoFuoriListino.IsToggled = true;
            }
        }

        /// <summary>
        /// Stores the deletable status flag, then sets the switch on again when both it and the
        /// master switch are on.
        /// </summary>
        private void StatoEliminabile_changedvalue(bool ResultSwitch, string IdControl)
        {
            var val = ResultSwitch ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.MostraEliminabile, val);
            if (ResultSwitch && this.StatoArticoli.IsToggled)
            {
                StatoEliminabile.IsToggled = true;
            }
        }

        /// <summary>
        /// Stores the active status flag. It writes the same MostraAttivo parameter that
        /// StatoArticoli_changedvalue resets to "0".
        /// </summary>
        private void StatoAttivo_changedvalue(bool ResultSwitch, string IdControl)
        {
            var val = ResultSwitch ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.MostraAttivo, val);
            if (ResultSwitch && this.StatoArticoli.IsToggled)
            {
                StatoAttivo.IsToggled = true;
            }
        }

        /// <summary>
        /// Toggles Checked first and then derives the stored value from the new state.
        /// </summary>
        private void ChkStatoFuoriListino_Tapped(object sender, ImageButtonEventArgs e)
        {
            ChkStatoFuoriListino.Checked = !ChkStatoFuoriListino.Checked;
            var val = ChkStatoFuoriListino.Checked ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.MostraFuoriListino, val);
        }

        /// <summary>
        /// Same flip-then-store order for the deletable status parameter.
        /// </summary>
        private void ChkStatoEliminabile_Tapped(object sender, ImageButtonEventArgs e)
        {
            chkStatoEliminabile.Checked = !chkStatoEliminabile.Checked;
            var val = chkStatoEliminabile.Checked ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.MostraEliminabile, val);
        }

        /// <summary>
        /// Same flip-then-store order for the active status parameter.
        /// </summary>
        private void ChkStatoAttivo_Tapped(object sender, ImageButtonEventArgs e)
        {
            chkStatoAttivo.Checked = !chkStatoAttivo.Checked;
            var val = chkStatoAttivo.Checked ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.MostraAttivo, val);
        }

        /// <summary>
        /// Same flip-then-store order for the search-while-typing parameter.
        /// </summary>
        private void ChkRicercaDigitazione_Tapped(object sender, ImageButtonEventArgs e)
        {
            chkRicercaDigitazione.Checked = !chkRicercaDigitazione.Checked;
            var val = chkRicercaDigitazione.Checked ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.RicercaInDigitazione, val);
        }

        /// <summary>
        /// Same flip-then-store order for the ProponiUno parameter.
        /// </summary>
        private void ChkProponi1QuantitaRilevata_Tapped(object sender, ImageButtonEventArgs e)
        {
            chkProponi1QuantitaRilevata.Checked = !chkProponi1QuantitaRilevata.Checked;
            var val = chkProponi1QuantitaRilevata.Checked ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.ProponiUno, val);
        }

        /// <summary>
        /// Shows the chosen text and stores item.Value as the code entry mode. OnLoad matches this
        /// same string when it restores the selection.
        /// </summary>
        private void ddlModalitàInserimento_selectedItem(PageSearch_ListItem item, object source)
        {
            ddlModalitàInserimento.Text = item.Text;
            App.BL.Set_DeviceParameter(EnDeviceParameter.ModalitaInserimento, item.Value);
        }

        /// <summary>
        /// Ignores the typed text and returns the full list of search modes on every call. Valore
        /// becomes the string Value and Modalità becomes the displayed Text.
        /// </summary>
        private List<PageSearch_ListItem> TxtSRicercaper_binding(string text)
        {
            // The same source as in OnLoad, so the Value strings here match those that the
            // preselection compares against.
            var res = App.BL.Client.client_Inventory.Get_ListModalitàRicerca();
            var list = new List<PageSearch_ListItem>();

            foreach (var item in res)
            {
                list.Add(new PageSearch_ListItem()
                {
                    Value = item.Valore.ToString(),
                    Text = item.Modalità
                });
            }

            return list;
        }

        /// <summary>
        /// Ignores the typed text and returns every code entry mode, mapped the same way as the
        /// search mode list.
        /// </summary>
        private List<PageSearch_ListItem> ddlModalitàInserimento_binding(string text)
        {
            var res = App.BL.Client.client_Inventory.Get_ListModalitàInserimento();
            var list = new List<PageSearch_ListItem>();

            foreach (var item in res)
            {
                list.Add(new PageSearch_ListItem()
                {
                    Value = item.Valore.ToString(),
                    Text = item.Modalità
                });
            }

            return list;
        }
    }
}
