/*
 * Builds the user profile page from several parts: a control menu bar, a round profile picture,
 * the username, and, when its module is enabled, a search box for choosing the unloading
 * warehouse. OnInit loads the warehouse list once into ListaMagazzini. The search box's binding
 * handler turns that list into choices, and its selection handler saves the chosen Code as a
 * device parameter. OnInit reads that parameter back on the next load to show the current choice.
 * Taps on the menu are routed through a switch, and the camera item hands SavePhoto to TakePhoto
 * as its callback.
 */
using ImageCircle.Forms.Plugin.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ElevApp.Model;

namespace RenbeRex.GaltaZa.Pages
{
	public partial class Page_Utente : ContentPage, Base.IPage, Base.IPageModal
	{
		TapGestureRecognizer tapGestureRecognizer;
		CircleImage imgUser;
		AbsoluteLayout peakLayout;
		public ModalPage pageModalBase { get; set; }
		/// <summary>
		/// Multiplies the header height, so with the value 1 the header is 150 units tall.
		/// </summary>
		double aspect = 1;
		/// <summary>
		/// Set once in OnInit, then read on every call to the search box's binding handler.
		/// </summary>
		List<AppMag.Model.Magazzini> ListaMagazzini;

        TextBoxSearch SeachMagazzinoPerScarico;

        public Picker SceltaCaricaImmagine
		{
			get;
			private set;
		}

		public StackLayout StackContent {
			get;
			private set;
		}

		#region Page Event

		public Page_Utente()
		{
			// InitializeComponent must run before OnLoad, because OnInit writes into the
			// XAML-defined ControlBar and scrollContent.
			InitializeComponent();
			this.Title = MasterDetail.App.GetTitle("Utente");
			this.Style = AppStyle.PageStyle;
			OnLoad();
		}

		public void OnLoad()
		{
			OnInit();
		}

		#endregion

		#region Method

		public void LoadControlMenu()
		{
			var ControlBarItems = new Chiamata_ControlMenu(GetControlMenuItems());
			// Removing the handler before adding it keeps the handler subscribed exactly once.
			ControlBarItems.Tapped -= _ControlMenu_Tapped;
			ControlBarItems.Tapped += _ControlMenu_Tapped;
			// Add the controls.
			ControlBar.Children.Clear();
			ControlBar.Children.Add(ControlBarItems);
		}


		public void OnInit()
		{
			LoadControlMenu();
			imgUser = new CircleImage
			{
				Source = App.FileImageSource("user_profile_blank.png"),
				HeightRequest = 100,
				WidthRequest = 100,
				BorderColor = Color.White,
				BorderThickness = 2,
				Aspect = Aspect.AspectFill
			};
			AbsoluteLayout.SetLayoutFlags(imgUser, Xamarin.Forms.AbsoluteLayoutFlags.PositionProportional);

			peakLayout = new AbsoluteLayout()
			{
				HeightRequest = 150 * aspect,
				BackgroundColor = Color.Transparent,
			};

			if (App.BL.UtenteLoggato.Image != null)
			{
				// The factory builds a new MemoryStream over the stored bytes each time it is
				// invoked, so the image can be loaded again without reusing a stream that was
				// already read.
				imgUser.Source = ImageSource.FromStream(() =>
				   {
					   return new System.IO.MemoryStream(App.BL.UtenteLoggato.Image);
				   });
			}
			else
			{
				imgUser.Source = App.FileImageSource("user_profile_blank.png");
			};

            /* Magazzini utilizzabili */
            ListaMagazzini = App.BL.Client.client_Products.Get_Magazzino(true,true);
            // A missing parameter becomes "", which skips the lookup and leaves the box empty.
            var ValueMagScarico = App.BL.Get_DeviceParameter(EnDeviceParameter.MagazzinoPerScarico, EnDeviceParameterFuncion.Utente) ?? "";
            var TextMagScarico = "";
            if (!string.IsNullOrEmpty(ValueMagScarico))
            {
                // The stored value is compared as an integer against each Code, the same form the
                // selection handler saves with Code.ToString(). If no warehouse matches, the text
                // stays empty. For example, "12" matching Code 12 with description "Centrale"
                // gives "12 Centrale".
                var Mag = this.ListaMagazzini.Where(M => M.Code == Convert.ToInt32(ValueMagScarico)).FirstOrDefault();
                if (Mag == null)
                    TextMagScarico = "";
                else
                    TextMagScarico = Mag.Code + " " + Mag.Description;
            }

            // The box starts with TextMagScarico as its text, and its choices come from the
            // binding handler subscribed below.
            SeachMagazzinoPerScarico = new TextBoxSearch(true, App.BL.Get_LabelText(this, "Utente_MagazzinoScarico", "Magazzino per scarico"), TextMagScarico, "Utente_MagazzinoScarico", App.BL.Get_LabelText(this, "Utente_MagazzinoScarico_Title", "Magazzino per scarico"), true, false);
            SeachMagazzinoPerScarico.binding += SeachMagazzinoPerScarico_binding;
            SeachMagazzinoPerScarico.selectedItem += SeachMagazzinoPerScarico_selectedItem;

            peakLayout.Children.Add(imgUser, new Point(0.05, 0.2));

            var Info = new LabelValue_Detail("Risorsa", App.BL.UtenteLoggato.Username, "LblNomeUtente", this);
            var StackConteiner = new StackLayout 
                {
                   BackgroundColor = Color.White,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        peakLayout, 
						Info,
                    }
                };

