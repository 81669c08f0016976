/*
 * Builds and runs the inventory settings screen, where each option is a device parameter stored as
 * a string under the Inventario function. OnInit styles the page and shows a loading placeholder.
 * OnLoad then reads each parameter through client_Users.Get_DeviceParameter, builds the controls
 * from those values and replaces the placeholder. Each switch handler writes its new state
 * straight back with Set_DeviceParameter, so changes are saved immediately and nothing is
 * committed when the page closes. The shared lblRilevazione label shows whether detection is
 * manual or automatic, and Rilevazione refreshes it both at load time and on every change.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using ImageButton = RenbeRex.GaltaZa.BL.Control.ImageButton;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ElevApp.Model;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_Inventario_Impostazioni : ContentPage, IPageModal, IPage
    {
        private bool isNew;
        private TextBoxSearch ddlModalitàInserimento;
        private ImageButton chkNumeroRilevazione;
        private ImageButton chkProponi1QuantitaRilevata;
        private ImageButton chkRicercaDigitazione;
        private Label lblRilevazione;

        public ModalPage pageModalBase { get; set; }

        public Page_Inventario_Impostazioni()
        {
            // Loads the XAML half of the partial class, which declares the scrollContent view that
            // OnInit and OnLoad fill; both methods depend on this having run first.
            InitializeComponent();
        }

        /// <summary>
        /// Only prepares the page shell: it applies the page style and background and puts a
        /// loading indicator in the scroll area until OnLoad swaps in the real controls.
        /// </summary>
        public void OnInit()
        {

            this.Style = RenbeRex.GaltaZa.Control.AppStyle.PageStyle;
            // Every visible text is looked up with this page and a key, and an Italian default
            // text is passed alongside the key.
            this.Title = App.BL.Get_LabelText(this, "Title", "Impostazioni inventario");
            this.Content.BackgroundColor = AppStyle.PageBG_color;
            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;

            scrollContent.Content = new StackLayout()
            {
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    RootPage.InitLoading(),
                }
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
        /// Builds every control from scratch on each call and subscribes fresh handlers, then
        /// replaces the whole scroll content, so calling it again discards the previous controls
        /// together with their subscriptions.
        /// </summary>
        public void OnLoad(bool reload)
        {
            // The dropdown gets its options from ddlModalitàInserimento_binding and reports the
            // user's choice through ddlModalitàInserimento_selectedItem; both handlers are
            // attached immediately after construction.
            ddlModalitàInserimento = new TextBoxSearch(true,
             App.BL.Get_LabelText(this, "ddlModalitàInserimento", "Modalità inserimento codice articolo"),
              "", "SearchPage_ddlModalitàInserimento",
              "Modalità inserimento codice articolo", false);

            ddlModalitàInserimento.binding += ddlModalitàInserimento_binding;
            ddlModalitàInserimento.selectedItem += ddlModalitàInserimento_selectedItem;

            chkNumeroRilevazione = new ImageButton(new ImageButtonItem()
            {
                IconImageOff = "ico_checkbutton_off.png",
                IconImage = "ico_checkbutton_on.png",
                Text = App.BL.Get_LabelText(this, "chkNumeroRilevazione", "N. rilevazione:")
            }, true);
            chkNumeroRilevazione.Checked = Convert.ToDouble(App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.RilevazioniInventario, EnDeviceParameterFuncion.Inventario)) > 0;
            chkNumeroRilevazione.Tapped += ChkNumeroRilevazione_Tapped;

            // The label must exist before Rilevazione is called at load time, because that method
            // writes lblRilevazione.Text; creating it later in this method would cause a
            // NullReferenceException.
            lblRilevazione = new Label();
            lblRilevazione.Style = AppStyle.Label_Detail_Title_Style;

            chkProponi1QuantitaRilevata = new ImageButton(new ImageButtonItem()
            {
                IconImageOff = "ico_checkbutton_off.png",
                IconImage = "ico_checkbutton_on.png",
                Text = App.BL.Get_LabelText(this, "chkProponi1QuantitaRilevata", "Proponi '1' sulla quantità rilevata:")
            }, true);
            chkProponi1QuantitaRilevata.Checked = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.ProponiQuantitaInInventario, EnDeviceParameterFuncion.Inventario) == "1";
            chkProponi1QuantitaRilevata.Tapped += ChkProponi1QuantitaRilevata_Tapped;

            chkRicercaDigitazione = new ImageButton(new ImageButtonItem()
            {
                IconImageOff = "ico_checkbutton_off.png",
                IconImage = "ico_checkbutton_on.png",
                Text = App.BL.Get_LabelText(this, "chkRicercaDigitazione", "Avvia la ricerca articoli durante la digitazione")
            }, true);
            chkRicercaDigitazione.Checked = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.RicercaDigitazioneInventario, EnDeviceParameterFuncion.Inventario) == "1";
            chkRicercaDigitazione.Tapped += ChkRicercaDigitazione_Tapped;

            // Only the exact string "1" counts as enabled. A stored "0", "-1", an empty string or
            // any other text all give false, so the switch starts off.
            bool ResultNRilevazioni = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.RilevazioniInventario, EnDeviceParameterFuncion.Inventario) == "1";
            Switch_Info NRilevazioni = new Switch_Info(this, App.BL.Get_LabelText(this, "NRilevazioni", "N. rilevazione:"),
                               App.BL.Get_LabelText(this, "NRilevazioni_Info", "info"),
                               ResultNRilevazioni);
            // Subscribing after the Switch_Info is built means the handler persists user changes;
            // the value passed in the constructor is not written back at load time.
            NRilevazioni.changedvalue += NRilevazioni_changedvalue;
            // Sets the detection label to match the stored state before the user touches the
            // switch.
            Rilevazione(ResultNRilevazioni);

            bool Resultproponi = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.ProponiQuantitaInInventario, EnDeviceParameterFuncion.Inventario) == "1";
            Switch_Info proponi = new Switch_Info(this, App.BL.Get_LabelText(this, "Proponi1QuantitaRilevata", "Proponi '1' sulla quantità rilevata:"),
                               App.BL.Get_LabelText(this, "Proponi1QuantitaRilevata_Info", "info"),
                               Resultproponi);
            proponi.changedvalue += Proponi1QuantitaRilevata_changedvalue;

            bool ResultRicercaDigitazione = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.RicercaDigitazioneInventario, EnDeviceParameterFuncion.Inventario) == "1";
            Switch_Info RicercaDigitazione = new Switch_Info(this, App.BL.Get_LabelText(this, "RicercaDigitazione", "Avvia la ricerca articoli durante la digitazione"),
                               App.BL.Get_LabelText(this, "RicercaDigitazione_Info", "info"),
                               ResultRicercaDigitazione);
            RicercaDigitazione.changedvalue += RicercaDigitazione_changedvalue;
            // The order of the children fixes the vertical order on screen: insertion mode, the
            // detection switch, the label that describes it, then the two remaining switches.
            StackLayout ContentInput = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                   ddlModalitàInserimento, NRilevazioni  , lblRilevazione , proponi ,RicercaDigitazione
                }
            };

            // Replaces the loading placeholder that OnInit put in the same scroll area.
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    ContentInput
                }
            };
        }

        /// <summary>
        /// Saves true as "1" and false as "0", the same encoding OnLoad compares against, so
        /// reopening the page shows the saved state.
        /// </summary>
        private void RicercaDigitazione_changedvalue(bool ResultSwitch, string IdControl)
        {
            string istr = ResultSwitch ? "1" : "0";
            RenbeRex.GaltaZa.MasterDetail.App.BL.Set_DeviceParameter(EnDeviceParameter.RicercaDigitazioneInventario, istr, EnDeviceParameterFuncion.Inventario);
        }

        private void Proponi1QuantitaRilevata_changedvalue(bool ResultSwitch, string IdControl)
        {
            string istr = ResultSwitch ? "1" : "0";
            RenbeRex.GaltaZa.MasterDetail.App.BL.Set_DeviceParameter(EnDeviceParameter.ProponiQuantitaInInventario, istr, EnDeviceParameterFuncion.Inventario);
        }

        /// <summary>
        /// Besides saving the value, this handler updates lblRilevazione at once, so the label
        /// always follows the switch position.
        /// </summary>
        private void NRilevazioni_changedvalue(bool ResultSwitch, string IdControl)
        {
            string istr = ResultSwitch ? "1" : "0";
            RenbeRex.GaltaZa.MasterDetail.App.BL.Set_DeviceParameter(EnDeviceParameter.RilevazioniInventario, istr, EnDeviceParameterFuncion.Inventario);
            Rilevazione(ResultSwitch);
        }

        /// <summary>
        /// true shows the manual-detection text and false shows the automatic one; for example, a
        /// stored "1" at load gives "RILEVAZIONE "MANUALE"".
        /// </summary>
        private void Rilevazione(bool ResultNRilevazioni)
        {
            if (ResultNRilevazioni)
            {
                lblRilevazione.Text = App.BL.Get_LabelText(this, "RILEVAZIONE_MANUALE", "RILEVAZIONE \"MANUALE\"");
            }
            else
            {
                lblRilevazione.Text = App.BL.Get_LabelText(this, "RILEVAZIONE_AUTOMATICA", "RILEVAZIONE \"AUTOMATICA\"");
            }
        }

        /// <summary>
        /// These tap handlers flip the button's own Checked flag first and then save the new state,
        /// so the value written is always the state after the tap.
        /// </summary>
        private void ChkRicercaDigitazione_Tapped(object sender, ImageButtonEventArgs e)
        {
            chkRicercaDigitazione.Checked = !chkRicercaDigitazione.Checked;
            string istr = chkRicercaDigitazione.Checked ? "1" : "0";
            RenbeRex.GaltaZa.MasterDetail.App.BL.Set_DeviceParameter(EnDeviceParameter.RicercaDigitazioneInventario, istr, EnDeviceParameterFuncion.Inventario);
        }

        private void ChkProponi1QuantitaRilevata_Tapped(object sender, ImageButtonEventArgs e)
        {
            chkProponi1QuantitaRilevata.Checked = !chkProponi1QuantitaRilevata.Checked;
            string istr = chkProponi1QuantitaRilevata.Checked ? "1" : "0";
            RenbeRex.GaltaZa.MasterDetail.App.BL.Set_DeviceParameter(EnDeviceParameter.ProponiQuantitaInInventario, istr, EnDeviceParameterFuncion.Inventario);
        }

        private void ChkNumeroRilevazione_Tapped(object sender, ImageButtonEventArgs e)
        {
            chkNumeroRilevazione.Checked = !chkNumeroRilevazione.Checked;
            string istr = chkNumeroRilevazione.Checked ? "1" : "-1";
            RenbeRex.GaltaZa.MasterDetail.App.BL.Set_DeviceParameter(EnDeviceParameter.RilevazioniInventario, istr, EnDeviceParameterFuncion.Inventario);
            Rilevazione(chkNumeroRilevazione.Checked);
        }

        /// <summary>
        /// Shows the chosen item's Text in the box but stores its Value, which is the string form
        /// of Valore, as the insertion-mode parameter.
        /// </summary>
        private void ddlModalitàInserimento_selectedItem(PageSearch_ListItem item, object source)
        {
            ddlModalitàInserimento.Text = item.Text;
            RenbeRex.GaltaZa.MasterDetail.App.BL.Set_DeviceParameter(EnDeviceParameter.ModalitàInserimCodArticoloInventario, item.Value, EnDeviceParameterFuncion.Inventario);
        }

        /// <summary>
        /// The typed text is not used for filtering: each call returns the full list from
        /// client_Inventory, mapped one to one; for example, an entry with Valore 2 becomes an item
        /// whose Value is "2" and whose Text is its Modalità.
        /// </summary>
        private List<PageSearch_ListItem> ddlModalitàInserimento_binding(string text)
        {
            List<Inventario_ModalitàInserimento> l = App.BL.Client.client_Inventory.Get_ListModalitàInserimento();
            List<PageSearch_ListItem> Result = new List<PageSearch_ListItem>();

            foreach (Inventario_ModalitàInserimento item in l)
            {
                Result.Add(new PageSearch_ListItem()
                {
                    Value = item.Valore.ToString(),
                    Text = item.Modalità
                });
            }

            return Result;
        }
    }
}
