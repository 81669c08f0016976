/*
 * Shows the worked-time entries for one day, set to the current date at construction, and lets the
 * user start or end an activity. The constructor only shows a loading indicator. OnLoad then
 * fetches the running activity and the activity list, builds the activity search box, renders one
 * tab per time entry and rebuilds the control menu. Menu taps dispatch to start, end or calendar
 * navigation. Start and end call the interventions service and then rebuild the page through
 * OnLoad. AttivitaDetail, ListAttività and TxtTipoAttivita are refreshed on every load and read by
 * the menu and the actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.BL.Pages;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL.Model;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Tempi_Elenco : ContentPage, Base.IPage
    {
        #region Lista attività
        /// <summary>
        /// Refilled from the service on every OnLoad; CanStartStop reads it, so it must be loaded
        /// before the menu is built.
        /// </summary>
        private List<Lista_Attivita_Item> ListAttività { get; set; } //elenco attività utente
        #endregion

        ListView viewList; //List
        /// <summary>
        /// Set once in the constructor; it drives both the page title and the date range of the
        /// time-entry query.
        /// </summary>
        DateTime? Day;

        /// <summary>
        /// Recreated on each OnLoad, so the start and end actions always read the instance built by
        /// the latest load.
        /// </summary>
        TextBoxSearch TxtTipoAttivita;

        public Page_Tempi_Elenco()
        {
            Day = DateTime.Now;

            InitializeComponent();

            Init();
        }

        public void Init()
        {
            this.Style = Control.AppStyle.PageStyle;

            // The label text may contain the [GIORNO] token, which is replaced by Day's date
            // formatted as dd/MM/yyyy.
            this.Title = App.BL.Get_LabelText(this, "Title", "Tempi di [GIORNO]").Replace("[GIORNO]", Day.Value.Date.ToString("dd/MM/yyyy"));
            viewList = new ListView { HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(Control_ElencoTempi)) };
            Content.BackgroundColor = AppStyle.PageBG_color;

            // Content is the XAML's StackLayout named "Content", which hides the page's Content: this
            // sets that field only, and the page keeps the XAML layout until OnLoad fills it.
            Content = new StackLayout()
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

        public bool CanStartStop()
        {
            // True when no activity is running, or when the running activity's IdAttivita matches
            // a Codice in the user's list. If the running activity is missing from that list,
            // neither Inizia nor Termina is offered and only Calendario remains.
            if (AttivitaDetail == null || (AttivitaDetail != null && ListAttività.Where(M => M.Codice == AttivitaDetail.IdAttivita).Count() > 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns one or two items. The first is either Inizia (nothing running) or Termina
        /// (activity running), and it appears only when CanStartStop allows it. Calendario is
        /// always last.
        /// </summary>
        public List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            var a = new List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            if (CanStartStop())
            {
                if (AttivitaDetail == null)
                {
                    a.Add(new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_menu_inizia.png",
                        Operazione = EnOperazioniTempi.Inizia,
                        Text =  App.BL.Get_LabelText(this, EnOperazioniTempi.Inizia.ToString(), "Inizia")
                    });
                }
                else
                {
                    a.Add(new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_menu_termina.png",
                        Operazione = EnOperazioniTempi.Termina,
                        Text = App.BL.Get_LabelText(this, EnOperazioniTempi.Termina.ToString(), "Termina")
                    });
                }
            }
            a.Add(new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem
            {
                BackgroundColor = Color.Transparent,
                IconImage = "ico_calendar.png",
                Operazione = EnOperazioniTempi.Calendario,
                Text =  App.BL.Get_LabelText(this, EnOperazioniTempi.Calendario.ToString(), "Calendario")
            });

            return a;
        }

        public void  LoadControlMenu()
        {
            RenbeRex.GaltaZa.Control.Chiamata_ControlMenu controlMenu = new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu(GetControlMenuItems());
            controlMenu.Tapped += (object sender, RenbeRex.GaltaZa.Control.Chiamata_ControlMenuEventArgs e) =>
            {
                // Operazione is cast back to EnOperazioniTempi, so each tap runs exactly one of
                // the three actions; any other value is ignored.
                switch ((EnOperazioniTempi)e.Item.Operazione)
                {
                    case EnOperazioniTempi.Calendario:      Calendario();           break;
                    case EnOperazioniTempi.Inizia:          IniziaAttivita();       break;
                    case EnOperazioniTempi.Termina:         TerminaAttivita();  break;
                }
            };
            // Clearing first keeps repeated loads from stacking several menus in the bar.
            ControlBar.Children.Clear();
            ControlBar.Children.Add(controlMenu);
        }

        private void TerminaAttivita()
        {
            // Termina is only offered when an activity is running. In that case OnLoad has preset
            // SelectedValue with a Lista_Attivita_Item built from AttivitaDetail, so Source holds
            // that item.
            var itm = (RenbeRex.ZenteniaMobile.Model.Lista_Attivita_Item)TxtTipoAttivita.SelectedValue.Source;
            AttivitaDetail = App.BL.Client.client_Interventi.Termina_Attivita(itm.Codice);
            
            // OnLoad re-reads AttivitaDetail from Attivita_LastDetail, which replaces the value
            // just returned by Termina_Attivita.
            OnLoad(true);
        }

        private void IniziaAttivita()
        {
            var item = TxtTipoAttivita.SelectedValue;
            AttivitaDetail res = null;
            if (item != null)
            {
                var itm = (RenbeRex.ZenteniaMobile.Model.Lista_Attivita_Item)item.Source;
                res = App.BL.Client.client_Interventi.Inizia_Attivita(itm.Codice);
                // A null validation means the service accepted the start. Otherwise the first
                // validation message is passed as the fallback text for the alert body.
                if (res.validation == null)
                {
                    AttivitaDetail = res;
                    OnLoad(true);
                }
                else
                {
                    App.displayAlert(App.BL.Get_LabelText(this, "InizioLavoro_Errore_title", "Attenzione"),
                                     App.BL.Get_LabelText(this, "InizioLavor_Errore_message", res.validation[0].Text),
                                     App.BL.Get_LabelText(this, "InizioLavoro_Errore_close", "Chiudi"));
                    OnLoad(true);
                }
            }
            else
            {
                // Without a selection, no service call is made; the user is only alerted.
                App.displayAlert(App.BL.Get_LabelText(this, "IniziaAttivita_Errore_title", "Attenzione"),
                                 App.BL.Get_LabelText(this, "IniziaAttivita_Errore_message", "Selezionare un'attività dall'elenco"),
                                 App.BL.Get_LabelText(this, "IniziaAttivita_Errore_close", "Chiudi"));
            }
            // Runs on every path, including the no-selection alert, so the page is always rebuilt
            // after a start attempt.
            OnLoad(true);
        }

        private void Calendario()
        {
            RootPage.NavigateTo(new Page_Tempi_Calendario());
        }

        private void ElencoAttivita()
        {
            RootPage.NavigateTo(new Page_Tempi_Elenco());
        }

        #region Stato attuale
        /// <summary>
        /// Null means no activity is running. Otherwise it decides the menu choice and locks the
        /// search box to this activity.
        /// </summary>
        private AttivitaDetail AttivitaDetail { get; set; }//attività corrente
        #endregion

        public void OnLoad(bool reload)
        {
            // Fetched before the list and the menu, because both the locked search box and
            // CanStartStop depend on it.
            AttivitaDetail = App.BL.Client.client_Interventi.Attivita_LastDetail();

            var content = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

            var items = new List<PageSearch_ListItem>();
            // The list is scoped to the logged-in user and the current company.
            ListAttività = App.BL.Client.client_Interventi.Get_ElencoAttivita(App.BL.UtenteLoggato.UserId, App.BL.Ditta.Codice);
            foreach (Lista_Attivita_Item a in ListAttività) //lista dati
            {
                items.Add(new PageSearch_ListItem
                {
                    Value = a.Codice,
                    Text = a.Descrizione,
                    Source = a
                });
            }
            // A fresh search box on each load, so its lock state always matches the latest
            // AttivitaDetail.
            TxtTipoAttivita = new TextBoxSearch(true, App.BL.Get_LabelText(this, "txtSearchAttivita", "Attività"), "", "SearchPage_Attività", App.BL.GetLabelText(this.ToString(), "SearchControl_ricerca", "Ricerca"), true);
            // binding supplies the choices when the user searches; selectedItem copies the chosen
            // text into the box.
            TxtTipoAttivita.binding -= new DataBound(TxtTipoAttivita_binding);
            TxtTipoAttivita.binding += new DataBound(TxtTipoAttivita_binding);
            TxtTipoAttivita.selectedItem -= new SelectedItem(TxtTipoAttivita_selectedItem);
            TxtTipoAttivita.selectedItem += new SelectedItem(TxtTipoAttivita_selectedItem);
            // When an activity is running, the box is prefilled with it and disabled, so no other
            // activity can be picked until it ends.
            if (AttivitaDetail != null)
            {
                var itm = new RenbeRex.ZenteniaMobile.Model.Lista_Attivita_Item() { Codice = AttivitaDetail.IdAttivita, Descrizione = AttivitaDetail.DescrizioneAttivita };
                TxtTipoAttivita.SelectedValue = new PageSearch_ListItem() { Value = itm.Codice, Text = itm.Descrizione, Source = itm };
                TxtTipoAttivita.Text = itm.Descrizione;
                TxtTipoAttivita.IsEnabled = false;
            }
            content.Children.Add(TxtTipoAttivita);

            var lstTimer = new StackLayout();
            var lblElencoOre = new Label();
            lblElencoOre.Text = "Elenco ore lavorate";
            lblElencoOre.FontSize = 20;
            lblElencoOre.TextColor = Color.Red;
            lstTimer.Children.Add(lblElencoOre);
            // Each time entry becomes one tab: a description line, then at most one time line.
            foreach (TempiRisorse t in Get_ElencoTempi())
            {
                var yellowContent = new TabContent(Color.FromHex("#def0d6"), Color.FromHex("#5d6358"), 2);
                var tempiRisorsa = new StackLayout();
                // Only one reference is shown, checked in order: call, then repair, then visit,
                // and finally the bare activity description.
                if (t.Chiamata != null)
                {
                    tempiRisorsa.Children.Add(new LabelValue_Detail("Attività: ", t.AttivitaEAssenze.TaDescrizione + " N: " + t.Chiamata.Progressivo + "/" + t.Chiamata.Anno + "  Impianto: " + t.Chiamata.Impianto.IndirizzoCompleto + " (" + t.Chiamata.Impianto.Codice + ")", "lblAttivitaDetail_Descrizione_Chiamata", this));
                }
                else if (t.Riparazione != null)
                {
                    tempiRisorsa.Children.Add(new LabelValue_Detail("Attività: ", t.AttivitaEAssenze.TaDescrizione + " N: " + t.Riparazione.Numero + "/" + t.Riparazione.CodiceTipo + " " + t.Riparazione.DataRiparazione + " Impianto: " + t.Riparazione.Impianto.IndirizzoCompleto + " (" + t.Riparazione.Impianto.Codice + ")", "lblAttivitaDetail_Descrizione_Riparazione", this));
                }
                else if (t.Visita != null)
                {
                    tempiRisorsa.Children.Add(new LabelValue_Detail("Attività: ", t.AttivitaEAssenze.TaDescrizione + " " + t.Visita.DataVisita + " " + t.Visita.TipoVisita + " Impianto: " + t.Visita.Impianto.IndirizzoCompleto + " (" + t.Visita.Impianto.Codice + ")", "lblAttivitaDetail_Descrizione_Visita", this));
                }
                else
                {
                    tempiRisorsa.Children.Add(new LabelValue_Detail("Attività: ", t.AttivitaEAssenze.TaDescrizione, "lblAttivitaDetail_Descrizione", this));
                }
                // A closed entry shows its start–end range. An entry with a start but no end is
                // treated as running: it gets a different tab colour and an "in corso" label. An
                // entry with neither gets only the description.
                if (t.DataFine != null)
                {
                    tempiRisorsa.Children.Add(new LabelValue_Detail("", string.Format("{0}  -  {1}", t.DataInizio.ToString("dd/MM/yyyy HH:mm"), (t.DataFine.HasValue ? t.DataFine.Value.ToString("dd/MM/yyyy HH:mm") : "")), "lblAttivitaDetail_Tempi", this));
                }
                else if (t.DataInizio != DateTime.MinValue)
                {
                    yellowContent = new TabContent(Color.FromHex("#ff9966"), Color.FromHex("#5d6358"), 2);
                    tempiRisorsa.Children.Add(new LabelValue_Detail("", string.Format("{0}  -  {1}", t.DataInizio.ToString("dd/MM/yyyy HH:mm"), App.BL.Get_LabelText(this, "stringInCorso", "in corso")), "lblAttivitaDetail_Tempi", this));
                }

                yellowContent.Children.Add(tempiRisorsa);
                lstTimer.Children.Add(yellowContent);
            }

            content.Children.Add(lstTimer);

            content.HorizontalOptions = LayoutOptions.FillAndExpand;
            // If the current content is a StackLayout, its children are cleared. If clearing
            // throws, a blank layout is set instead.
            if (scrollContent.Content is StackLayout)
            {
                try
                {
                    ((StackLayout)scrollContent.Content).Children.Clear();
                }
                catch
                {
                    scrollContent.Content = new StackLayout()
                    {
                        BackgroundColor = Color.Transparent,
                        Orientation = StackOrientation.Vertical,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(5, 0, 5, 0)
                    };
                }
            }
            // Either way, the scroll area is then replaced by a new layout holding the freshly
            // built content. LoadControlMenu runs after this, because CanStartStop needs the list
            // and detail loaded above.
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    content
                }
            };

            //Inserimento ControlMenu
            LoadControlMenu();
        }

        void TxtTipoAttivita_selectedItem(PageSearch_ListItem item, object source)
        {
            // Shows the chosen item's text; SelectedValue itself is handled by the control.
            TxtTipoAttivita.Text = item.Text;
        }

        /// <summary>
        /// The search text is not used to narrow the result. Each call fetches the full activity
        /// list again for the logged-in user and company.
        /// </summary>
        List<PageSearch_ListItem> TxtTipoAttivita_binding(string text)
        {
            List<PageSearch_ListItem> items = new List<PageSearch_ListItem>();
            foreach (Lista_Attivita_Item a in App.BL.Client.client_Interventi.Get_ElencoAttivita(App.BL.UtenteLoggato.UserId, App.BL.Ditta.Codice))
            {
                items.Add(new PageSearch_ListItem
                {
                    Value = a.Codice,
                    Text = a.Descrizione,
                    Source = a
                });
            }
            return items;
        }

        List<TempiRisorse> Get_ElencoTempi()
        {
            // Day's date is formatted as yyyy/MM/dd and parsed back, and the same value is passed
            // as both bounds. Entries are fetched for UtenteSelezionato, unlike the activity list,
            // which uses UtenteLoggato.
            var items = App.BL.Client.client_TempiRisorsa.Get_TempiRisorseElenco(App.BL.UtenteSelezionato, Convert.ToDateTime(Day.Value.Date.ToString("yyyy/MM/dd")), Convert.ToDateTime(Day.Value.Date.ToString("yyyy/MM/dd")));
            // Closes the loading indicator that Init put up, once the entries have arrived.
            RootPage.EndLoading();
            return items;
        }

        public void OnLoad()
        {
            // Forwards to OnLoad with false.
            OnLoad(false);
        }
    }
}
