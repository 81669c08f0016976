/*
 * Lets the user change the outcome of one inspection visit from a modal page. OnLoad turns the
 * visit's current outcome into a label used as the search box's starting text. The search list
 * offers three fixed outcomes, each with the enum's integer as text for its value. Salva needs a
 * selection and a yes answer to a confirmation. It then sends the outcome as a byte and closes the
 * page.
 */
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
	public partial class Page_VisitaIspettiva_Esito:  Xamarin.Forms.ContentPage, IPageModal, IPage
    {
        private TextBoxSearch TxtEsito;
        /// <summary>
        /// Assigned by the modal container. OnInit and Salva dereference it, so it must be set
        /// before OnInit.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        private VisitaIspettivaDetail VisitaIspettiva { get; set; }


        public Page_VisitaIspettiva_Esito (VisitaIspettivaDetail visita_ispettiva)
        {
            InitializeComponent ();
            VisitaIspettiva = visita_ispettiva;
        }

        public void OnInit()
        {
            if (VisitaIspettiva != null)
            {
                this.pageModalBase.subTitlePage = VisitaIspettiva.Impianto.IndirizzoCompleto;
                Title = App.BL.Get_LabelText(this, "Title", "Cambio esito");
            }
            LoadControlMenu();

            this.pageModalBase.OnClose += PageModalBase_OnClose;
        }

        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {

        }

        public void LoadControlMenu()
        {
            var menu = new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu(GetControlMenuItems());
            menu.Tapped += (object sender, RenbeRex.GaltaZa.Control.Chiamata_ControlMenuEventArgs e) =>
            {
                var operazione = (EnOperazioneCambioEsito)e.Item.Operazione;

                // Only the save operation is handled, and any other menu value is ignored.
                if (operazione == EnOperazioneCambioEsito.salva)
                {
                    Salva();
                }
            };

            ControlBar.Children.Add(menu);
        }

        private async void Salva()
        {
            // Returns without any message, so the page simply stays open.
            if (TxtEsito.SelectedValue == null)
            {
                return;
            }
			// The user must answer yes to the confirmation. A no answer returns and the page stays
			// open with the selection unchanged.
			if (!await App.displayConfirm(App.BL.Get_LabelText(this, "CambioEsito_TitleConferma", "Conferma"),App.BL.Get_LabelText(this, "CambioEsito_TxtConferma", "Sei sicuro di voler cambiare l'esito?"),App.BL.Get_LabelText(this, "CambioEsito_SiConferma", "SI"), App.BL.Get_LabelText(this, "CambioEsito_NoConferma", "NO")))
            {
                return;
            }
            // The selected value is the enum's integer as text, for example "0" -> 0, sent as a
            // byte. Nothing is sent if no outcome is selected; this fails if the value is not 0–255.
            App.BL.Client.client_Interventi.Set_Cambio_Esito(VisitaIspettiva.CompanyCode, VisitaIspettiva.Impianto.Codice,VisitaIspettiva.DataVisita, VisitaIspettiva.TipoVisita, Convert.ToByte(TxtEsito.SelectedValue.Value));
            this.pageModalBase.Close();
        }

        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>() {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem(){
                BackgroundColor = Xamarin.Forms.Color.Transparent,
                IconImage = "ico_menu_salva.png",
                Operazione= EnOperazioneCambioEsito.salva,
                Text =App.BL.Get_LabelText(this, EnCambioImpianto.Salva.ToString(), "Salva"),
                }
            };
        }

        public void OnLoad()
        {
            string esitoDefault = "";

            // Only these four outcomes get a label. Any other value leaves the starting text
            // empty.
            switch (VisitaIspettiva.EsitoVisitaIspettiva)
            {
                case EnEsitoVisitaIspettiva.Positivo:
                    esitoDefault = App.BL.GetLabelText(this.ToString(), "VisitaIspettiva_esitoPositivo", "Positivo");
                    break;

                case EnEsitoVisitaIspettiva.Negativo:
                    esitoDefault = App.BL.GetLabelText(this.ToString(), "VisitaIspettiva_esitoNegativo", "Negativo");
                    break;

                case EnEsitoVisitaIspettiva.PositivoConRiserva:
                    esitoDefault = App.BL.GetLabelText(this.ToString(), "VisitaIspettiva_esitoPositivoConRiserva", "Positivo con riserva");
                    break;

                case EnEsitoVisitaIspettiva.NessunEsito:
                    esitoDefault = App.BL.GetLabelText(this.ToString(), "VisitaIspettiva_esitoNonIndicato", "Non Indicato");
                    break;
            }

			// Only the label text is passed as the starting value, with no outcome code argument,
			// unlike the body box on the companion body/engineer page.
			TxtEsito = new TextBoxSearch(true, App.BL.Get_LabelText(this, "TxtEsito", "Esito"), esitoDefault, "SearchPage_CambioEsito", "Ricerca", true);
            TxtEsito.binding += TxtEsito_binding;
            TxtEsito.selectedItem += TxtEsito_selectedItem;
            // When the control has a starting selection, its text replaces the label in the box.
            if (TxtEsito.SelectedValue != null) { TxtEsito.Text = TxtEsito.SelectedValue.Text; }

            ContentInput.Children.Add(TxtEsito);
        }

        private void TxtEsito_selectedItem(PageSearch_ListItem item, object source)
        {
            TxtEsito.Text = item.Text;
        }

        /// <summary>
        /// The typed text is ignored and a new fixed list is built on each call. NessunEsito can
        /// appear as the starting text but is not offered, so it cannot be picked again once
        /// changed.
        /// </summary>
        List<PageSearch_ListItem> TxtEsito_binding(string text)
        {
			return new List<PageSearch_ListItem>() {
                new PageSearch_ListItem(){
                    Text = App.BL.GetLabelText(this.ToString(), "CambioEsito_Positivo", "Positivo"),
                    Value = ((int)EnEsitoVisitaIspettiva.Positivo).ToString(),
                },
				new PageSearch_ListItem(){
                    Text = App.BL.GetLabelText(this.ToString(), "CambioEsito_Negativo", "Negativo"),
                     Value = ((int)EnEsitoVisitaIspettiva.Negativo).ToString(),
                },
                new PageSearch_ListItem(){
                    Text = App.BL.GetLabelText(this.ToString(), "CambioEsito_PositivoConRiserva", "Positivo con riserva"),
                    Value = ((int)EnEsitoVisitaIspettiva.PositivoConRiserva).ToString(),
                },
			};
    }
	}
}