            // The search box and its handlers are created in every case, but the box only appears
            // on the page when this module is enabled.
            if (App.BL.GetModule_Enable(GaltaZa.Data.DataModel.EnModulo.UtenteMagazzinoPerScarico))
            { 
                StackConteiner.Children.Add(SeachMagazzinoPerScarico);
            }


            scrollContent.Content = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = 
                {
                   StackConteiner
                }
            }; 
		}

        /* seleziona un magazzino per lo scarico */
        private void SeachMagazzinoPerScarico_selectedItem(BL.Model.PageSearch_ListItem item, object source)
        {
            // Shows the item text in the form "Code-Description". After a reload, OnInit shows the
            // same choice as "Code Description", with a space instead.
            SeachMagazzinoPerScarico.Text = item.Text;
            App.BL.Set_DeviceParameter(EnDeviceParameter.MagazzinoPerScarico, item.Value, EnDeviceParameterFuncion.Utente);
        }

        /* carica i magazzini in memoria */
        List<BL.Model.PageSearch_ListItem> SeachMagazzinoPerScarico_binding(string text)
        {
            // The text argument is not used, so every call returns the full warehouse list.
            List<BL.Model.PageSearch_ListItem> lis = new List<BL.Model.PageSearch_ListItem>();

            foreach (var Item in ListaMagazzini)
            {
                lis.Add(new BL.Model.PageSearch_ListItem() { Source = Item, Text = Item.Code + "-" + Item.Description, Value = Item.Code.ToString() });
            }
            return lis;
        }

        void _ControlMenu_Tapped(object sender, Chiamata_ControlMenuEventArgs e)
		{
			// Operazione is cast to EnUtente. Only the camera operation leads to a call; every
			// other value just ends the switch.
			switch ((Model.EnUtente)e.Item.Operazione)
			{
				case GaltaZa.Model.EnUtente.CambiaImmagineFotocamere:
					DaFotocamera();
					break;
				case GaltaZa.Model.EnUtente.CambiaImmagineDaGalleria:
				case Model.EnUtente.Firma:
					break;
				default:
					break;
			}

		}

		void DaFotocamera()
		{
			// SavePhoto is passed as the callback that receives the photo data.
			App.BL.SystemUtility.TakePhoto(SavePhoto);
		}

		public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
		{
			// Three items, in the order gallery, camera, signature. Each label is looked up under
			// its enum name, with an Italian default text.
			return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
			   {
					new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
					{
						BackgroundColor = Color.Transparent,
						IconImage = "ico_menu_galleria.png",
						Operazione = Model.EnUtente.CambiaImmagineDaGalleria,
						Text = App.BL.Get_LabelText(this, Model.EnUtente.CambiaImmagineDaGalleria.ToString(), "Cambia immagine da galleria")
					},
					new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
					{
						BackgroundColor = Color.Transparent,
						IconImage = "ico_menu_fotocamera.png",
						Operazione = Model.EnUtente.CambiaImmagineFotocamere,
						Text = App.BL.Get_LabelText(this, Model.EnUtente.CambiaImmagineFotocamere.ToString(), "Cambia immagine da fotocamera"),
					},
                    new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
					{
						BackgroundColor = Color.Transparent,
						IconImage = "ico_bg_firma.png",
						Operazione = Model.EnUtente.Firma,
						Text = App.BL.Get_LabelText(this, Model.EnUtente.Firma.ToString(), "Firma"),
					}
			   };
		}

        private void SavePhoto(object data)
        {
            
        }





		#endregion

	}
}
