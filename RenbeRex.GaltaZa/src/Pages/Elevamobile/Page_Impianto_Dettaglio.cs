/*
 * Shows one installation, identified by its code and company, in a modal page: a list of fields, a
 * tile menu of related views and a bar of create actions. The constructor stores the identifiers
 * and, when the page is opened from an NFC tag, first asks the business layer to open an
 * intervention; OnInit then shows a loading placeholder. OnLoad fetches the installation and its
 * elevator record, rebuilds the scroll content from them and then rebuilds the action bar, whose
 * entries depend on module flags and on the elevator's contract state. The handlers read the
 * ImpiantoDetail and ElevatorDetail that OnLoad sets, and several popups call OnLoad again when
 * they close, so the page shows fresh data afterwards.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.ElevApp.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.BL.Pages.Elevapp;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
	public partial class Page_Impianto_Dettaglio : ContentPage, IPageModal, IPage
	{
		/// <summary>
		/// Set by every OnLoad call; GetMenuItems and most tap handlers dereference it, so it must
		/// be loaded before they run.
		/// </summary>
		public Impianto_Detail ImpiantoDetail { get; set; }
		/// <summary>
		/// Looked up by ImpiantoDetail.Codice in OnLoad and may be null, which hides the
		/// contract-only actions and the administrator row.
		/// </summary>
		public Elevator_Details ElevatorDetail { get; set; }

		/// <summary>
		/// Installation code that OnLoad passes to the installation lookup.
		/// </summary>
		public string progImpianto { get; set; }
		/// <summary>
		/// Shown as the modal subtitle in OnInit.
		/// </summary>
		public string AdressImpianto { get; set; }


		/// <summary>
		/// Company code passed to both lookups in OnLoad.
		/// </summary>
		public string Ditta { get; set; }

		/// <summary>
		/// Optional maintenance visit from a round; when set, the create-visit action reopens it
		/// instead of creating a new one.
		/// </summary>
		public Lista_VisitaManutenzione_Giro_Item Visita { get; set; }

		/// <summary>
		/// Chains to the full constructor with no visit, so the create-visit action will have one
		/// built on demand.
		/// </summary>
		public Page_Impianto_Dettaglio(string codeImpianto, string IndirizzoCompleto, string ditta, bool fromNfc = false) : this(codeImpianto, IndirizzoCompleto, ditta, fromNfc, null)
		{

		}

		public Page_Impianto_Dettaglio(string codeImpianto, string IndirizzoCompleto, string ditta, bool fromNfc, Lista_VisitaManutenzione_Giro_Item visita)
		{
			Visita = visita;

			progImpianto = codeImpianto;
			AdressImpianto = IndirizzoCompleto;

			Ditta = ditta;


			// Any failure while opening the NFC intervention is swallowed, so the page is still
			// built and InitializeComponent still runs.
			try
			{
				if (fromNfc)
				{
					
					// Only code and company are filled in, from the constructor arguments, because
					// the full installation record is not loaded until OnLoad.
					MasterDetail.App.BL.ApriInterventoConElevamobile(new ZenteniaMobile.Model.Impianto_Detail()
					{
						Codice = codeImpianto,
						CompanyCode = ditta
					});

					
				}
			}
			catch (Exception)
			{



			}


			InitializeComponent();

		}

		/// <summary>
		/// Assigned by the modal host before OnInit; Menu_Tapped later overwrites it with the popup
		/// it opens, so after those taps it refers to the most recent popup.
		/// </summary>
		public ModalPage pageModalBase { get; set; }
		public void OnInit()
		{
			Style = Control.AppStyle.PageStyle;
			Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "Dati impianto");
			// Sits outside the try block, so pageModalBase must already be assigned when OnInit
			// runs.
			pageModalBase.subTitlePage = AdressImpianto;


			try
			{

				scrollContent.BackgroundColor = Control.AppStyle.PageBG_color;
				// Temporary content holding only the loading indicator; OnLoad replaces the whole
				// Content when the data arrives.
				scrollContent.Content = new StackLayout
				{
					BackgroundColor = Color.Transparent,
					Orientation = StackOrientation.Vertical,
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness(5, 0, 5, 0),
					Children = { RootPage.InitLoading() }
				};
			}
			catch 
			{
				
			}
		}



		public void LoadControlMenu()
		{

			/*
			 * operazioni impianto possibili:
			 * Chiamata
			 * visita ispettiva
			 * visita manutezione
			 * riparazione
			 * 
			 * */

			var controlItems = GetControlMenuItems();

			var controlItems_service = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

			controlItems_service.Add(controlItems.Where(M => (EnOperazioniImpianto)M.Operazione == EnOperazioniImpianto.CreaNuovaChiamata).FirstOrDefault());
			controlItems_service.Add(controlItems.Where(M => (EnOperazioniImpianto)M.Operazione == EnOperazioniImpianto.CreaVisistaManutenzione).FirstOrDefault());


			// The bar receives the items exactly as GetControlMenuItems returned them, in that
			// method's order.
			var ControlTopBar = new Chiamata_ControlMenu(controlItems);

			ControlTopBar.Tapped += (sender, e) =>
			{
				// Every action maps to one private handler; the ispettiva case reaches a handler
				// with an empty body.
				switch ((EnOperazioniImpianto)e.Item.Operazione)
				{
					case EnOperazioniImpianto.CreaNuovaChiamata:
						Impianto_CreaNuovaChiamata();
						break;
					case EnOperazioniImpianto.CreaVisistaIspettiva:
						Impianto_CreaVisistaIspettiva();
						break;
					case EnOperazioniImpianto.CreaVisistaManutenzione:
						Impianto_CreaVisistaManutenzione();
						break;
					case EnOperazioniImpianto.CreaRiparazione:
						Impianto_CreaRiparazione();
						break;
				}
			};


			// Cleared first because OnLoad calls this on each reload, and without the clear a
			// second bar would be stacked under the old one.
			ControlBar.Children.Clear();
			ControlBar.Children.Add(ControlTopBar);


		}


		private void FermaImpianto()
		{
			// Prefers the installation record and falls back to the elevator record; if both are
			// null, the popup receives null.
			object segnala = null;
			if (ImpiantoDetail != null)
			{
				segnala = ImpiantoDetail;
			}
			else if (ElevatorDetail != null)
			{
				segnala = ElevatorDetail;
			}

			var root = RootPage.NavigateToPopup(new Page_Ferma_Impianto(segnala), false);
			// Removing before adding keeps the handler attached at most once if the same popup
			// object comes back.
			root.OnClose -= PopupChiamataDetail_OnClose;
			root.OnClose += PopupChiamataDetail_OnClose;


		}

		private void Impianto_CreaRiparazione()
		{
			// The popup closes with a saved flag; the page reloads only when that flag is true.
			var root = RootPage.NavigateToPopup(new Page_Riparazione_Creazione(ImpiantoDetail));
			root.OnClose += PopupChiamataDetail_OnClose;
		}

		private void Impianto_CreaVisistaManutenzione()
		{

			// Both branches open the same popup; they differ only in where the visit comes from.
			if (Visita != null)
			{
				var popupVisita = RootPage.NavigateToPopup(new Page_VisitaManutenzione_Giro_Dettaglio(Visita, true));
				popupVisita.OnClose += PopupChiamataDetail_OnClose;
			}
			else
			{
				// The created visit is stored in Visita, so a later tap reopens this same visit
				// rather than creating another.
				Visita = MasterDetail.App.BL.CreaVisitaManutenzioneDaImpianto(ImpiantoDetail, ElevatorDetail);

				var popupVisita = RootPage.NavigateToPopup(new Page_VisitaManutenzione_Giro_Dettaglio(Visita, true));
				popupVisita.OnClose += PopupChiamataDetail_OnClose;
			}
		}

		private void Impianto_CreaVisistaIspettiva()
		{



		}

		private void Impianto_CreaNuovaChiamata()
		{
			var root = RootPage.NavigateToPopup(new Page_Chiamata_Creazione(ImpiantoDetail));
			root.OnClose += PopupChiamataDetail_OnClose;
		}

		/// <summary>
		/// Shared close handler for the create and stop popups: the data is reloaded only when the
		/// popup reports a save, and param and callback are not used.
		/// </summary>
		private void PopupChiamataDetail_OnClose(object param, bool saved, Action callback)
		{
			/*
			 * ricarico solo se mi è stato passa true
			 * */
			if (saved)
			{
				OnLoad();
			}



		}

		/// <summary>
		/// Builds the action bar items in a fixed order: maintenance visit, call, repair,
		/// inspection visit. Each item appears only when its module flag reads exactly "1"; any
		/// other value, including null, hides it. The two visit items also need a loaded elevator
		/// that is under contract. For example, with all four flags "1" and ElevatorDetail null,
		/// only call and repair are returned.
		/// </summary>
		public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
		{
			var controlItems = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();


			if (MasterDetail.App.BL.GetModule_Value(EnModulo.Menu_impianto_visitaManutenzione_abilitato) == "1")
			{
				if (ElevatorDetail != null && ElevatorDetail.IsContrattualizzato)
				{
					controlItems.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
					{
						BackgroundColor = Color.Transparent,
						IconImage = "ico_visite_manutenzione_crea.png",
						Operazione = EnOperazioniImpianto.CreaVisistaManutenzione,
						Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioniImpianto.CreaVisistaManutenzione.ToString(), "CREA VISITA MANUTENZIONE")
					});
				}
			}

			if (MasterDetail.App.BL.GetModule_Value(EnModulo.Menu_impianto_chiamata_abilitato) == "1")
			{
				controlItems.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
				{
					BackgroundColor = Color.Transparent,
					IconImage = "ico_chiamata_crea.png",
					Operazione = EnOperazioniImpianto.CreaNuovaChiamata,
					Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioniImpianto.CreaNuovaChiamata.ToString(), "CREA CHIAMATA")
				});
			}

			if (MasterDetail.App.BL.GetModule_Value(EnModulo.Menu_impianto_riparazione_abilitato) == "1")
			{
				controlItems.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
				{
					BackgroundColor = Color.Transparent,
					IconImage = "ico_riparazioni_crea.png",
					Operazione = EnOperazioniImpianto.CreaRiparazione,
					Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioniImpianto.CreaRiparazione.ToString(), "CREA RIPARAZIONE")
				});
			}




			if (MasterDetail.App.BL.GetModule_Value(EnModulo.Menu_impianto_visitaIspettiva_abilitato) == "1")
			{
				if (ElevatorDetail != null && ElevatorDetail.IsContrattualizzato)
				{
					controlItems.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
					{
						BackgroundColor = Color.Transparent,
						IconImage = "ico_visite_ispettive_crea.png",
						Operazione = EnOperazioniImpianto.CreaVisistaIspettiva,
						Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioniImpianto.CreaVisistaIspettiva.ToString(), "CREA VISITA ISPETTIVA")
					});
				}
			}




			return controlItems;
		}


		/// <summary>
		/// Builds every tile unconditionally and passes each its module flag. It reads
		/// ImpiantoDetail.PostIt and ImpiantoDetail.FermoImpianto directly, so it must only be
		/// called after OnLoad has set ImpiantoDetail.
		/// </summary>
		public List<Chiamata_Menu.ChiamataMenuItem> GetMenuItems()
		{
			var items = new List<Chiamata_Menu.ChiamataMenuItem>
			{
				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Menu_impianto_dati_tecnici_manutenzione_abilitato)
				{
					// Each tile has its own fixed background colour; the label text comes from the
					// label lookup, keyed by the menu enum name with a literal default.
					BackgroundColor = Color.FromHex("#14a5c2"),
					IconImage = "ico_chiamata_apertura.png",
					SubText = "",
					Operazione = EnMenuImpianto.DatiTecnici,
					Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuImpianto.DatiTecnici.ToString(), "Dati tecnici/Allegati")
				},

				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Menu_impianto_dati_ultima_ispettiva_abilitato)
				{
					BackgroundColor = Color.FromHex("#e03760"),
					IconImage = "ico_chiamata_lavori_eseguiti.png",
					SubText = "",
					Operazione = EnMenuImpianto.DatiUltimaVisitaIspettiva,
					Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuImpianto.DatiUltimaVisitaIspettiva.ToString(),"DatiUltimaVisitaIspettiva")
				},

				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Menu_impianto_impianti_vicini_abilitato)
				{
					BackgroundColor = Color.FromHex("#9431a8"),
					IconImage = "ico_chiamata_impianti_vicini.png",
					Operazione = EnMenuImpianto.ImpiantiVicini,
					Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuImpianto.ImpiantiVicini.ToString(), "impianti più vicini")
				},

				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Menu_impianto_mappa_abilitato)
				{
					BackgroundColor = Color.FromHex("#eea32c"),
					IconImage = "ico_chiamata_lavori_suggeriti.png",
					SubText = "",
					Operazione = EnMenuImpianto.Mappa,
					Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuImpianto.Mappa.ToString(), "Mappa")
				},



				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Menu_impianto_postit_abilitato)
				{
					BackgroundColor = Color.FromHex("#7ebb2f"),
					IconImage = "ico_chiamata_postit.png",
					SubText = ImpiantoDetail.PostIt.Count.ToString(),
					Operazione = EnMenuImpianto.PostIt,
					Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuImpianto.PostIt.ToString(), "Post-It")
				},

				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Menu_impianto_preventivi_ordini_abilitato)
				{
					BackgroundColor = Color.FromHex("#9c9595"),
					IconImage = "ico_preventivi_ordini.png",
					Operazione = EnMenuImpianto.PreventiviOrdini,
					SubText = "",
					Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuImpianto.PreventiviOrdini.ToString(), "Preventivi/Ordini")
				},

				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Menu_impianto_storico_interventi_abilitato)
				{
					BackgroundColor = Color.FromHex("#ff0d00"),
					IconImage = "ico_Storico_interventi.png",
					Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuImpianto.StoricoInterventi.ToString(), "Storico Interventi"),
					Operazione = EnMenuImpianto.StoricoInterventi
				},


				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Menu_impianto_scrittura_NFC_abilitato)
				{
					BackgroundColor = Color.FromHex("#e8ea2a"),
					IconImage = "ico_nfc.png",
					FontColor = Color.Black,
					SubText = "",
					Operazione = EnMenuImpianto.ScritturaNFC,
					Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuImpianto.ScritturaNFC.ToString(), "Scrivi NFC")
				},

				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Menu_impianto_anagrafica_cliente_abilitato)
				{
					BackgroundColor = Color.FromHex("#bf0f0f"),
					IconImage = "ico_customers.png",
					SubText = "",
					Operazione = EnMenuImpianto.AnagraficaCliente,
					Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuImpianto.AnagraficaCliente.ToString(), "Anagrafica Cliente")
				},

				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Menu_impianto_anagrafica_impianto_abilitato)
				{
					BackgroundColor = Color.FromHex("#9d82c7"),
					IconImage = "ico_impianto.png",
					SubText = "",
					Operazione = EnMenuImpianto.AnagraficaImpianto,
					Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuImpianto.AnagraficaImpianto.ToString(), "Anagrafica Impianto")
				},

                new Chiamata_Menu.ChiamataMenuItem(EnModulo.Menu_Fermo_Impianto_abilitato)
                {
                    BackgroundColor = Color.FromHex("#19b28f"),
                    IconImage = "Ico_FermoImpianto.png",
                    SubText = ImpiantoDetail.FermoImpianto.Stato_Descrizione,
                    Operazione = EnMenuImpianto.FermoImpianto,
                    Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuImpianto.FermoImpianto.ToString(), "Fermo Impianto")
                }
			};




			return items;
		}
		/// <summary>
		/// Carico impianto
		/// </summary>
		public void OnLoad()
		{
			// Everything below depends on this result: its Codice drives the elevator lookup, and
			// its fields fill the page.
			ImpiantoDetail = MasterDetail.App.BL.Client.client_Impianti.Get_ImpiantoDetail(MasterDetail.App.BL.UtenteLoggato.CodeUser, progImpianto, Ditta);
			// Fetched before LoadControlMenu runs, because the visit actions depend on its
			// contract flag.
			ElevatorDetail = MasterDetail.App.BL.Client.client_Elevators.Get_ElencoElevator(ImpiantoDetail.Codice, Ditta);



			// Code and address are always listed first; the rows after them are appended
			// conditionally in display order.
			var controlItems_info = new StackLayout()
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,

				Children =
				{
					new LabelValue_Detail("Codice:", ImpiantoDetail.CodiceDescrittivo, "lblImpianto_Codice", this),
					new LabelValue_Detail("Indirizzo:", ImpiantoDetail.IndirizzoCompleto, "lblImpianto_IndirizzoCompleto", this),
				}
			};



			if (ImpiantoDetail.PresenzaDisabile)
			{
				// Shown only when the installation is flagged for a disabled occupant, as a bold
				// centred label.
				controlItems_info.Children.Add(new ImageLabelDetail("", MasterDetail.App.BL.GetLabelText(this.ToString(), "lblPresenzaDisabile", "***PRESENZA DISABILE***"), 20, 14, FontAttributes.Bold, LayoutOptions.CenterAndExpand));
			}


			if (ElevatorDetail != null && ElevatorDetail.administrator != null)
			{
				// Displayed as code, a dash, then description; the click handler attached below
				// has an empty body.
				var Admin = new LabelValue_Detail_link("Amministratore:", ElevatorDetail.administrator.Code + " - " + ElevatorDetail.administrator.Description, "lblAmministratore", this, ElevatorDetail);
				Admin.onClick += Adminlbl_onClick;
				controlItems_info.Children.Add(Admin);



			}



			if (ImpiantoDetail.Cliente != null)
			{
				var Client = new LabelValue_Detail("Cliente:", $"{ImpiantoDetail.Cliente.Code} - {ImpiantoDetail.Cliente.Description}", "lblCliente", this);
				controlItems_info.Children.Add(Client);
			}

			if (ImpiantoDetail.Agente != null)
			{
				controlItems_info.Children.Add(new LabelValue_Detail("Agente: ", ImpiantoDetail.Agente, "lblAgente", this));
			}

			controlItems_info.Children.Add(new LabelValue_Detail("Tipo contratto: ", ImpiantoDetail.TipoContratto, "lblTipoContratto", this));

			// Shown only when a next visit date is set; the time part is dropped and the date is
			// formatted day/month/year.
			if (ImpiantoDetail.ProssimaVisitaManutenzione != null)
			{
				if (ImpiantoDetail.ProssimaVisitaManutenzione.HasValue)
				{
					controlItems_info.Children.Add(new LabelValue_Detail("Prossima visita manutenzione programmata: ", ImpiantoDetail.ProssimaVisitaManutenzione.Value.Date.ToString("dd/MM/yyyy"), "lblProxVisManProg", this));
				}
			}

			controlItems_info.Children.Add(new LabelValue_Detail("Giorni tra visita: ", ImpiantoDetail.GiorniTraVisite.ToString(), "lblGGTraVis", this));


			// Like the next-visit row, omitted when no date is recorded.
			if (ImpiantoDetail.UltimaVisitaManutenzione.HasValue)
			{
				controlItems_info.Children.Add(new LabelValue_Detail("Ultima visita di manutenzione: ", ImpiantoDetail.UltimaVisitaManutenzione.Value.ToString("dd/MM/yyyy"), "lblUltVisManut", this));
			}

			controlItems_info.Children.Add(new LabelValue_Detail("Risorsa per manutenzione:", ImpiantoDetail.RisorsaPerManutenzione, "lblRisorsaPerManutenzione", this));

			string IcoImpianto = "";
			// Only the Fermo state gets the negative icon; every other state shows the positive
			// one.
			if (ImpiantoDetail.FermoImpianto.Stato == EnStatoImpianto.Fermo)
			{
                IcoImpianto = "Ico_esito_Negativo.png";
            }
			else
			{
                IcoImpianto = "Ico_esito_Positivo.png";
            }

            controlItems_info.Children.Add(new LabelValue_Detail("Stato impianto:", ImpiantoDetail.FermoImpianto.Stato_Descrizione, "lblStatoImpianto", this, IcoImpianto));

			// Menu tiles are rebuilt on each load, so the post-it count and stop state in their
			// subtexts stay current.
			var menudetailbarTopBar = new Chiamata_Menu(GetMenuItems());
			menudetailbarTopBar.Tapped += Menu_Tapped;



			// Replaces the loading placeholder from OnInit, or the previous content on a reload.
			scrollContent.Content = new StackLayout()
			{
				BackgroundColor = Control.AppStyle.PageBG_color,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Padding = new Thickness(5, 0, 5, 0),
				Children = { controlItems_info, menudetailbarTopBar }
			};

			// Called last so the action bar sees the ElevatorDetail just loaded.
			LoadControlMenu();
		}

		private void Adminlbl_onClick(object source)
		{
		}

		/// <summary>
		/// Tiles with no case below, such as the last inspection data and customer record tiles,
		/// fall into the default branch and show a not-allowed alert.
		/// </summary>
		private void Menu_Tapped(object sender, Chiamata_MenuEventArgs e)
		{
			var Operazione = (EnMenuImpianto) e.Chiamata.Operazione;

			switch (Operazione)
			{

				case EnMenuImpianto.PreventiviOrdini:


					// The page takes the installation detail too, for when the elevator lookup found nothing.
					var page_PreventiviOrdini = new RenbeRex.GaltaZa.BL.Pages.Elevapp.Page_Preventivi_Ordini(EnTipo_PreventiviOrdini.Impianto, (object)this.ElevatorDetail ?? this.ImpiantoDetail);
					// Reload on close happens whether or not anything was saved.
					this.pageModalBase = RootPage.NavigateToPopup(page_PreventiviOrdini);

					this.pageModalBase.OnClose -= PageModalBase_OnClose;
					this.pageModalBase.OnClose += PageModalBase_OnClose;

					break;

				case EnMenuImpianto.DatiTecnici:

					// Technical data is keyed by the elevator code, the one ElevatorDetail was looked
					// up by, so it is there even when that lookup found nothing.
					RootPage.NavigateToPopup(new Page_Impianto_DatiTecnici(ImpiantoDetail.Codice));

					break;

				case EnMenuImpianto.PostIt:

					// Opens the post-it list for this installation; on close the page always
					// reloads, which refreshes the count shown on the tile.
					var pagepostit = new RenbeRex.GaltaZa.BL.Pages.Elevamobile.Page_PostIt_Elenco(RenbeRex.GaltaZa.BL.Model.EnTipo_PostIt.Impianti, this.ImpiantoDetail);
					this.pageModalBase = RootPage.NavigateToPopup(pagepostit);

					this.pageModalBase.OnClose -= PageModalBase_OnClose;
					// Attaches the second reload handler, which behaves the same as
					// PageModalBase_OnClose.
					this.pageModalBase.OnClose += PageModalBase_OnClose1;

					break;

				case EnMenuImpianto.ScritturaNFC:

					// Passes code, address and company, the same three values the constructor
					// takes when the page is reopened from a tag.
					RootPage.NavigateToPopup(new Page_NFC_Scrittura(ImpiantoDetail.Codice, ImpiantoDetail.IndirizzoCompleto, ImpiantoDetail.CompanyCode));


					break;

				case EnMenuImpianto.AnagraficaImpianto:
					RootPage.NavigateToPopup(new RenbeRex.GaltaZa.BL.Pages.Elevapp.Page_Anagrafica_Impianti(ElevatorDetail, ImpiantoDetail, null));
					break;


				case EnMenuImpianto.Mappa:
					// Coordinates are handed over as strings, together with the address.
					App.BL.SystemUtility.OpenMapApplication(ImpiantoDetail.Latitudine.ToString(), ImpiantoDetail.Longitudine.ToString(), ImpiantoDetail.IndirizzoCompleto);
					break;


				case EnMenuImpianto.StoricoInterventi:
					StoricoInterventi();
					break;

				case EnMenuImpianto.ImpiantiVicini:

					// Builds a minimal site record, with the address as description and the
					// coordinates, to serve as the origin of the nearby search.
					var SitePos = new RenbeRex.GaltaZa.BL.DataModel.Impianto()
					{
						Codice = this.ImpiantoDetail.Codice,
						Descrizione = this.ImpiantoDetail.IndirizzoCompleto,
						Longitude = ImpiantoDetail.Longitudine,
						Latitude = ImpiantoDetail.Latitudine
					};

					var page_ImpiantiVicini = new RenbeRex.GaltaZa.BL.Pages.Elevamobile.Page_Impianti_Vicini(SitePos, RenbeRex.GaltaZa.Model.EnOperazioniImpiantiVicini.DaPosizioneImpianto);

					this.pageModalBase = RootPage.NavigateToPopup(page_ImpiantiVicini);

					this.pageModalBase.OnClose -= PageModalBase_OnClose;
					this.pageModalBase.OnClose += PageModalBase_OnClose;


					break;

                case EnMenuImpianto.FermoImpianto:
                    // Opens the stop popup; the page reloads only when that popup reports a save.
                    FermaImpianto();
                    break;


                default:
					MasterDetail.App.displayAlert(MasterDetail.App.BL.Get_LabelText(this, "NonAbilitato_title", "Operazione non consentita"), MasterDetail.App.BL.Get_LabelText(this, "NonAbilitato_message", "Operazione non consentita"), MasterDetail.App.BL.Get_LabelText(this, "NonAbilitato_close", "chiudi"));
					break;
			}
		}

		/// <summary>
		/// Reloads unconditionally, ignoring the saved flag.
		/// </summary>
		private void PageModalBase_OnClose1(object param, bool saved, Action callback)
		{
			this.OnLoad();
		}

		/// <summary>
		/// Unlike PopupChiamataDetail_OnClose, this reloads even when nothing was saved.
		/// </summary>
		private void PageModalBase_OnClose(object param, bool saved, Action callback)
		{
			OnLoad();
		}

		private void StoricoInterventi()
		{
			// Falls back to the elevator's code and address when no installation record is loaded;
			// if both are null, the else branch throws.
			if (ImpiantoDetail != null)
			{
				RootPage.NavigateToPopup(new Page_Storico_Interventi(ImpiantoDetail.Codice, ImpiantoDetail.IndirizzoCompleto));
			}
			else
			{
				RootPage.NavigateToPopup(new Page_Storico_Interventi(ElevatorDetail.Code, ElevatorDetail.Address));

			}
		}
	}
}
