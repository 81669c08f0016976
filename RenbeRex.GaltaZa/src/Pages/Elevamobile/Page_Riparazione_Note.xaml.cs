/*
 * Shows a modal page for adding a note to a repair and saving it by appending it to the repair's
 * existing note. The constructor stores the repair detail, and OnInit fills in the title and
 * subtitle and shows a loading placeholder. OnLoad then fetches the repair again by IdCommessa,
 * builds the existing-note label and an input box, and rebuilds the Salva menu. Saving sends the
 * joined text to client_Interventi, then reloads the page, so the label shows the stored note and
 * the box starts empty.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;


namespace RenbeRex.GaltaZa.Pages.Elevamobile
{

	public partial class Page_Riparazione_Note : ContentPage, IPageModal, IPage
	{
		/// <summary>
		/// Replaced by the freshly fetched detail on every OnLoad; only its IdCommessa is read to
		/// do that fetch, so the detail given to the constructor must carry it.
		/// </summary>
		public RiparazioneDetail Riparazione { get; set; }
		public Chiamata_Menu menu { get; set; }
		/// <summary>
		/// Must be assigned before OnInit runs, because OnInit writes subTitlePage through it.
		/// </summary>
		public ModalPage pageModalBase { get; set; }
        /// <summary>
        /// Recreated by every OnLoad, so Salva always reads the box currently on screen.
        /// </summary>
        public TextBox TxtNote { get; private set; }
        public Page_Riparazione_Note(RiparazioneDetail riparazioneDetail)
		{
			InitializeComponent();
			this.Riparazione = riparazioneDetail;

		}

		/// <summary>
		/// Installs a loading placeholder that stays until OnLoad replaces the scroll content.
		/// </summary>
		public void OnInit()
		{
			this.Style = AppStyle.PageStyle;
			this.Title = App.BL.Get_LabelText(this, "Title1", "AGGIUNTA NOTA RIPARAZIONE");
			pageModalBase.subTitlePage = Riparazione.Impianto.IndirizzoCompleto;
			this.scrollContent.BackgroundColor = AppStyle.PageBG_color;

			this.scrollContent.Content = new StackLayout
			{
				BackgroundColor = Color.Transparent,
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(5, 0, 5, 0),

				Children =
				{
					RootPage.InitLoading()
				}
			};
		}

        /// <summary>
        /// Forwards the reload flag to OnLoad.
        /// </summary>
        private void Page_Chiamata_Dettaglio_changeData(bool reload)
        {
            OnLoad(reload);
        }
        public void LoadControlMenu()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> item = GetControlMenuItems();

            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> lista = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            lista.AddRange(item);


            Chiamata_ControlMenu control = new Chiamata_ControlMenu(lista);
            // The item's Operazione is cast to EnOperazioniRIparazioniNote; only Salva triggers an
            // action, and any other value does nothing.
            control.Tapped += (sender, e) =>
            {
                EnOperazioniRIparazioniNote operazione = (EnOperazioniRIparazioniNote)e.Item.Operazione;

                switch (operazione)
                {
                    case EnOperazioniRIparazioniNote.Salva:
                        Salva();
                        break;
                }
                return;

            }


            ;
            // Cleared first so that repeated OnLoad calls leave a single menu in the bar.
            this.ControlBar.Children.Clear();

            this.ControlBar.Children.Add(control);
        }

        void Salva()
        {
            // An empty box sends nothing and leaves the page as it is.
            if (TxtNote.Text != "")
            {
                if (!string.IsNullOrEmpty(Riparazione.Note))
                {
                   // The new text goes on its own line after the stored note, e.g. "Cavo
                   // sostituito" plus "Test ok" gives "Cavo sostituito\nTest ok"; the whole joined
                   // string is what gets sent.
                   string  Note = Riparazione.Note + "\n" +  TxtNote.Text;
                    App.BL.Client.client_Interventi.Set_Riparazioni_Note_Aggiungi(Riparazione.CompanyCode, Riparazione.IdCommessa, Note);
                    // Goes through the close handler, which reloads the repair, so the label shows
                    // the saved note and a new empty box replaces the old one.
                    PageModalBase_OnClose(null, true, null);

                }
                else
                {
                    // With no stored note, the typed text alone is sent.
                    App.BL.Client.client_Interventi.Set_Riparazioni_Note_Aggiungi(Riparazione.CompanyCode, Riparazione.IdCommessa, TxtNote.Text);
                    PageModalBase_OnClose(null, true, null);

                }
               
            }
        }

        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> item = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            item.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
            {
                BackgroundColor = Color.Transparent,
                IconImage = string.Format("ico_menu_salva.png"),
                Operazione = EnOperazioniRIparazioniNote.Salva,
                Text = App.BL.Get_LabelText(this, EnOperazioniRIparazioniNote.Salva.ToString(), "Salva"),
            });
            return item;
        }

        public void OnLoad()
		{
			OnLoad(true);
		}

		public void OnLoad(bool reload)
		{
            // The fetch runs whatever value reload has; the second argument is passed as an empty
            // string.
            Riparazione = App.BL.Client.client_Interventi.Get_RiparazioneDetail(Riparazione.IdCommessa, "");


            // TxtNote is assigned inside the initializer, so the field points at the box that is
            // placed on screen.
            var StackImpianto = new StackLayout
			{
				Children =
				{
					new LabelValue_Detail("Note riparazione", this.Riparazione.Note,"Riparazione_Nota",this),
                    (TxtNote = new TextBox(App.BL.Get_LabelText(this, "TxtNote", "Nota da aggiungere"),"","",Color.Gray))
				},
			
					
				
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
            
            TxtNote.HorizontalOptions = LayoutOptions.FillAndExpand;
            TxtNote.VerticalOptions = LayoutOptions.FillAndExpand;
          


            // Tries to empty the current stack; if that throws, an empty stack is put in its
            // place. The next step replaces the content in either case.
            if (this.scrollContent.Content is StackLayout)
			{
				try
				{
					((StackLayout)this.scrollContent.Content).Children.Clear();

				}
				catch
				{
					this.scrollContent.Content = new StackLayout
					{
						BackgroundColor = Color.Transparent,
						Orientation = StackOrientation.Vertical,
						VerticalOptions = LayoutOptions.FillAndExpand,
						HorizontalOptions = LayoutOptions.FillAndExpand,
						Padding = new Thickness(5, 0, 5, 0),

					};
				}

			}

			this.scrollContent.Content = new StackLayout
			{
				BackgroundColor = AppStyle.PageBG_color,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Padding = new Thickness(5, 0, 5, 0),
				Children =
				{
					StackImpianto,
				}
			};

			// Rebuilt on each load along with the content.
			this.LoadControlMenu();

		}
        /// <summary>
        /// Its parameters are not read; it only reloads the page.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, System.Action callback)
        {
            OnLoad(true);
        }
     
    }



}
