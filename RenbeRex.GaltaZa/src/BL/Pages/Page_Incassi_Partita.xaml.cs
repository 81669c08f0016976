/*
 * Shows and edits how one open item (Partita) of a customer is collected, inside a modal page. The
 * constructor only stores the item, the customer and the encashment list. OnLoad, which needs
 * pageModalBase to be set first, builds the whole layout in code: the item summary labels, two
 * action buttons, two pairs of mutually exclusive toggle buttons and an amount box. The toggles
 * write "0" or "1" into Partita's Pay_Type_NetGross and Pay_Type_DownBalance, and the save call
 * reads those values. The bottom menu can close the page, save through the accounting client and
 * close with the refreshed customer entry, or delete the item's data and close with null.
 */
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.Pages.Elevapp;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ElevApp.Model;
using Xamarin.Forms;
using ImageButton = RenbeRex.GaltaZa.BL.Control.ImageButton;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages
{
	public partial class Page_Incassi_Partita : ContentPage, Base.IPage, Base.IPageModal
	{
		#region Form define
		
		public ModalPage pageModalBase { get;set;}
	
		/// <summary>
		/// Item being edited. The toggle handlers and ColorButton change its payment type fields in
		/// place, and the save call sends them.
		/// </summary>
		public Accounting_Encashment_Customer_Statement_Details Partita { get; set; }
		public Accounting_Encashment_List SavePartita { get; set; }
		public Accounting_Encashment_Customer Accounting { get; set; }
		/// <summary>
		/// Overwritten by the save call's result, so after a save it holds the list the client
		/// returned rather than the one passed in.
		/// </summary>
		public Accounting_Encashment_List AccountingEncash { get; set; }
		
		public Page_Incassi_Partita (Accounting_Encashment_Customer_Statement_Details partita ,Accounting_Encashment_Customer accounting, Accounting_Encashment_List accountingEncash)
		{
			AccountingEncash = accountingEncash;
			Partita = partita;
			Accounting = accounting;
			
			// Only stores the arguments. The visible content is built later in OnLoad, which reads
			// Partita, Accounting and AccountingEncash.
			InitializeComponent();
			
			
		}
		
		private void PageModalBase_OnClose(object param, bool saved, Action callback)
		{
		}

		public void OnInit()
		{

		}

		#endregion
		/// <summary>
		/// Amount box. It is visible only while Pay_Type_DownBalance is "1", both at load and after
		/// the balance/down payment toggles.
		/// </summary>
		private TextBox txtAcconto;
		private StackLayout stackPartita;
		#region Private Properties
		
		private StackLayout stackDettagli;
		#endregion

		private ImageButton BtnLordo;
		private ImageButton BtnDetPartita;
		private ImageButton BtnVisDoc;
		private ImageButton BtnNetto;
		private ImageButton BtnASaldo;
		private ImageButton BtnInAcconto;

		#region IPage implementation

		public void OnLoad(bool reload)
		{

			pageModalBase.OnClose += PageModalBase_OnClose;
			
			// White container that receives, in this order, the item summary, the action grid, the
			// hint label, the toggle grid and the amount box.
			stackDettagli = new StackLayout{
				BackgroundColor =Color.White,
				VerticalOptions = LayoutOptions.FillAndExpand,
			
			};
			
			// Dati Partita
			stackPartita = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children= {
					
						new Label
						{
							// Each label joins localized captions from Get_LabelText, whose third
							// argument is the fallback text, with the item's values in their
							// default string form.
							FontSize=13,
							Text= MasterDetail.App.BL.Get_LabelText(this,"LblPart", "Partita ") + Partita.NumDoc + MasterDetail.App.BL.Get_LabelText(this,"LblPart_del", " del ") +  Partita.DateDoc + MasterDetail.App.BL.Get_LabelText(this,"LblScad", " - Scadenza ") +  Partita.ExpirationDate,
							BackgroundColor=Color.Transparent,
							VerticalOptions = LayoutOptions.FillAndExpand,
							TextColor=Color.Black,
							
						},
						new Label
						{
							FontSize=13,
							Text= MasterDetail.App.BL.Get_LabelText(this,"LblTot", "Tot.") + Partita.TotalAmount + MasterDetail.App.BL.Get_LabelText(this,"LblImpo", " - Impon. ") + Partita.Assessable + MasterDetail.App.BL.Get_LabelText(this,"LblIva", " - Iva. ") + Partita.Iva + MasterDetail.App.BL.Get_LabelText(this,"LblVers", " - Già versato ") +  Partita.DownPayment,
							BackgroundColor=Color.Transparent,
							VerticalOptions = LayoutOptions.FillAndExpand,
							TextColor=Color.Black,
							
						},
						new Label
						{
							FontSize=13,
							Text= MasterDetail.App.BL.Get_LabelText(this,"LblResLordo", "Residuo lordo ") + Partita.ResidualGrossAmount + MasterDetail.App.BL.Get_LabelText(this,"LblRitSuRes", "  - Rit. su res. ") + Partita.ResidualWithholdingTax + MasterDetail.App.BL.Get_LabelText(this,"LblResNetto", " - Residuo netto ") + Partita.ResidualNetAmount,
							BackgroundColor=Color.Transparent,
							VerticalOptions = LayoutOptions.FillAndExpand,
							TextColor=Color.Black
						}
					}
				
			};
			// The background colour follows Partita.State. "1" and the empty string share the same
			// colour, and any value not listed keeps the StackLayout default.
			switch (Partita.State)
			{
			
			case "1":
				stackPartita.BackgroundColor=Color.FromHex("#d5d5d5");
				break;
			case "2":
				stackPartita.BackgroundColor=Color.FromHex("#00fefe");
				break;
			case "3":
				stackPartita.BackgroundColor=Color.FromHex("#8effc4");
				break;
			case "5":
				stackPartita.BackgroundColor=Color.FromHex("#9eff63");
				break;
			case "6":
				stackPartita.BackgroundColor=Color.FromHex("#00b8fe");
				break;
			case "":
				stackPartita.BackgroundColor=Color.FromHex("#d5d5d5");
				break;
		}

			// Griglia 1
			var gGriglia1 = new Grid
			{
				ColumnSpacing=1,RowSpacing=1,
				
			};
			//RowDefinition
			
			gGriglia1.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
			
			//ColumnDefinition
			gGriglia1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
			// Three equal star columns, each a third of the width. The two action buttons sit in
			// columns 0 and 1.
			gGriglia1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
			gGriglia1.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
			
			

			// Griglia 2
			var gGriglia2 = new Grid
			{
				ColumnSpacing=1,RowSpacing=1,
				
			};
			//RowDefinition
			gGriglia2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
			// Two rows by two equal columns: net/gross on the first row and balance/down payment
			// on the second.
			gGriglia2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
			
			//ColumnDefinition
			gGriglia2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
			gGriglia2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) });
			
	

			// Bottoni Griglia 1
			
			// Button Dettaglio Partita
			string strAdm = AccountingEncash.Administrator != null ? AccountingEncash.Administrator.Code : "";
			// Falls back to 0 when no customer is attached, so the button data stays defined.
			int codeCus = Accounting.Customer != null ? Accounting.Customer.Code : 0;
			
			BtnDetPartita = new ImageButton(new ImageButtonItem { 
				                                      Text =  MasterDetail.App.BL.Get_LabelText(this,"LblDetPart", "Dettaglio Partita"),
				                                      dataSource =strAdm,
				                                      dataSource2  =codeCus,
				                                      IconImage = "Ico_Incassi_dettagliopartita.png"
			                                      });
			// Both branches leave dataSource as the administrator code or "", and dataSource2 as
			// the customer code, the same values the initializer set.
			if (AccountingEncash.Administrator != null) {
				BtnDetPartita.Item.dataSource = strAdm;
				BtnDetPartita.Item.dataSource2 = codeCus;
			} else {
				BtnDetPartita.Item.dataSource = "";
				BtnDetPartita.Item.dataSource2 = codeCus;
			}
			BtnDetPartita.Tapped +=BtnDetPartita_OnTapped;
			

			// Button Visualizza Documento 
			BtnVisDoc = new ImageButton(new ImageButtonItem { 
				                              Text =  MasterDetail.App.BL.Get_LabelText(this,"LblVisDoc", "Visualizza documento"),
				                              IconImage = "Ico_Incassi_visualizza_documento.png"
			                              }); 
			
			BtnVisDoc.Tapped +=BtnVisDoc_OnTapped;

			BtnNetto = new ImageButton(new ImageButtonItem { 
				                           IconImageOff = "ico_checkbutton_off.png",
				                           IconImage = "ico_checkbutton_on.png",
				                           Text = MasterDetail.App.BL.Get_LabelText(this,"LblNetto", "A Netto")
			                           }, true);
			
			BtnNetto.Tapped +=BtnNetto_Clicked;

			BtnLordo = new ImageButton(new ImageButtonItem { 
				                           IconImageOff = "ico_checkbutton_off.png",
				                           IconImage = "ico_checkbutton_on.png",
				                           Text = MasterDetail.App.BL.Get_LabelText(this,"LblLordo", "Lordo")
			                           }, true);
			
			BtnLordo.Tapped +=BtnLordo_Clicked;

			// Griglia 2

			BtnASaldo = new ImageButton(new ImageButtonItem { 
				                            IconImageOff = "ico_checkbutton_off.png",
				                            IconImage = "ico_checkbutton_on.png",
				                            Text = MasterDetail.App.BL.Get_LabelText(this,"LblASaldo", "A Saldo")
			                            }, true);
			BtnASaldo.Tapped +=BtnASaldo_Clicked;

			BtnInAcconto = new ImageButton(new ImageButtonItem { 
				                               IconImageOff = "ico_checkbutton_off.png",
				                               IconImage = "ico_checkbutton_on.png",
				                               Text = MasterDetail.App.BL.Get_LabelText(this,"LblInAcc", "In Acconto")
			                               }, true);
			// Must run after all four toggle buttons are created, because it sets their Checked
			// state from Partita and may rewrite its "-1" values.
			ColorButton();
			// Only an exact empty string gets the "0,00" default. Any other value, including null,
			// becomes the initial text.
			if (Partita.AmountDown_Temp == "") {
				txtAcconto = new TextBox(MasterDetail.App.BL.Get_LabelText(this,"LblAcc", "Acconto "),"0,00","",Color.White);
			} else {
				txtAcconto = new TextBox(MasterDetail.App.BL.Get_LabelText(this,"LblAc", "Acconto "),Partita.AmountDown_Temp,"",Color.White);
			}
			
			// Reads the value after ColorButton has run, so a stored "-1" has already become "0"
			// and the box is hidden.
			if (Partita.Pay_Type_DownBalance == "1") {
				txtAcconto.IsVisible =true;
			} else {
				txtAcconto.IsVisible =false;
			}
				
			// LBL 
			Label lblDesc = new Label
			{
				FontSize = 12,
				TextColor=Color.Black,
				Text=MasterDetail.App.BL.Get_LabelText(this,"lblDesc", "Selezionare il tipo di pagamento ")
			};
			StackLayout stackDesc;
			stackDesc = new StackLayout
			{
				BackgroundColor=Color.White,
				Padding=new Thickness(0,2),
				Children = { 
						lblDesc
					},
			};
			
			BtnInAcconto.Tapped +=BtnInAcconto_Clicked;

			gGriglia1.Children.Add(BtnDetPartita,0,0);
			
			gGriglia1.Children.Add(BtnVisDoc,1,0);

			gGriglia2.Children.Add(BtnNetto,0,0);
			gGriglia2.Children.Add(BtnLordo,1,0);
			gGriglia2.Children.Add(BtnASaldo,0,1);
			gGriglia2.Children.Add(BtnInAcconto,1,1);

			stackDettagli.Children.Add(stackPartita);
			stackDettagli.Children.Add(gGriglia1);
			stackDettagli.Children.Add(stackDesc);
			stackDettagli.Children.Add(gGriglia2);
			stackDettagli.Children.Add(txtAcconto);

			// Clears any existing StackLayout content before the page content is replaced further
			// down.
			if (scrollContent.Content is StackLayout)
			{
				((StackLayout)scrollContent.Content).Children.Clear();
			}
			// Menu items come from GetControlMenuItems. The tapped item's Operazione is cast back
			// to EnMenuIncassi_Note to pick the action.
			var controlBar = new Chiamata_ControlMenu(GetControlMenuItems ());
			controlBar.Tapped += async(sender, e) => 
			{
				EnMenuIncassi_Note enMenu =  (EnMenuIncassi_Note)e.Item.Operazione;
				switch (enMenu) {
				case EnMenuIncassi_Note.Annulla:
					pageModalBase.Close ();
					break;
				case EnMenuIncassi_Note.Salva:
					// Each failed check shows a message and returns without closing, so the user
					// can correct the choice.
					if (Partita.Pay_Type_NetGross == "-1") {
						await MasterDetail.App.displayConfirm (MasterDetail.App.BL.Get_LabelText(this,"MsgAlert", "Attenzione"),MasterDetail.App.BL.Get_LabelText(this,"MsgNetGros", "Selezionare Netto o Lordo") , "Cancel");
						return;
					}
					if (Partita.Pay_Type_DownBalance == "-1") {
						await MasterDetail.App.displayConfirm (MasterDetail.App.BL.Get_LabelText(this,"MsgAlertSald", "Attenzione"),MasterDetail.App.BL.Get_LabelText(this,"MsgSaldLor", "Selezionare Saldo o In Acconto"), "Cancel");
						return;
					}
					// Dots are stripped as thousands separators before sending, while the comma is
					// kept: "1.234,56" becomes "1234,56".
					string NumberAcc = txtAcconto.Text;
					if (NumberAcc.IndexOf ('.') != -1) {
						NumberAcc = NumberAcc.Replace (".","");
					}
			
					// The amount is validated only in down payment mode. Both checks look at the
					// raw box text, before the dots are removed.
					if (Partita.Pay_Type_DownBalance == "1") {
						if (txtAcconto.Text == "") {
							await MasterDetail.App.displayConfirm (MasterDetail.App.BL.Get_LabelText(this,"MsgAlertImp", "Attenzione"), MasterDetail.App.BL.Get_LabelText(this,"MsgImpAcc", "Inserire l'importo in acconto"), "Cancel");
							return;
						}
						if (!Control.IsNumeric.BoolIsNumeric (txtAcconto.Text)) {
							await MasterDetail.App.displayConfirm (MasterDetail.App.BL.Get_LabelText(this,"MsgAlertImp", "Attenzione"), MasterDetail.App.BL.Get_LabelText(this,"MsgContAcc", "Inserire un importo valido"), "Cancel");
							return;
						}
					}
					// Without an administrator, the literal string "null" is sent as the
					// administrator code. The same convention is used by the delete call.
					if (AccountingEncash.Administrator != null) {
						AccountingEncash = MasterDetail.App.BL.Client.client_Accounting.Get_Save_Accounting_Encashment_Item (Accounting.Customer.Code.ToString (), "", AccountingEncash.Administrator.Code,
							                   Partita.NumRif,Partita.DateRif,Partita.Pay_Type_NetGross,Partita.Pay_Type_DownBalance,NumberAcc,
							                   Partita.ResidualGrossAmount,Partita.ResidualNetAmount,Partita.ResidualWithholdingTax,"",
							                   Partita.CompanyCode);
					} else {
						AccountingEncash = MasterDetail.App.BL.Client.client_Accounting.Get_Save_Accounting_Encashment_Item (Accounting.Customer.Code.ToString (), "", "null",
							Partita.NumRif,Partita.DateRif,Partita.Pay_Type_NetGross,Partita.Pay_Type_DownBalance,NumberAcc,
							Partita.ResidualGrossAmount,Partita.ResidualNetAmount,Partita.ResidualWithholdingTax,"",
							Partita.CompanyCode);
					}
					// Searches the returned list for this page's customer and closes the modal
					// with that entry as the result. If no entry matches, nothing is closed and
					// the page stays open.
					foreach (var acc in AccountingEncash.Customers) {
						if (acc.Customer.Code == Accounting.Customer.Code) {
							pageModalBase.Close (acc);
						} 
					}
					break;
				case EnMenuIncassi_Note.Elimina:
					// A true result from the confirmation deletes the item's data and closes the
					// page. Otherwise the handler returns and the page stays open unchanged.
					if (await MasterDetail.App.displayConfirm ("", MasterDetail.App.BL.Get_LabelText (this, "MsgDele", "Vuoi eliminare i dati inseriti per la partita selezionata?"), MasterDetail.App.BL.Get_LabelText (this, "MsgDeleSi", "Si"), MasterDetail.App.BL.Get_LabelText (this, "MsgDeleNO", "No"))) {
						if (AccountingEncash.Administrator != null) {
							MasterDetail.App.BL.Client.client_Accounting.Delete_Accounting_Encashment_Item (Accounting.Customer.Code.ToString (),
								AccountingEncash.Administrator.Code, Partita.NumDoc, Partita.DateDoc,
								Partita.NumRif, Partita.DateRif,
								Partita.CompanyCode);
						} else {
							MasterDetail.App.BL.Client.client_Accounting.Delete_Accounting_Encashment_Item (Accounting.Customer.Code.ToString (),
								"null", Partita.NumDoc, Partita.DateDoc,
								Partita.NumRif, Partita.DateRif,
								Partita.CompanyCode);
						}
					
						// Closes with a null result, unlike Save, which passes the matching
						// customer entry.
						pageModalBase.Close (null);
					} else {
						return;
					}
					break;
				}
				return;
			};
			
			
			ControlBar.Children.Add(controlBar);
			
			// Replaces the scroll view's content with a padded, page-coloured StackLayout that
			// holds only stackDettagli.
			scrollContent.Content= new StackLayout {
				BackgroundColor=AppStyle.PageBG_color,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding=new Thickness(5,0,5,0),
				Children= { stackDettagli }
			};
			
			
		
		}
		/// <summary>
		/// Get the control menu items.
		/// </summary>
		/// <returns>The control menu items.</returns>
		public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
		{

			// The list order sets the order of the buttons in the bar. Each caption is looked up
			// by the enum name, with an Italian fallback.
			return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
			{
				new Chiamata_ControlMenu.Chiamata_ControlMenuItem(){ BackgroundColor=Color.Transparent, IconImage = "Ico_Annulla.png", Operazione=EnMenuIncassi_Note.Annulla, Text= MasterDetail.App.BL.Get_LabelText(this,EnMenuIncassi_Note.Annulla.ToString(), "Annulla")},
				new Chiamata_ControlMenu.Chiamata_ControlMenuItem(){ BackgroundColor=Color.Transparent, IconImage = "ico_menu_salva.png", Operazione=EnMenuIncassi_Note.Salva, Text= MasterDetail.App.BL.Get_LabelText(this,EnMenuIncassi_Note.Salva.ToString(), "Salva")},
				new Chiamata_ControlMenu.Chiamata_ControlMenuItem(){ BackgroundColor=Color.Transparent, IconImage = "ico_menu_elimina.png", Operazione=EnMenuIncassi_Note.Elimina, Text= MasterDetail.App.BL.Get_LabelText(this,EnMenuIncassi_Note.Elimina.ToString(), "Elimina")},
				

			};


		}

		void BtnVisDoc_OnTapped(object sender, ImageButtonEventArgs e)
		{
		}
		/// <summary>
		/// Closes this modal first, then opens the statement detail popup with the same list,
		/// customer and item. The new page's own modal handle is stored on it.
		/// </summary>
		void BtnDetPartita_OnTapped(object sender, ImageButtonEventArgs e)
		{
			pageModalBase.Close();
			var page = new Page_EstrattoConto_Dettaglio(GaltaZa.Model.EnTipo_EstrattoConto.Incassi, null, null, null, AccountingEncash, Accounting, Partita);
			page.pageModalBase = RootPage.NavigateToPopup(page);
		}
		/// <summary>
		/// Syncs the toggles from Partita. For "-1" it checks Netto and Saldo and writes "0" back,
		/// so the model matches what the buttons show. "0" and "1" only set the buttons, and any
		/// other value leaves them as created.
		/// </summary>
		void  ColorButton() {
			switch (Partita.Pay_Type_NetGross)
			{

			case "-1":
				BtnNetto.Checked = true;
				BtnLordo.Checked = false;
				Partita.Pay_Type_NetGross ="0";
				break;
			case "0":
				BtnNetto.Checked = true;
				BtnLordo.Checked = false;
				
				BtnLordo.BackgroundColor = Color.White;
				break;
			case "1":
				BtnNetto.Checked = false;
				BtnLordo.Checked = true;
				
				break;
			}
			switch (Partita.Pay_Type_DownBalance)
			{

			case "-1":
				BtnInAcconto.Checked = false;
				BtnASaldo.Checked = true;
				Partita.Pay_Type_DownBalance ="0";
				break;
			case "0":
				BtnInAcconto.Checked = false;
				BtnASaldo.Checked = true;
				break;
			case "1":
				BtnInAcconto.Checked = true;
				BtnASaldo.Checked = false;
				
				break;
			}

		}
		/// <summary>
		/// Marks down payment mode, unchecks Saldo and shows the amount box. The model becomes "1",
		/// so Save will require and validate an amount; the tapped button is then refreshed.
		/// </summary>
		void BtnInAcconto_Clicked(object sender, EventArgs e) 
		{
			ImageButton btn = (ImageButton)sender;
			btn.Checked = true;
			BtnASaldo.Checked = false;
			txtAcconto.IsVisible =true;
			Partita.Pay_Type_DownBalance = "1";
			
			btn.Refresh();
		}
		/// <summary>
		/// Hides the amount box and stores "0". Any text already typed stays in the box and is
		/// still sent on save.
		/// </summary>
		void BtnASaldo_Clicked(object sender, EventArgs e) 
		{
			txtAcconto.IsVisible =false;
			BtnInAcconto.Checked = false;
			BtnASaldo.Checked = true;
			Partita.Pay_Type_DownBalance = "0";
		}
		/// <summary>
		/// Sets gross: unchecks Netto, checks Lordo and stores "1" for the save call.
		/// </summary>
		void BtnLordo_Clicked(object sender, EventArgs e) 
		{
			BtnNetto.Checked = false;
			BtnLordo.Checked = true;
			Partita.Pay_Type_NetGross = "1";
		}
		/// <summary>
		/// Sets net: checks Netto, unchecks Lordo and stores "0" for the save call.
		/// </summary>
		void BtnNetto_Clicked(object sender, EventArgs e) 
		{
			BtnNetto.Checked = true;
			BtnLordo.Checked = false;
			Partita.Pay_Type_NetGross = "0";
		}

		
		
		/// <summary>
		/// Parameterless IPage entry point. It forwards to OnLoad with reload set to true.
		/// </summary>
		public void OnLoad()
		{
			OnLoad(true);
		}
		#endregion

	}

}
