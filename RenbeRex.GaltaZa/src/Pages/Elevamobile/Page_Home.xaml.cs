/*
 * Builds the home screen as a column of menu tiles, one for each feature area whose module flags
 * are enabled, and opens the matching page when a tile is tapped. Construction only sets the
 * title, the style and an empty layout. The tiles are created later by Load, reached through
 * OnLoad, which first passes pending DPI, NFC and notification work to the business layer.
 * GetMenuItems decides which tiles exist and their row order, and Load wraps them in a
 * HomePage_Menu inside scrollContent. Menu_Tapped maps the tapped tile's Operazione to a new page
 * and shows it through MasterDetail.RootPage. All labels and module flags come from
 * MasterDetail.App.BL.
 */
using System.Collections.Generic;
using Xamarin.Forms;

using AjModel = RenbeRex.GaltaZa.Model;
using AjBL = RenbeRex.GaltaZa.BL;
using AjDataModel = RenbeRex.GaltaZa.Data.DataModel;
using AjControl = RenbeRex.GaltaZa.Control;
using AjBase = RenbeRex.GaltaZa.Base;
using AjPages = RenbeRex.GaltaZa.Pages;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
	// ---------------------------------------------------------------------------------------------------------------------
	//  Classe 
	// --------------------------------------------------------------------------------------------------------------------- 
	public partial class Page_Home : ContentPage, AjBase.IPage
	{
		/// <summary>
		/// Only the page shell is set up here; the menu is not built until OnLoad or Load runs, so
		/// a freshly constructed page shows no tiles.
		/// </summary>
		public Page_Home()
		{
			InitializeComponent();
			Init();
		}
		/// <summary>
		/// OnLoad passes straight through to Load, so both entry points rebuild the menu in the
		/// same way.
		/// </summary>
		public void OnLoad()
		{
			Load();
		}
		#region "AjBase.IPage"
		/// <summary>
		/// Each call builds a fresh HomePage_Menu and replaces scrollContent's content, so repeated
		/// loads do not stack tiles, and the tiles reflect the module flags at the moment of the
		/// call.
		/// </summary>
		public void Load()
		{
			// When Execute_DPI_Call returns true, the rest is skipped: no intents are processed
			// and the menu is neither built nor refreshed, leaving whatever scrollContent held
			// before, which is nothing on a first load.
			if (!MasterDetail.App.BL.Execute_DPI_Call())
			{
				// The NFC, notification and splash-notification intents go to the business layer
				// in this order, before the menu is built; the true argument is passed to the
				// notification call as it stands.
				MasterDetail.App.BL.Execute_NFCIntent();
				MasterDetail.App.BL.Execute_NotificationIntent(true);
				MasterDetail.App.BL.Execute_NotificationSplashIntent();

				// MENU
				var menuData = GetMenuItems();
				menu = new AjControl.HomePage_Menu(menuData);
				// The handler is attached only to the new menu instance; any previous instance is
				// dropped from the layout, and its subscription is not removed here.
				menu.Tapped += Menu_Tapped;
				// AddContent
				scrollContent.Content = new StackLayout()
				{
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					Padding = new Thickness(5, 5, 5, 0),
					Children = {
						menu
					}
				};
			};
		}

		/// <summary>
		/// Sets the title from the label lookup, with "GaltaZa Home" passed as the default text,
		/// and applies the shared page style.
		/// </summary>
		public void Init()
		{
			Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "GaltaZa Home");
			Style = AjControl.AppStyle.PageStyle;

			// Content is the XAML's StackLayout named "Content", which hides the page's Content: this
			// sets that field only, and the page keeps the XAML layout holding scrollContent.
			Content = new StackLayout()
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = AjControl.AppStyle.PageBG_color
			};
		}
		#endregion

		/// <summary>
		/// Holds the most recently built menu; it stays null until Load has passed the DPI check at
		/// least once.
		/// </summary>
		public AjControl.HomePage_Menu menu { get; set; }

		/// <summary>
		/// Tiles are added in a fixed order, and each appears only when its pair of module flags is
		/// enabled; if no pair is enabled the list is empty and the menu gets no tiles.
		/// </summary>
		public List<AjControl.HomePage_Menu.HomePage_MenuItems> GetMenuItems()
		{
			var result = new List<AjControl.HomePage_Menu.HomePage_MenuItems>();

			// i counts only the tiles actually added, so rows stay contiguous: if just Chiamate
			// and Clienti are enabled they get rows 0 and 1, with no gap left by Amministratori.
			// Column is always 0, giving a single column.
			int i = 0;
			#region "Chiamate"
			// The label is looked up with the EnMenuHome member name as its key, so renaming a
			// member changes which label is fetched; the literal is passed as the fallback text.
			if ((MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.ELENCO_CHIAMATE)) &&
				(MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.TIPO_CHIAMATE)))
			{
				result.Add(new AjControl.HomePage_Menu.HomePage_MenuItems()
				{
					BackgroundColor = Color.FromHex("#14a5c2"),
					IconImage = "ico_home_chiamate.png",
					SubText = "",
					Column = 0, Row = i++, NavigateType = typeof(Page_ElencoChiamate),
					Operazione = AjModel.EnMenuHome.Chiamate,
					Text = MasterDetail.App.BL.Get_LabelText(this, AjModel.EnMenuHome.Chiamate.ToString(), "Chiamate")
				});
			};
			#endregion
			#region "Amministratori"
			if ((MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.ELENCO_ADMIN)) &&
				(MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.DETTAGLIO_ADMIN)))
			{
				result.Add(new AjControl.HomePage_Menu.HomePage_MenuItems()
				{
					BackgroundColor = Color.FromHex("#14a5c2"),
					IconImage = "ico_amministratori.png",
					SubText = "",
					Column = 0, Row = i++, NavigateType = typeof(AjBL.Pages.Elevapp.Page_ElencoAmministratori),
					Operazione = AjModel.EnMenuHome.ElencoAmministratori,
					Text = MasterDetail.App.BL.Get_LabelText(this, AjModel.EnMenuHome.ElencoAmministratori.ToString(), "Amministratori")
				});
			}
			#endregion
			#region "Clienti"
			if ((MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.ELENCO_CLIENTI)) &&
				(MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.DETTAGLIO_CLIENTI)))
			{
				result.Add(new AjControl.HomePage_Menu.HomePage_MenuItems()
				{
					BackgroundColor = Color.FromHex("#d2b403"),
					IconImage = "ico_customers.gif",
					SubText = "",
					Column = 0, Row = i++, NavigateType = typeof(AjBL.Pages.Elevapp.Page_ElencoClienti),
					Operazione = AjModel.EnMenuHome.ElencoClienti,
					Text = MasterDetail.App.BL.Get_LabelText(this, AjModel.EnMenuHome.ElencoClienti.ToString(), "Clienti")
				});
			}
			#endregion
			#region "Impianti"
			// Impianti needs either the list module or the search module, plus the detail module;
			// the single | evaluates both GetModule_Enable calls before combining them, unlike the
			// && used elsewhere.
			if ((MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.ELENCO_IMPIANTI) |
				(MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.RICERCA_IMPIANTI))) &&
				(MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.DETTAGLIO_IMPIANTI)))
			{
				result.Add(new AjControl.HomePage_Menu.HomePage_MenuItems()
				{
					BackgroundColor = Color.FromHex("#4E64D1"),
					IconImage = "ico_impianti.gif",
					SubText = "",
					Column = 0, Row = i++, NavigateType = typeof(AjBL.Pages.Elevapp.Page_ElencoImpianti),
					Operazione = AjModel.EnMenuHome.ElencoImpianti,
					Text = MasterDetail.App.BL.Get_LabelText(this, AjModel.EnMenuHome.ElencoImpianti.ToString(), "Impianti")
				});
			}
			#endregion
			#region "Montaggi"
			if ((MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.LISTA_MONTAGGI)) &&
				(MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.MONTAGGIO)))
			{
				result.Add(new AjControl.HomePage_Menu.HomePage_MenuItems()
				{
					BackgroundColor = Color.FromHex("#9d82c7"),
					IconImage = "ico_new_elevator.gif",
					SubText = "",
					Column = 0, Row = i++, NavigateType = typeof(Page_Montaggi),
					Operazione = AjModel.EnMenuHome.Montaggi,
					Text = MasterDetail.App.BL.Get_LabelText(this, AjModel.EnMenuHome.Montaggi.ToString(), "Montaggi")
				});
			}
			#endregion
			#region "Inventario Magazzino"
			if ((MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.LISTA_INVENTARIO)) &&
				(MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.INVENTARIO_MAGAZZINO)))
			{
				result.Add(new AjControl.HomePage_Menu.HomePage_MenuItems()
				{
					BackgroundColor = Color.FromHex("#19bf48"),
					IconImage = "ico_inventario.png",
					SubText = "",
					Column = 0, Row = i++, NavigateType = typeof(AjBL.Pages.Elevapp.Page_Inventario_Magazzino),
					Operazione = AjModel.EnMenuHome.Inventario,
					Text = MasterDetail.App.BL.Get_LabelText(this, AjModel.EnMenuHome.Inventario.ToString(), "Inventario")
				});
			}
			#endregion
			#region "Magazzini"
			if ((MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.GESTIONE_PRELIEVI)) &&
				(MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.VISUALIZZAZIONE_PRELIEVI)))
			{
				result.Add(new AjControl.HomePage_Menu.HomePage_MenuItems()
				{
					BackgroundColor = Color.FromHex("#f91c1c"),
					IconImage = "ico_menu_magazzino.gif",
					SubText = "",
					Column = 0, Row = i++, NavigateType = typeof(AjBL.Pages.Elevapp.Page_MagazzinoCausali),
					Operazione = AjModel.EnMenuHome.Magazzino,
					Text = MasterDetail.App.BL.Get_LabelText(this, AjModel.EnMenuHome.Magazzino.ToString(), "Magazzino")
				});
			}
			#endregion
			#region "Letture Idriche"
			if ((MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.LETTURE_IDRICHE)) &&
				(MasterDetail.App.BL.GetModule_Enable(AjDataModel.EnModulo.ELENCO_LETTURE_IDRICHE)))
			{
				// Menu_Tapped does not read NavigateType; it picks the destination from
				// Operazione, so tapping this tile opens Page_ElencoZone.
				result.Add(new AjControl.HomePage_Menu.HomePage_MenuItems()
				{
					BackgroundColor = Color.FromHex("#6b64ff"),
					IconImage = "ico_letture.gif",
					SubText = "",
					Column = 0, Row = i++, NavigateType = typeof(AjBL.Pages.Elevapp.Page_MagazzinoCausali),
					Operazione = AjModel.EnMenuHome.LettureIdriche,
					Text = MasterDetail.App.BL.Get_LabelText(this, AjModel.EnMenuHome.LettureIdriche.ToString(), "Letture Idriche")
				});
			}
			#endregion
			// The list is returned without further checks; its order and its Row values are the
			// ones assigned above.
			return result;
		}

		/// <summary>
		/// Switches on the tapped tile's Operazione, creates a new instance of the target page on
		/// every tap and hands it to MasterDetail.RootPage.NavigateTo; a value with no case does
		/// nothing.
		/// </summary>
		void Menu_Tapped(object sender, AjControl.HomePage_MenuEventArgs e)
		{
			var item = e.Home;
			// Operazione is cast to EnMenuHome, so it must hold a value that converts to that
			// enum; the tiles built in GetMenuItems set it from EnMenuHome members.
			var operazione = (AjModel.EnMenuHome)item.Operazione;
			switch (operazione)
			{
				//menu.item.chiamate
				case AjModel.EnMenuHome.Chiamate:
					// Every Chiamate variant opens the same Page_ElencoChiamate, built without
					// arguments, so the list page gets no indication of which variant was tapped.
					Page_ElencoChiamate pageChiamate = new Page_ElencoChiamate();
					MasterDetail.RootPage.NavigateTo(pageChiamate);
					break;
				//menu.item.accettate
				case AjModel.EnMenuHome.ChiamateAccettate:
					Page_ElencoChiamate pageChiamateAccettate = new Page_ElencoChiamate();
					MasterDetail.RootPage.NavigateTo(pageChiamateAccettate);
					break;
				//menu.item.assegnate
				case AjModel.EnMenuHome.ChiamateAssegnate:
					Page_ElencoChiamate pageChiamateAssegnate = new Page_ElencoChiamate();
					MasterDetail.RootPage.NavigateTo(pageChiamateAssegnate);
					break;
				//menu.item.chiuse
				case AjModel.EnMenuHome.ChiamateChiuse:
					Page_ElencoChiamate pageChiamateChiuse = new Page_ElencoChiamate();
					MasterDetail.RootPage.NavigateTo(pageChiamateChiuse);
					break;
				//menu.item.inesecuzione
				case AjModel.EnMenuHome.ChiamateInEsecuzione:
					Page_ElencoChiamate pageChiamateInEsecuzione = new Page_ElencoChiamate();
					MasterDetail.RootPage.NavigateTo(pageChiamateInEsecuzione);
					break;
				//menu.item.sospese
				case AjModel.EnMenuHome.ChiamateSospese:
					Page_ElencoChiamate pageChiamateSospese = new Page_ElencoChiamate();
					MasterDetail.RootPage.NavigateTo(pageChiamateSospese);
					break;
				case AjModel.EnMenuHome.ElencoAmministratori:
					AjBL.Pages.Elevapp.Page_ElencoAmministratori pageAdmin = new AjBL.Pages.Elevapp.Page_ElencoAmministratori();
					MasterDetail.RootPage.NavigateTo(pageAdmin);
					break;
				case AjModel.EnMenuHome.ElencoClienti:
					AjBL.Pages.Elevapp.Page_ElencoClienti pageClienti = new AjBL.Pages.Elevapp.Page_ElencoClienti();
					MasterDetail.RootPage.NavigateTo(pageClienti);
					break;
				case AjModel.EnMenuHome.ElencoImpianti:
					AjBL.Pages.Elevapp.Page_ElencoImpianti pageImpianti = new AjBL.Pages.Elevapp.Page_ElencoImpianti();
					MasterDetail.RootPage.NavigateTo(pageImpianti);
					break;
				case AjModel.EnMenuHome.Inventario:
					AjBL.Pages.Elevapp.Page_Inventario_Magazzino pageInventario = new AjBL.Pages.Elevapp.Page_Inventario_Magazzino();
					MasterDetail.RootPage.NavigateTo(pageInventario);
					break;
				case AjModel.EnMenuHome.Magazzino:
					AjBL.Pages.Elevapp.Page_MagazzinoCausali pageMagazzino = new AjBL.Pages.Elevapp.Page_MagazzinoCausali();
					MasterDetail.RootPage.NavigateTo(pageMagazzino);
					break;
				case AjModel.EnMenuHome.LettureIdriche:
					// This case is reached from the Letture Idriche tile, and its destination
					// lives in the LettureContatori pages rather than in the Elevapp ones.
					AjPages.LettureContatori.Page_ElencoZone pageLetture = new AjPages.LettureContatori.Page_ElencoZone();
					MasterDetail.RootPage.NavigateTo(pageLetture);
					break;
				case AjModel.EnMenuHome.Montaggi:
					// Page_Montaggi is resolved in this page's own namespace, as is
					// Page_ElencoChiamate above.
					Page_Montaggi pageMontaggi = new Page_Montaggi();
					MasterDetail.RootPage.NavigateTo(pageMontaggi);
					break;
			}
		}
	}
}
