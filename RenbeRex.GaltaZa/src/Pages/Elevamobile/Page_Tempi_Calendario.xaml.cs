/*
 * Shows a month calendar of the selected user's recorded time, with each day carrying its total,
 * and a menu bar that leads to the activity list. The constructor fills the page with a loading
 * placeholder. OnLoad then builds the day list for the current month, creates the calendar over it
 * and wires its day and month events. Changing month rebuilds the list for the new month and hands
 * it to the same calendar, and tapping a day opens that day's activities as a popup. elencoGiorni
 * is shared state that Calendar_Calculator replaces each time it runs.
 */
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using static RenbeRex.GaltaZa.Control.Chiamata_ControlMenu;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ZenteniaMobile.Model;
using ImageCircle.Forms.Plugin.Abstractions;
using Plugin.DeviceInfo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Page = Xamarin.Forms.Page;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Tempi_Calendario : ContentPage, IPage
    {
        private ModalPage ModalPage { get; set; }
       
        /// <summary>
        /// Per-day totals for the month being shown. Calendar_Calculator rebuilds this list from
        /// scratch each time.
        /// </summary>
        private List<Calendar_DataSource> elencoGiorni;
        private Calendar calendar;
 

        public Page_Tempi_Calendario()
        {
            
					InitializeComponent();
          Init();
        }

				

        public void Init()
        {
					 this.Style = AppStyle.PageStyle;
					 this.Title = App.BL.Get_LabelText(this, "Title", @"Tempi");
					
					
					// The XAML content gets the page background and is then replaced by a layout
					// that holds only the shared loading placeholder.
					this.Content.BackgroundColor = AppStyle.PageBG_color;
					this.Content = new StackLayout
					{
					BackgroundColor = Color.Transparent,
					Orientation = StackOrientation.Vertical,
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness(5, 0, 5, 0),
					Children =
						{
							RootPage.InitLoading(),
						},
					};

        }

     
        /// <summary>
        /// Ottiene gli elementi disponibili nel controllo menu
        /// </summary>
        /// <returns></returns>
        public List<Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            // Only two entries are offered, and the calendar entry is created disabled.
            return new List<Chiamata_ControlMenuItem>(){

							new Chiamata_ControlMenuItem(){Operazione = EnOperazioniTempi.ElencoAttivita,BackgroundColor = Color.Transparent,IconImage = "ico_elenco_attivita.png" ,Text = App.BL.Get_LabelText(this, EnOperazioniTempi.ElencoAttivita.ToString(), @"Tempi")},
							new Chiamata_ControlMenuItem(){Operazione=EnOperazioniTempi.Calendario,BackgroundColor = Color.Transparent,IconImage = "ico_calendar.png" , Text = App.BL.Get_LabelText(this, EnOperazioniTempi.Calendario.ToString(), @"Calendario"),Enabled = false}
            };

        }

        public void LoadControlMenu()
        {
            Chiamata_ControlMenu menu = new Chiamata_ControlMenu(this.GetControlMenuItems());

            menu.Tapped += (sender, e) =>
            {
                // The tapped item's Operazione is cast back to EnOperazioniTempi. Values that have
                // no case here do nothing.
                switch ((EnOperazioniTempi)e.Item.Operazione)
                {
                    case EnOperazioniTempi.Aggiungi:
                        this.Aggiungi();
                        break;
                    case EnOperazioniTempi.Calendario:
                        this.Calendario();
                        break;
                    case EnOperazioniTempi.ElencoAttivita:
                        this.ElencoAttivita();
                        break;
                }
            };

            // Clearing the bar first keeps repeated loads from stacking several menus in it.
            ControlBar.Children.Clear();
            ControlBar.Children.Add(menu);
        }

        
        #region ControlMenuActions
        private void Aggiungi() { }
        private void Calendario() { }
        /// <summary>
        /// Navigate versò elenco attività
        /// </summary>
        private void ElencoAttivita()
        {
					RootPage.NavigateTo(new Page_Tempi_Elenco());
         }
        #endregion
        public void OnLoad()
        {
            OnLoad(true);

        }
 
        public void OnLoad(bool reload)
        {
          // Fills elencoGiorni for the current month before the calendar is created, because the
          // calendar takes the list in its constructor.
          Calendar_Calculator(DateTime.Now);

          calendar = new Calendar(elencoGiorni);
					calendar.HorizontalOptions = LayoutOptions.FillAndExpand;
					calendar.VerticalOptions = LayoutOptions.FillAndExpand;
          calendar.SelectedDay -= Calendar_SelectedDay;
          calendar.SelectedDay += Calendar_SelectedDay;
          calendar.ChangedMonth -= Calendar_ChangedMonth;
          calendar.ChangedMonth += Calendar_ChangedMonth;


			scrollContent.Content = new StackLayout
			{
				BackgroundColor = AppStyle.PageBG_color,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Padding = new Thickness(5, 0, 5, 0),
				Children = {
                              calendar,
						},
			};

			// The menu is rebuilt on every load, after the calendar content has been set.
			this.LoadControlMenu();
		}


        /// <summary>
        /// The new list is assigned to DataSource, so the existing calendar and its handlers are
        /// kept rather than recreated.
        /// </summary>
        private void Calendar_ChangedMonth(DateTime day, object datasource)
        {
            this.Calendar_Calculator(day);
            calendar.DataSource = this.elencoGiorni;
        }

        /// <summary>
        /// Asks once for the month's entries, then makes one more request for each returned entry
        /// to get that day's total. A month with 20 entries therefore costs 21 calls. Each total is
        /// stored as text next to the entry's date.
        /// </summary>
        private void Calendar_Calculator(DateTime date)
        {
            this.elencoGiorni = new List<Calendar_DataSource>();

            List<TempiRisorse> temporary = App.BL.Client.client_TempiRisorsa.Get_TotTempiMese(App.BL.UtenteSelezionato, date);

            foreach (var item in temporary)
            {
                int totTempiGiorno = App.BL.Client.client_TempiRisorsa.Get_TotTempiSingoloGiorno(App.BL.UtenteSelezionato, item.Data);

                Calendar_DataSource tmp = new Calendar_DataSource(totTempiGiorno.ToString(), item.Data);
                this.elencoGiorni.Add(tmp);

            }

        }

        private void Calendar_SelectedDay(DateTime day)
        {
            // Opens the chosen day's activity list as a popup over this page.
            RootPage.NavigateToPopup(new Page_Tempi_Elenco_Attività(day),false);
        }



    }
}
