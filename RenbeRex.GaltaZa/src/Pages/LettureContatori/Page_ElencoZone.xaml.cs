/*
 * Shows the list of reading zones as a searchable, pull-to-refresh list view with an action bar
 * underneath, all built in code rather than XAML. The constructor only builds the controls; OnLoad
 * fills the list and the bar, and every list operation then casts ItemsSource back to
 * List<LettureIdriche_Zona>, so OnLoad must run before any search, tap or menu action. Downloading
 * goes zone selection, period popup, ScaricaDatiThread, then DatiAggiornati events marking zones
 * local. Only local zones open their detail popup. Sending, clearing and every refresh reload the
 * list through Get_ElencoZone.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using static RenbeRex.GaltaZa.Control.Chiamata_ControlMenu;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeRex.GaltaZa.MasterDetail.App;

namespace RenbeRex.GaltaZa.Pages.LettureContatori
{
	public partial class Page_ElencoZone : ContentPage, Base.IPage
    {
		ListView viewList;
		/// <summary>
		/// Holds whichever popup was opened last, either the period chooser or the zone detail;
		/// both paths overwrite it.
		/// </summary>
		ModalPage PopupChiamataDetail;
		Searchfilter txtSearch;
		/// <summary>
		/// Container for the action menu; LoadControlMenu empties and refills it on every load.
		/// </summary>
		StackLayout ControlBar;
		public Page_ElencoZone ()
		{
            InitializeComponent();
            // Builds the layout only; no data is fetched until OnLoad or a refresh.
            Init();
        }
        public void OnLoad()
        {
            Load();
            LoadControlMenu();
        }
        public System.Windows.Input.ICommand RefreshCommand
        {
            get
            {
                // Returns a new Command on every get; Init reads it once and hands it to the list
                // view.
                return new Command(async () =>
                {
                    // IsRefreshing is switched on and off around the reload so the pull-to-refresh
                    // spinner stops when Load returns.
                    viewList.IsRefreshing = true;
                    await RefreshData();
                    viewList.IsRefreshing = false;
                });
            }
        }
        async System.Threading.Tasks.Task RefreshData()
        {
            Load();
        }
        public void Init()
		{
			Title = App.BL.Get_LabelText(this, "Title", "Zone");
			Style = AppStyle.PageStyle;
			txtSearch = new Searchfilter();
			txtSearch.SearchDigi += TxtSearch_SearchDigi;
			// Enabled only when the device parameter returns exactly "1"; any other value,
			// including empty, turns it off.
			txtSearch.SearchTextChanged = App.BL.Get_DeviceParameter(ElevApp.Model.EnDeviceParameter.LettureContatori_NumeroZona, ElevApp.Model.EnDeviceParameterFuncion.M) == "1";
			txtSearch.iniziaRicercaEvent += TxtSearch_iniziaRicercaEvent;

			viewList = new ListView
			{
				HasUnevenRows = true,
				ItemTemplate = new DataTemplate(typeof(Control_ElencoZone)),
			};
			ControlBar = new StackLayout
			{
				HeightRequest = 80,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.End,
				Orientation = StackOrientation.Horizontal
			};
			// Removing before adding keeps a single ItemTapped subscription even if Init runs more
			// than once.
			viewList.ItemTapped -= Vetlist_ItemTapped;
			viewList.ItemTapped += Vetlist_ItemTapped;
			var layout = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = AppStyle.PageBG_color,
				Children = { txtSearch, viewList, ControlBar },
			};
			this.Content = layout;
			this.viewList.IsPullToRefreshEnabled = true;
			this.viewList.RefreshCommand = RefreshCommand;
		}
        private void TxtSearch_iniziaRicercaEvent()
        {
			// Both search events replace the list with a fresh filtered query instead of filtering
			// the rows already shown.
			viewList.ItemsSource= Get_ElencoZone(txtSearch.Text);
        }

        private void TxtSearch_SearchDigi(object text)
        {
			viewList.ItemsSource = Get_ElencoZone(text.ToString());
		}
		public List<Chiamata_ControlMenuItem> GetControlMenuItems()
		{
			return new List<Chiamata_ControlMenuItem>
			{
				new Chiamata_ControlMenuItem{
					BackgroundColor = Color.Transparent,
					IconImage = "ico_deselezionatutti.png",
					Operazione = EnOperazioniZone.DeselezionaTutti,
					Text = App.BL.Get_LabelText(this,EnOperazioniZone.DeselezionaTutti.ToString(),"Deseleziona Tutti")
				},
				new Chiamata_ControlMenuItem{
					BackgroundColor = Color.Transparent,
					IconImage = "ico_selezionatutti.png",
					Operazione = EnOperazioniZone.SelezionaTutti,
					Text = App.BL.Get_LabelText(this,EnOperazioniZone.SelezionaTutti.ToString(),"Seleziona Tutti")
				},
				new Chiamata_ControlMenuItem{
					BackgroundColor = Color.Transparent,
					IconImage = "ico_download2.png",
					Operazione = EnOperazioniZone.ScaricaDati,
					Text = App.BL.Get_LabelText(this,EnOperazioniZone.ScaricaDati.ToString(),"Scarica Dati")
				},
				new Chiamata_ControlMenuItem{
					BackgroundColor = Color.Transparent,
					IconImage = "icon_Magazzino_invia.png",
					Operazione = EnOperazioniZone.InviaDati,
					Text = App.BL.Get_LabelText(this,EnOperazioniZone.InviaDati.ToString(),"Invia Dati")
				},
				new Chiamata_ControlMenuItem{
					BackgroundColor = Color.Transparent,
					IconImage = "Ico_Annulla.png",
					Operazione = EnOperazioniZone.PulisciDati,
					Text = App.BL.Get_LabelText(this,EnOperazioniZone.PulisciDati.ToString(),"Pulisci Dati")
				}
			};
		}
		public void LoadControlMenu()
		{
			// The menu shows the items in a different order from GetControlMenuItems, so each item
			// is looked up by its operation: select all, deselect all, clear, download, send.
			var items = GetControlMenuItems();
			var chiamata_ControlMenu=new Chiamata_ControlMenu(new List<Chiamata_ControlMenuItem>
			{
				items.Where(M=>(EnOperazioniZone)M.Operazione== EnOperazioniZone.SelezionaTutti).FirstOrDefault(),
				items.Where(M=>(EnOperazioniZone)M.Operazione== EnOperazioniZone.DeselezionaTutti).FirstOrDefault(),
				items.Where(M=>(EnOperazioniZone)M.Operazione== EnOperazioniZone.PulisciDati).FirstOrDefault(),
				items.Where(M=>(EnOperazioniZone)M.Operazione== EnOperazioniZone.ScaricaDati).FirstOrDefault(),
				items.Where(M=>(EnOperazioniZone)M.Operazione== EnOperazioniZone.InviaDati).FirstOrDefault(),
			});
			chiamata_ControlMenu.Tapped += (object sender, Chiamata_ControlMenuEventArgs e) =>
			{
				// Operazione is cast back to EnOperazioniZone; an operation not listed here does
				// nothing.
				switch ((EnOperazioniZone)e.Item.Operazione)
				{
					case EnOperazioniZone.DeselezionaTutti:
						DeselezionaTutti();
						break;
					case EnOperazioniZone.ScaricaDati:
						ScaricaDati();
						break;
					case EnOperazioniZone.SelezionaTutti:
						SelezionaTutti();
						break;

					case EnOperazioniZone.InviaDati:
						InviaDati();
						break;
					case EnOperazioniZone.PulisciDati:
						PulisciDati();
						break;
				}
			};

			ControlBar.Padding = 1;
			// Clearing first stops repeated loads from stacking several menus in the bar.
			ControlBar.Children.Clear();
			ControlBar.Children.Add(chiamata_ControlMenu);
			ControlBar.BackgroundColor = Color.White;
		}
		async void PulisciDati()
		{
			// Nothing is deleted unless the user confirms; declining leaves data and parameters
			// untouched.
			if (await displayConfirm(
						   App.BL.Get_LabelText(this, "ElencoZone_TitleConferma", "Conferma"),
						   App.BL.Get_LabelText(this, "ElencoZone_TxtConferma", "Sei sicuro di voler eliminare i dati?"),
						   App.BL.Get_LabelText(this, "ElencoZone_SiConferma", "SI"),
						   App.BL.Get_LabelText(this, "ElencoZone_NoConferma", "NO"))
					   )
			{
				App.BL.Client.client_LettureIdriche.PulisciDati();
				// After the local reading data is wiped, the stored user identity fields are
				// blanked too, then OnLoad rebuilds the list and menu.
				ResetDefaultParameters();
				displayAlert("", "Dati eliminati con successo", "Cancel");
				OnLoad();
			}

		}
        /// <summary>
        /// Writes an empty string to four user parameters; also used after a successful send.
        /// </summary>
        private void ResetDefaultParameters()
        {
            App.BL.Set_DeviceParameter(ElevApp.Model.EnDeviceParameter.USER_NAME, "", ElevApp.Model.EnDeviceParameterFuncion.Salva_IMEI_e_nome);
            App.BL.Set_DeviceParameter(ElevApp.Model.EnDeviceParameter.USER_MAIL, "", ElevApp.Model.EnDeviceParameterFuncion.Salva_IMEI_e_nome);
            App.BL.Set_DeviceParameter(ElevApp.Model.EnDeviceParameter.USER_SOCIETA, "", ElevApp.Model.EnDeviceParameterFuncion.Salva_IMEI_e_nome);
            App.BL.Set_DeviceParameter(ElevApp.Model.EnDeviceParameter.USER_USERNAME, "", ElevApp.Model.EnDeviceParameterFuncion.Salva_IMEI_e_nome);
        }

        private void InviaDati()
		{
            if (App.VerificaConnessioneAttiva())
            {
                // Sending starts only if at least one zone in the current list is flagged as
                // having data to send.
                if (((List<LettureIdriche_Zona>)viewList.ItemsSource).Where(M => M.DaInviareAdQuaneLix == true).Count() > 0)
                {
                    var listValori = App.BL.Client.client_LettureIdriche.InviaDatiAdQuanelix();
                    // The call returns the meters with problems: an empty list means success, and
                    // a non-empty list or null means failure.
                    if (listValori != null && listValori.Count == 0)
                    {
                        ResetDefaultParameters();
                        App.displayAlert(App.BL.Get_LabelText(this, "InviaDati_Ok_title", ""), App.BL.Get_LabelText(this, "InviaDati_Ok_message", "Invio dei dati ad QuaneLix avvenuto con successo"), App.BL.Get_LabelText(this, "InviaDati_Ok_close", "OK"));
                        Load();
                    }
                    else
                    {
                        var errorMessage = App.BL.Get_LabelText(this, "SalvaLettura_No_message", "Invio dei dati ad QuaneLix fallito. Sono state rilevate anomalie nei seguenti contatori: ");
                        // With a null result the message ends after its fixed text; otherwise each
                        // meter is shown as code and company name, separated by commas.
                        errorMessage += listValori != null ? string.Join(", ", listValori.Select(c => c.Codice + " - " + c.RagioneSociale)) : "";
                        App.displayAlert(App.BL.Get_LabelText(this, "InviaDati_No_title", "Errore"), errorMessage, App.BL.Get_LabelText(this, "SalvaLettura_No_close", "OK"));
                    }
                }
                else
                {
                    App.displayAlert(App.BL.Get_LabelText(this, "InviaDati_NoZoneSelezionate_title", "Errore"), App.BL.Get_LabelText(this, "SalvaLettura_NoZoneSelezionate_message", "Non è stata trovata nessuna zona con dati da inviare."), App.BL.Get_LabelText(this, "SalvaLettura_NoZoneSelezionate_close", "OK"));
                }
            }
            else
            {
                App.displayAlert(App.BL.Get_LabelText(this, "InviaDati_NoConnessione_title", "Errore"), App.BL.Get_LabelText(this, "InviaDati_NoConnessione_message", "Controllare la connessione ad internet e riprovare."), App.BL.Get_LabelText(this, "InviaDati_NoConnessione_close", "OK"));
            }
        }

        private void SelezionaTutti()
		{
			// ToList makes a new list holding the same zone objects, so Selected changes reach the
			// stored zones, while assigning a new instance makes ItemsSource actually change and
			// the rows redraw.
			var list = ((List<LettureIdriche_Zona>)viewList.ItemsSource).ToList();
			foreach (var item in list)
			{
				item.Selected = true;
			}
			viewList.ItemsSource = list;
		}

		private void ScaricaDati()
		{
            if (App.VerificaConnessioneAttiva())
            {
                // The period popup opens only when a connection is active and at least one zone is
                // selected; with no connection nothing is shown.
                if (((List<LettureIdriche_Zona>)viewList.ItemsSource).Where(M => M.Selected == true).Count() > 0)
                {
                    // The download continues in PopupPeriodo_OnClose once the period popup is
                    // closed.
                    var page = new Elevamobile.Page_SceltaPeriodo(true);
                    PopupChiamataDetail = RootPage.NavigateToPopup(page, false);
                    PopupChiamataDetail.OnClose += PopupPeriodo_OnClose;
                }
                else
                {
                    App.displayAlert(App.BL.Get_LabelText(this, "ScaricaDati_Error_title", "Attenzione"), App.BL.Get_LabelText(this, "ScaricaDati_Error_message", "Selezionare almeno una zona da scaricare."), App.BL.Get_LabelText(this, "ScaricaDati_Error_close", "OK"));
                }

            }

        }

		void Client_LettureIdriche_DatiAggiornati(object item)
		{
			var zona=(LettureIdriche_Zona)item;
			((List<LettureIdriche_Zona>)viewList.ItemsSource).Where(M => M.Codice == zona.Codice).FirstOrDefault().IsLocal = true;
			// Reassigns a copied list so the ListView redraws with the new IsLocal value.
			viewList.ItemsSource = ((List<LettureIdriche_Zona>)viewList.ItemsSource).ToList();
		}

		private void DeselezionaTutti()
		{
			var list = ((List<LettureIdriche_Zona>)viewList.ItemsSource).ToList();
			foreach (var item in list)
			{
				item.Selected = false;
			}
			viewList.ItemsSource = list;
		}

		private void TxtSearch_TextChange(string value)
		{
			viewList.ItemsSource = Get_ElencoZone(value);
		}

		public void Load()
		{
			// An empty filter requests the full zone list.
			viewList.ItemsSource = Get_ElencoZone("");
		}
		void Vetlist_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			var item = ((LettureIdriche_Zona)e.Item);
			// Zones not yet downloaded cannot be opened; the user is told to select them and use
			// the download button.
			if (item.IsLocal)
			{


				var Command = new Page_ElencoCondomini(item);
				PopupChiamataDetail = RootPage.NavigateToPopup(Command);
				// Whatever the result of the detail popup, closing it refreshes the root page and
				// this list.
				PopupChiamataDetail.OnClose += Popup_OnClose;
				
			}
			else
			{
				App.displayAlert(App.BL.Get_LabelText(this, "SelezionaZona_Error_title", "Attenzione"), App.BL.Get_LabelText(this, "SelezionaZona_Error_message", "Per proseguire è necessario scaricare i dati dalla zona selezionandola e utilizzando l'apposito pulsante."), App.BL.Get_LabelText(this, "SelezionaZona_Error_close", "OK"));
			}

		}
		void PopupPeriodo_OnClose(object param, bool saved, Action callback)
		{
			// Closing the period popup without saving cancels the download.
			if (saved)
			{
				RootPage.StartLoading(ScaricaDatiThread);

			}
		}

		public void ScaricaDatiThread()
		{
			// The handler is removed before it is added so repeated downloads do not attach it
			// twice and mark zones more than once.
			App.BL.Client.client_LettureIdriche.DatiAggiornati -= Client_LettureIdriche_DatiAggiornati;
			App.BL.Client.client_LettureIdriche.DatiAggiornati += Client_LettureIdriche_DatiAggiornati;
			// Zones already local are skipped, so only selected zones not yet downloaded are sent
			// to ScaricaDati; the list may be empty.
			var listaZone = ((List<LettureIdriche_Zona>)viewList.ItemsSource).Where(M=>M.Selected==true && M.IsLocal == false).ToList();
			try
			{
				App.BL.Client.client_LettureIdriche.ScaricaDati(listaZone);
			}
			catch (Exception ex)
			{
				// The exception message is passed as the default text for the label, so it is
				// shown when no translated label exists.
				App.displayAlert(App.BL.Get_LabelText(this, "ScaricaDati_Errore_title", "Errore"), App.BL.Get_LabelText(this, "ScaricaDati_Errore_message", ex.Message), App.BL.Get_LabelText(this, "ScaricaDati_Errore_close", "OK"));
			}
			// The refresh and EndLoading run whether or not the download threw, so the loading
			// state always ends and the list reloads.
			RootPage.refresh();
			this.OnRefresh();
			RootPage.EndLoading(true);
		}

		void Popup_OnClose(object param, bool saved, Action callback)
		{
			RootPage.refresh();
			OnRefresh();
		}
		public void OnRefresh()
		{
			// Reloads the data first and then rebuilds the menu, the same steps as OnLoad.
			Load();
			LoadControlMenu();
		}
		List<LettureIdriche_Zona> Get_ElencoZone(string filter)
		{
            // Every call queries the client again; the results are not cached between searches.
            var l=App.BL.Client.client_LettureIdriche.List_Zone("0", filter);
			// Each list fetch also ends the root page's loading state, so any reload clears a
			// loading indicator that is still running.
			RootPage.EndLoading();
			return l;

		}
	}
}
