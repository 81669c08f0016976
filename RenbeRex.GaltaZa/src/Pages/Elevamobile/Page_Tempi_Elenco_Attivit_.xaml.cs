/*
 * Shows the time entries (TempiRisorse) of the selected user, either for one calendar day or for
 * the call, maintenance visit or job the page was built for. The host is expected to call OnInit
 * first, which picks the mode and creates the list, and then OnLoad, which fetches the entries,
 * builds the date header and, on the first load, the previous/next day menu. Moving to another day
 * closes this modal and opens a fresh page for the new date. Tapping an editable entry of today
 * opens an edit popup, and closing that popup reloads the list.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using GaltaZa.Client.BL.Client;
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;
using Calendar = System.Globalization.Calendar;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page_Tempi_Elenco_Attività : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// Inputs for the intervention mode; Get_ElencoTempi_interventi queries by whichever of
        /// Chiamata, VisitaManutenzione or IDCommessa is set.
        /// </summary>
        ChiamataDetail Chiamata { get; set; }
        VisitaManutenzioneDetail VisitaManutenzione { get; set; }
        VisitaIspettivaDetail VisitaIspettivaDetail { get; set; }
        string IDCommessa { get; set; }
      

        /// <summary>
        /// True when the page was built without a day, so entries come from the intervention query
        /// and no day navigation menu is shown.
        /// </summary>
        bool AttivitaDaChiamate = false;
        /// <summary>
        /// Must run before OnLoad, because it creates viewList and makes sure Day has a value that
        /// OnLoad reads through Day.Value.
        /// </summary>
        public void OnInit()
        {
            Style = AppStyle.PageStyle;

            // A null Day at this point means one of the non-date constructors was used; Day then
            // becomes the current time and only labels the header.
            if (Day == null)
            {
                AttivitaDaChiamate = true;
                Day = DateTime.Now;

            }
            else { AttivitaDaChiamate = false; }


            // The list is created here but filled and placed on screen only in OnLoad.
            viewList = new ListView()

            {
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(Control_ElencoTempi)),

            };

            Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "Tempi");
            // Any exception while showing the loading placeholder is swallowed, so the page then
            // has no placeholder until OnLoad replaces the content.
            try
            {
                scrollContent.BackgroundColor = AppStyle.PageBG_color;
                scrollContent.Content = new StackLayout
                {

                    BackgroundColor = Color.Transparent,
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),

                    Children =
                        {
                            RootPage.InitLoading(),
                        }
                };
            }
            catch { }

        }
        public void LoadControlMenu()
        {
            // The day navigation buttons are added only in day mode.
            if (!AttivitaDaChiamate)
            {
                Control.Chiamata_ControlMenu MenuQuanelix = new Control.Chiamata_ControlMenu(GetControlMenuItems());
                MenuQuanelix.Tapped += (object sender, Chiamata_ControlMenuEventArgs e) => 
                {
                    // Operazione holds an EnOperazioniTempi value, set in GetControlMenuItems, so
                    // it is cast back to pick the action.
                    switch ((EnOperazioniTempi)e.Item.Operazione)
                    {
                        case EnOperazioniTempi.GiornoPrecedente:
                            GiornoPrecedente();
                            break;
                        case EnOperazioniTempi.GiornoSuccessivo:
                            GiornoSuccessivo();
                            break;
                        case EnOperazioniTempi.Modifica:
                            Modifica();
                            break;
                    }
                };
                ControlBar.Children.Add(MenuQuanelix);
            }
        }

        void Modifica()
        {

        }

        /// <summary>
        /// Works out the day before Day, then closes this modal so that PageModalBase_OnClose opens
        /// a new page for that date.
        /// </summary>
        void GiornoPrecedente()
        {
            int giorno = Day.Value.Day;
            int anno = Day.Value.Year;
            int mese = Day.Value.Month;
            Calendar cal = CultureInfo.InvariantCulture.Calendar;
            // Away from the first of the month only the day number drops, e.g. 15 March 2024
            // becomes 14 March 2024.
            if (giorno != 1)
                giorno = (int)giorno - 1;
            else
            {
                // On 1 January the result is the last day of December of the previous year, e.g. 1
                // Jan 2024 becomes 31 Dec 2023.
                if (Day.Value.Month == 1)
                {
                    // se mese uguale è gennaio, vado al mese precedente riferito all'anno corrente
                    mese = 12;
                    anno = (int)anno - 1;
                    giorno = cal.GetDaysInMonth(anno, mese);
                }
                else
                {
                    // Any other first of the month goes to the last day of the previous month,
                    // e.g. 1 March 2024 gives GetDaysInMonth(2024, 2) = 29, so 29 Feb 2024.
                    mese = mese - 1;
                    giorno = cal.GetDaysInMonth(anno, mese);
                }
                if (mese > 12)
                {
                    mese = 1;
                    anno = anno - 1;
                }
            }


            // Day holds the new date from here on, and the close handler reads it.
            Day = new DateTime(anno, mese, giorno);
            Day.Value.AddDays(giorno);
            Day.Value.AddMonths(mese);
            Day.Value.AddYears(anno);
            // The handler is attached before Close so that closing this page opens the page for
            // the new date.
            pageModalBase.OnClose += PageModalBase_OnClose;
            pageModalBase.Close();
        }

        /// <summary>
        /// Works out the day after Day in the same way as GiornoPrecedente, then closes this modal,
        /// passing the new Day and true to Close.
        /// </summary>
        void GiornoSuccessivo()
        {
            int giorno = Day.Value.Day;
            int anno = Day.Value.Year;
            int mese = Day.Value.Month;
            Calendar cal = CultureInfo.InvariantCulture.Calendar;
            // Compares with the real month length, so 28 Feb 2023 becomes 1 March 2023 while 28
            // Feb 2024 becomes 29 Feb 2024.
            if (giorno != cal.GetDaysInMonth(Day.Value.Year, Day.Value.Month))
            {
                giorno++;
            }
            else
            {
                // After the last day of the month the result is the first of the next month, and
                // December rolls into the next year, e.g. 31 Dec 2023 becomes 1 Jan 2024.
                giorno = 1;
                mese = mese + 1;
                if (mese > 12)
                {
                    mese = 1;
                    anno = anno + 1;
                }
            }


            Day = new DateTime(anno, mese, giorno);
            Day.Value.AddDays(giorno);
            Day.Value.AddMonths(mese);
            Day.Value.AddYears(anno);
            pageModalBase.OnClose += PageModalBase_OnClose;
            pageModalBase.Close(Day, true);
        }

        /// <summary>
        /// Runs on the page being closed and reads its Day, which GiornoPrecedente or
        /// GiornoSuccessivo has already moved to the new date.
        /// </summary>
        private void PageModalBase_OnClose(object paramReturn, bool saved, Action callback)
        {
            RootPage.NavigateToPopup(new Page_Tempi_Elenco_Attività(Day.Value), false);
        }

        /// <summary>
        /// Builds the menu entries for LoadControlMenu, with labels from App.BL.Get_LabelText and
        /// the given texts as fallbacks.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            var voci = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>() {
                    new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_Calendar_giorno_precedente.png",
                        Operazione = EnOperazioniTempi.GiornoPrecedente,
                        Text = App.BL.Get_LabelText(this,EnOperazioniTempi.GiornoPrecedente.ToString(),"PRECEDENTE")
                    },
                    new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_Calendar_giorno_successivo.png",
                        Operazione = EnOperazioniTempi.GiornoSuccessivo,
                        Text = App.BL.Get_LabelText(this,EnOperazioniTempi.GiornoSuccessivo.ToString(),"SUCCESSIVO")
                    }
            };
            ;


            return voci;
        }
        /// <summary>
        /// reload is false only on the first load, so the menu is added once; save decides whether
        /// the entries are fetched again.
        /// </summary>
        public void OnLoad(bool reload,bool save)
        {
            // Detaching before attaching keeps a single ItemTapped handler even though OnLoad runs
            // again after each edit.
            viewList.ItemTapped -= ViewList_ItemTapped;
            viewList.ItemTapped += ViewList_ItemTapped;

          
            // When save is false the list keeps its current items and only the header and layout
            // are rebuilt.
            if (save)
            {
                if (AttivitaDaChiamate)
                    viewList.ItemsSource = Get_ElencoTempi_interventi();

                else
                    viewList.ItemsSource = Get_ElencoTempi();
            }
            // Name of the culture used below for the weekday and month names.
            var CultureInfo = Get_CulutureInfo();





            const double HeightData = 25;
            const double SizelblData = 100;
            const double BottomPadding = 5;
            const double TopPadding = 3;
            TitleAbsolute = new AbsoluteLayout();
            TitleAbsolute.BackgroundColor = AppStyle.PageBG_color;

            // For 14 March 2024 with language 1 the header shows the weekday name, "14 marzo" and
            // 2024.
            var nameMonth = Day.Value.Date.ToString("MMMM",new CultureInfo(CultureInfo));
            var nameYear = Day.Value.Date.Year;
            var nameDay = Day.Value.Date.ToString("dddd", new CultureInfo(CultureInfo));

            var lblMese = new Label
            {
                Text = Day.Value.Date.Day.ToString() + " " + nameMonth,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.Black
            };
            var lblGiorno = new Label
            {
                Text = nameDay,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            var lblAnno = new Label
            {
                Text = nameYear.ToString(),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                TextColor = Color.Black,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };

            // Positions are proportional and sizes are absolute (100 by 25): the year sits at the
            // right edge, the weekday at the left edge, and day plus month in a 150-wide box at
            // the top centre.
            AbsoluteLayout.SetLayoutBounds(lblAnno, new Rectangle(1, 0.5, SizelblData, HeightData));
            AbsoluteLayout.SetLayoutFlags(lblAnno, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(lblGiorno, new Rectangle(0, 0.5, SizelblData, HeightData));
            AbsoluteLayout.SetLayoutFlags(lblGiorno, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(lblMese, new Rectangle(0.5, 0, 150, HeightData));
            AbsoluteLayout.SetLayoutFlags(lblMese, AbsoluteLayoutFlags.PositionProportional);

            TitleAbsolute.Children.Add(lblGiorno);
            TitleAbsolute.Children.Add(lblMese);
            TitleAbsolute.Children.Add(lblAnno);
            TitleAbsolute.Padding = new Thickness(TopPadding, TopPadding, TopPadding, BottomPadding);

            // The black background with 1 to 2 units of padding shows as a thin border around the
            // header.
            var headerdising = new StackLayout
            {
                BackgroundColor = Color.Black,
                Spacing = 3,
                Padding = new Thickness(1, 1, 1, 2),
                Children = {
                    TitleAbsolute
                    }
            };

            var listHeader = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = {
                    headerdising,  viewList
                }

            };

            // Replaces the loading placeholder set in OnInit with the header and the list.
            scrollContent.Content = new StackLayout
            {

                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { listHeader }
            };

            if (!reload)
                LoadControlMenu();
        }
        /// <summary>
        /// App.BL.CurrentLanguage 1 gives Italian and 2 gives British English; any other value
        /// returns an empty name.
        /// </summary>
        private string Get_CulutureInfo()
        {
          switch(App.BL.CurrentLanguage)
            {
                case 1:
                    return "it-IT";
                case 2:
                    return "en-GB";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Items come from the TempiRisorse lists, so the cast holds, and t.Data is expected to
        /// have a value.
        /// </summary>
        private void ViewList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            TempiRisorse t = ((TempiRisorse)e.Item);

            // Only entries dated today that are not linked to a visit, maintenance visit, repair
            // or call, and whose TaIndex is not one of those four codes, can be edited here.
            if ((t.Data.Value.Date == DateTime.Now.Date) 
                && t.Visita == null 
                && t.VisitaManutenzione == null
                && t.Riparazione == null
                && t.Chiamata == null  
                && t.AttivitaEAssenze.TaIndex != "CHIAM" 
                && t.AttivitaEAssenze.TaIndex != "VISMA"
                && t.AttivitaEAssenze.TaIndex != "ASSVI"
                && t.AttivitaEAssenze.TaIndex != "RIPAR")
            {
                var s = new RenbeRex.GaltaZa.BL.Pages.Elevamobile.Page_Tempi_Modifica(t);
           
               
                var modalModifica = RootPage.NavigateToPopup(s);
                RootPage.NavigateToPopup(modalModifica);
                // Detaching first stops repeated taps from adding the reload handler more than
                // once.
                modalModifica.OnClose -= PageModalBase_OnClose1;
                modalModifica.OnClose += PageModalBase_OnClose1;
            }


        }

        /// <summary>
        /// Reloads with reload set to true so the menu is not added again; saved decides whether
        /// the entries are fetched again.
        /// </summary>
        private void PageModalBase_OnClose1(object param,bool saved,Action callback)
        {
            OnLoad(true, saved);
        }

        /// <summary>
        /// Day mode: asks for the selected user's entries with the same date as both start and end.
        /// </summary>
        List<TempiRisorse> Get_ElencoTempi()
        {
            // Formatting the date and converting it back yields a date-only value at midnight,
            // with no time of day.
            var listItemTempo = App.BL.Client.client_TempiRisorsa.Get_TempiRisorseElenco(App.BL.UtenteSelezionato, Convert.ToDateTime(Day.Value.Date.ToString("yyyy/MM/dd")), Convert.ToDateTime(Day.Value.Date.ToString("yyyy/MM/dd")));
             
                RootPage.EndLoading();
                return listItemTempo;
        }
       
        /// <summary>
        /// Intervention mode: the checks run in order and the last one that applies wins, so
        /// IDCommessa overrides VisitaManutenzione, which overrides Chiamata; with none set the
        /// result is null.
        /// </summary>
        List<TempiRisorse> Get_ElencoTempi_interventi()
        {
            List<TempiRisorse> listItemTempo = null;
            if (Chiamata != null)
                listItemTempo = App.BL.Client.client_TempiRisorsa.Get_TempiRisorse_Interventi(App.BL.UtenteSelezionato, Chiamata.Anno, Chiamata.Progressivo, null,null,null,"");

            if (VisitaManutenzione != null)
                listItemTempo = App.BL.Client.client_TempiRisorsa.Get_TempiRisorse_Interventi(App.BL.UtenteSelezionato, null,null, VisitaManutenzione.DataVisita_int,VisitaManutenzione.TipoVisita, VisitaManutenzione.Impianto.Codice,"");

            if (!string.IsNullOrEmpty(IDCommessa))
                listItemTempo = App.BL.Client.client_TempiRisorsa.Get_TempiRisorse_Interventi(App.BL.UtenteSelezionato, null,null, null, null,"",IDCommessa);

            // Ends the loading state started in OnInit, whichever query ran.
            RootPage.EndLoading();

            return listItemTempo;
        }

        /// <summary>
        /// Public constructors choose the mode: only this one sets a day, and the others leave Day
        /// null so OnInit switches to intervention mode.
        /// </summary>
        public Page_Tempi_Elenco_Attività(DateTime day)
       :this(day,null,null,"",null)
        {
        }

        public Page_Tempi_Elenco_Attività(VisitaIspettivaDetail visitaIspettiva)
         : this(null, null, null, "", visitaIspettiva)
        {

        }

        public Page_Tempi_Elenco_Attività(ChiamataDetail chiamata, VisitaManutenzioneDetail visitaManutenzione)
            : this(null, chiamata, visitaManutenzione,"",null)
        {
        }

        public Page_Tempi_Elenco_Attività(string IdCommessa)
           : this(null, null, null, IdCommessa,null)

        {
        }


        /// <summary>
        /// Shared constructor that stores the inputs; the page content is built only later, in
        /// OnInit and OnLoad.
        /// </summary>
        Page_Tempi_Elenco_Attività(DateTime? day,ChiamataDetail chiamata, VisitaManutenzioneDetail visitaManutenzione, string IdCommessa,VisitaIspettivaDetail visitaIspettiva)
           
        {
            // Runs first so the XAML elements such as scrollContent and ControlBar exist before
            // the page is used.
            InitializeComponent();
            Day = day;
            Chiamata = chiamata;
            IDCommessa = IdCommessa;
              VisitaManutenzione = visitaManutenzione;
                VisitaIspettivaDetail = visitaIspettiva;


        }
        ListView viewList;
        AbsoluteLayout TitleAbsolute;
        /// <summary>
        /// Null until OnInit in intervention mode; after that it always holds the date shown in the
        /// header.
        /// </summary>
        DateTime? Day;
        ModalPage PopupDetail;

        #region IPageModal Members
        /// <summary>
        /// Assigned by the host that shows this page as a modal; the day navigation closes the page
        /// through it.
        /// </summary>
        public ModalPage pageModalBase { get; set; }



        /// <summary>
        /// Entry point for the first load, which fetches the entries and adds the menu.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(false,true);
        }


        #endregion
    }

}
