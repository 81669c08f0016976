/*
 * Shows the detail of one accounting item for a customer: the address and gross total, one row per
 * movement and one row per due date. The constructor only stores the context objects. OnInit sets
 * the title, the subtitle taken from the customer and a loading placeholder. OnLoad then fetches
 * the statement details through the accounting client and replaces that placeholder with the
 * finished layout. The host must assign pageModalBase before OnInit runs, because OnInit writes
 * the subtitle through it whenever a customer source is present.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ElevApp.Model;
using RenbeRex.Global.Model;
using Plugin.TextToSpeech;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
	public partial class Page_EstrattoConto_Dettaglio : ContentPage, IPageModal, IPage
	{
		/// <summary>
		/// Chooses which stored inputs OnLoad uses for the query. Accounting reads Accounting,
		/// AccountingEncash and Partita, while EstrattoConto reads CustomerStatementDetail and
		/// AccountingDetails.
		/// </summary>
		public EnTipo_EstrattoConto Tipo { get; set; }
		public Accounting_AccountingEntry AccountingDetails { get; set; }
		/// <summary>
		/// Filled by OnLoad(true). With reload false, the layout is rebuilt from whatever value is
		/// already held here, which may be null.
		/// </summary>
		public Accounting_Statement_Details AccountingStatementDetails { get; set; }
		public Customer_Statement_Details CustomerStatementDetail { get; set; }
		public Accounting_Encashment_List AccountingEncash { get; set; }
		public Accounting_Encashment_Customer Accounting { get; set; }
		public Amministrator_Statement_Details AdminStatementDetails { get; set; }
		public Accounting_Encashment_Customer_Statement_Details Partita { get; set; }
		Frame frmMovi;
		StackLayout StackScad;
		ListView ListaScadenze;
		ListView listaMovPart;
		StackLayout stackMovi;
		StackLayout StackContent;

		/// <summary>
		/// Modal host that wraps this page. OnInit writes the subtitle through it, so it must be
		/// non-null by then.
		/// </summary>
		public ModalPage pageModalBase { get; set; }

		/// <summary>
		/// Only stores the context. No service call happens until OnLoad.
		/// </summary>
		public Page_EstrattoConto_Dettaglio(EnTipo_EstrattoConto tipo, Accounting_AccountingEntry accountingDetails, Amministrator_Statement_Details adminStatementDetails, Customer_Statement_Details customerStatment, Accounting_Encashment_List accountingEncash, Accounting_Encashment_Customer accounting, Accounting_Encashment_Customer_Statement_Details partita)
		{
			InitializeComponent();

			try
			{
				Tipo = tipo;
				AccountingDetails = accountingDetails;
				CustomerStatementDetail = customerStatment;
				Accounting = accounting;
				AccountingEncash = accountingEncash;
				Partita = partita;
			}
			catch (Exception)
			{
			}
		}

		public void OnInit()
		{
			this.Style = AppStyle.PageStyle;
			Title = App.BL.Get_LabelText(this, "Title", "Dettaglio Partita");
			// If both customer sources are set, the Accounting customer wins, because it is
			// written second and overwrites this subtitle.
			if(CustomerStatementDetail != null)
			{
				pageModalBase.subTitlePage = CustomerStatementDetail.Customer.Code + " " + CustomerStatementDetail.Customer.Description;
			}
			if(Accounting != null)
			{
				pageModalBase.subTitlePage = Accounting.Customer.Code + " " + Accounting.Customer.Description;
			}
			
			
				// The loading placeholder stays visible until OnLoad replaces the scroll content.
				this.scrollContent.BackgroundColor = AppStyle.PageBG_color;
			this.scrollContent.Content = new StackLayout()
			{
				BackgroundColor = Color.Transparent,
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(5, 0, 5, 0),
				Children = { RootPage.InitLoading() }
			};
		}
		public void OnLoad()
		{
			OnLoad(true);
		}

		/// <summary>
		/// With reload true, the details are queried again for the current Tipo. With false, only
		/// the visual tree is rebuilt from the cached details.
		/// </summary>
		public void OnLoad(bool reload)
		{
			StackLayout stackLayout;
			Frame frame;

			if (reload)
			{
				switch (Tipo)
				{
					case EnTipo_EstrattoConto.Accounting:
						// Without an administrator, an empty string is sent as the admin code.
						if (AccountingEncash.Administrator != null)
						{
							// The customer code goes through Convert.ToString. The reference
							// number, date and company come from the selected Partita.
							AccountingStatementDetails = App.BL.Client.client_Accounting.Get_Statement_Details(Convert.ToString(Accounting.Customer.Code), AccountingEncash.Administrator.Code, Partita.NumRif, Partita.DateRif, Partita.CompanyCode);
						}
						else
						{
							AccountingStatementDetails = App.BL.Client.client_Accounting.Get_Statement_Details(Convert.ToString(Accounting.Customer.Code), "", Partita.NumRif, Partita.DateRif, Partita.CompanyCode);
						}
						break;

					case EnTipo_EstrattoConto.EstrattoConto:
						// Without an administrator, this branch sends the literal text "null" as
						// the admin code, unlike the Accounting branch above.
						if (CustomerStatementDetail.Administrator != null)
						{
							// Here the reference number and date come from AccountingDetails, and
							// the company comes from the customer itself.
							AccountingStatementDetails = App.BL.Client.client_Accounting.Get_Statement_Details(Convert.ToString(CustomerStatementDetail.Customer.Code), CustomerStatementDetail.Administrator.Code, AccountingDetails.NRif, AccountingDetails.DateRif, CustomerStatementDetail.Customer.CompanyCode);
						}
						else
						{
							AccountingStatementDetails = App.BL.Client.client_Accounting.Get_Statement_Details(Convert.ToString(CustomerStatementDetail.Customer.Code), "null", AccountingDetails.NRif, AccountingDetails.DateRif, CustomerStatementDetail.Customer.CompanyCode);
						}
						break;
				}
			}

			// When the service returns no details the fields stay empty, and the due-dates frame
			// below shows the no-data label.
			stackLayout = new StackLayout()
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children =
				{
					new LabelValue_Detail("Indirizzo:",AccountingStatementDetails?.Customer.Address + " - " + AccountingStatementDetails?.Customer.Cap + " " + AccountingStatementDetails?.Customer.Locality,"lblDettaglioParti_indirizzo", this),
					new LabelValue_Detail("Totale lordo",AccountingStatementDetails?.TotalBalanceString,"lblDettaglioParti_TotLordo", this)
				}
			};

			// The section header label is always the first child. Movement rows are appended after
			// it.
			this.stackMovi = new StackLayout()
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent,
				Padding = new Thickness(3, 3, 3, 3),
				Children =
				{
					new Label ()
					{
						TextColor = Color.Black,
						FontSize = 25,
						BackgroundColor = Color.FromHex("#c9cbd8"),
						FontAttributes = Xamarin.Forms.FontAttributes.Bold,
						Text = App.BL.Get_LabelText(this, "lblMovParti", "Movimenti Partita"),
					}
				}
			};

			// One row per movement, in the order the service returns them. An empty list, or no
			// details, leaves only the section header.
			if (AccountingStatementDetails != null)
			{
				foreach (Accounting_AccountingEntry dettaglio in AccountingStatementDetails.AccountingEntries)
				{
					Control_ElencoDettaglioPartita control_ElencoDettaglioPartita = new Control_ElencoDettaglioPartita(dettaglio);
					stackMovi.Children.Add(control_ElencoDettaglioPartita);
				}
			}

			this.frmMovi = new Frame()
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Content = stackMovi,
				HasShadow = true,
				OutlineColor = Color.Black,
				Padding = new Thickness(3, 3, 3, 3)
			};
			// The movements frame follows the address and total rows, so the final order is
			// address, total, movements, due dates.
			stackLayout.Children.Add(frmMovi);



			//****************************************************************SCADENZE***************************************************


			// The due-dates frame is built in any case; with no details it holds the no-data label.
			{
				this.StackScad = new StackLayout()
				{
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					BackgroundColor = Color.Transparent,
					Padding = new Thickness(3, 3, 3, 3),
					Children =
				{
					new Label ()
					{
						TextColor = Color.Black,
						FontSize = 25,
						BackgroundColor = Color.FromHex("#c9cbd8"),
						FontAttributes = Xamarin.Forms.FontAttributes.Bold,
						Text = App.BL.Get_LabelText(this, "lblScadenze", "Scadenze"),
					}
				}
				};
				Label nullresult = new Label()
				{
					TextColor = Color.Black,
					FontSize = 25,
					FontAttributes = Xamarin.Forms.FontAttributes.Bold,
					Text = App.BL.Get_LabelText(this, "lblNessunDato", "Nessun dato da visualizzare"),
				};
				// If details exist but the due-date list is empty, only the header is shown. The
				// no-data label is added only when the details are null.
				if (AccountingStatementDetails != null)
				{
					foreach (Accounting_AccountingEntryExpiration scadenze in AccountingStatementDetails.AccountingEntryExpiration)
					{
						Control_ElencoDettaglioPartita_Scadenze control_ElencoDettaglioPartita_scadenze = new Control_ElencoDettaglioPartita_Scadenze(scadenze);
						StackScad.Children.Add(control_ElencoDettaglioPartita_scadenze);

					}
				}
				else
				{
					StackScad.Children.Add(nullresult);
				}
			}


			frame = new Frame()
			{
				Content = StackScad,
				HasShadow = true,
				OutlineColor = Color.Black,
				Padding = new Thickness(3, 3, 3, 3)
			};
			stackLayout.Children.Add(frame);

			// This replaces the loading placeholder set by OnInit.
			this.scrollContent.Content = new StackLayout()
			{
				BackgroundColor = AppStyle.PageBG_color,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(5, 0, 5, 0),
				Children = { stackLayout }
			};
		}
		/// <summary>
		/// Thin pass-through to the same client call. OnLoad calls the client directly rather than
		/// going through this method.
		/// </summary>
		public Accounting_Statement_Details Get_Statement_Details(string CustomerCode, string AdminCode, string NRif, string DateRif, string CompanyCode)
		{
			return App.BL.Client.client_Accounting.Get_Statement_Details(CustomerCode, AdminCode, NRif, DateRif, CompanyCode);

		}
	}
}
