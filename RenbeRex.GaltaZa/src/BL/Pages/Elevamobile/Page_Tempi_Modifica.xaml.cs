/*
 * Shows one recorded work-time entry in a modal page, lets the user change its start and end date
 * and time and its note, and sends the change or a deletion to the remote time service. OnInit
 * shows a loading placeholder, and OnLoad then builds the detail rows and the save/delete menu.
 * Tapping a date or time row opens a system picker, and its callback writes the chosen value back
 * into the row's text. Salva reads those texts back by fixed character positions. On success the
 * page closes through pageModalBase with true; other outcomes either keep it open with an alert or
 * close it with false.
 */
using RenbeRex.GaltaZa.BL.Dependency;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page_Tempi_Modifica : ContentPage, Base.IPageModal, Base.IPage
    {

        /// <summary>
        /// Container for the detail rows; a new one is built on every OnLoad call.
        /// </summary>
        StackLayout detail;
        TextBox TxtNote;
        internal TempiRisorse TempoRisorsa { get; set; }
        /// <summary>
        /// The row fields below are created in OnLoad, and Salva, the tap handlers and the picker
        /// callbacks read their ValueText, so OnLoad must run before any of them.
        /// </summary>
        LabelValue_Detail OraFine;
        LabelValue_Detail OraInizio;
        LabelValue_Detail DataInizio;
        LabelValue_Detail DataFine;
        LabelValue_Detail durataMovimento;
        /// <summary>
        /// Modal host that closes this page; its second Close argument tells the host whether the
        /// entry changed.
        /// </summary>
        public GaltaZa.Pages.ModalPage pageModalBase { get; set; }

        public Page_Tempi_Modifica(TempiRisorse temporisorsa)
        {
            // Creates the XAML-named elements scrollContent and ControlBar, which OnInit and
            // OnLoad fill.
            InitializeComponent();
            this.TempoRisorsa = temporisorsa;

        }
        public void OnInit()
        {


            this.Style = AppStyle.PageStyle;
            // The title date comes from TempoRisorsa.Data, which must have a value; the rows use
            // DataInizio and DataFine instead.
            Title = App.BL.Get_LabelText(this, "Title", "Modifica attività del :") + TempoRisorsa.Data.Value.Date.ToString("dd/MM/yyyy");





            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;
            // Temporary content showing a loading indicator until OnLoad replaces it.
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = {
            RootPage.InitLoading()
        }
            };
        }


        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            // Two items whose Operazione values are the ones the Tapped handler in LoadControlMenu
            // switches on; each label comes from Get_LabelText with the Italian text as fallback.
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>
            {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { BackgroundColor = Color.Transparent, IconImage = "ico_menu_salva.png" , Operazione = GaltaZa.Model.EnOperazioniTempi.Salva ,Text = App.BL.Get_LabelText(this, GaltaZa.Model.EnOperazioniTempi.Salva.ToString(),"SALVA")},
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { BackgroundColor = Color.Transparent, IconImage = "ico_menu_elimina.png" , Operazione = GaltaZa.Model.EnOperazioniTempi.Elimina ,Text = App.BL.Get_LabelText(this, GaltaZa.Model.EnOperazioniTempi.Elimina.ToString(), "ELIMINA")},
        };
        }

        public void LoadControlMenu()
        {
            Chiamata_ControlMenu menu = new Chiamata_ControlMenu(GetControlMenuItems());
            menu.Tapped += delegate (object sender, Chiamata_ControlMenuEventArgs e)
            {
                // Operazione values other than Salva and Elimina fall through and do nothing.
                switch ((GaltaZa.Model.EnOperazioniTempi)e.Item.Operazione)
                {
                    case GaltaZa.Model.EnOperazioniTempi.Salva:
                        Salva();
                        break;
                    case GaltaZa.Model.EnOperazioniTempi.Elimina:
                        Elimina();
                        break;

                }
            };
            // Clearing first keeps a single menu in the bar when OnLoad runs more than once.
            ControlBar.Children.Clear();
            ControlBar.Children.Add(menu);
        }

        private async void Elimina()
        {
            if (await App.displayConfirm(
                                     App.BL.Get_LabelText(this, "TempiModifica_TitleConfermaEliminazione", "Conferma"),
                                     App.BL.Get_LabelText(this, "TempiModifica_TxtConfermaEliminazione", "Sei sicuro di voler eliminare l'attività?"),
                                     App.BL.Get_LabelText(this, "TempiModifica_SiConfermaEliminazione", "SI"),
                                     App.BL.Get_LabelText(this, "TempiModifica_NoConfermaEliminazione", "NO")))
            {
                // The page closes reporting a change only once the service confirms the deletion;
                // a failed or refused call keeps the page open and shows why.
                var res = App.BL.Client.client_TempiRisorsa.Delete_TempiRisorsa_Intevento(App.BL.UtenteSelezionato, TempoRisorsa.Id);
                if (res != null && res.ResultCode == ElevApp.Services.Model.EnResultsType.Success)
                    this.pageModalBase.Close(null, true);
                else
                    App.displayAlert("Attività non eliminata", res?.MessageResult ?? "", "Cancel");
            }
            else
            {
                // Declining the confirmation still closes the page, reporting no change.
                pageModalBase.Close(null, false);
            }
           

        }

        private void Salva()
        {

            // The start time text has the shape "HH:mm", so characters 0–1 are the hour and 3–4
            // the minutes; "08:30" gives 8 and 30.
            int oraInizio = Convert.ToInt32(OraInizio.ValueText.Substring(0, 2));
            int minInizio = Convert.ToInt32(OraInizio.ValueText.Substring(3, 2));
            // The date text has the shape "dd/MM/yyyy": day at 0–1, month at 3–4, year at 6–9.
            int GiornoInizio = Convert.ToInt32(DataInizio.ValueText.Substring(0, 2));
            int MeseInizio = Convert.ToInt32(DataInizio.ValueText.Substring(3, 2));
            int AnnoInizio = Convert.ToInt32(DataInizio.ValueText.Substring(6, 4));

            // An empty end time counts as 00:00, which only matters if an end date is present.
            int oraFine = string.IsNullOrEmpty(OraFine.ValueText) ? 0 : Convert.ToInt32(OraFine.ValueText.Substring(0, 2));
            int minFine = string.IsNullOrEmpty(OraFine.ValueText) ? 0 : Convert.ToInt32(OraFine.ValueText.Substring(3, 2));

            DateTime dataInizio = new DateTime(AnnoInizio, MeseInizio, GiornoInizio, oraInizio, minInizio, 0);


            DateTime? dataFine;
            // The null branch applies when Salva runs before OnLoad or the entry has no end date.
            if (DataFine != null && !string.IsNullOrEmpty(DataFine.ValueText))
            {
                int GiornoFine = Convert.ToInt32(DataFine.ValueText.Substring(0, 2));
                int MeseFine = Convert.ToInt32(DataFine.ValueText.Substring(3, 2));
                int AnnoFine = Convert.ToInt32(DataFine.ValueText.Substring(6, 4));

                dataFine = new DateTime(AnnoFine, MeseFine, GiornoFine, oraFine, minFine, 0);

            }
            else
            {


                dataFine = null;
            }

            var testo = "";
            ElevApp.Services.Model.Results result = null;
            // Shift-start and shift-end items are single points in time, and an activity still in
            // progress has no end, so they skip the overlap check and are given a synthetic
            // success result.
            if (TempoRisorsa.AttivitaEAssenze.VoceInizioTurno == false && TempoRisorsa.AttivitaEAssenze.VoceFineTurno == false && dataFine.HasValue)
            {
                // The overlap check needs both ends, so it runs only for ordinary activities that
                // have an end date.
                result = App.BL.Client.client_TempiRisorsa.IsTempiSovrapposti(App.BL.UtenteSelezionato, dataInizio, dataFine.Value);
                if (result.ResultCode == ElevApp.Services.Model.EnResultsType.Error)
                {
                    testo = result.MessageResult;
                }
            }
            else
            {
                if (TempoRisorsa.AttivitaEAssenze.VoceFineTurno && dataFine.HasValue)
                {
                    // A shift-end entry is saved with its start moved to the end moment, so both
                    // stored times are the same.
                    dataInizio = dataFine.Value;
                }

                if (TempoRisorsa.AttivitaEAssenze.VoceInizioTurno)
                {
                    // A shift-start entry is saved with its end set equal to its start.
                    dataFine = dataInizio;
                }
                result = new ElevApp.Services.Model.Results(ElevApp.Services.Model.EnResultsType.Success);
            }


            ElevApp.Services.Model.Results res = null;
            // Only a Success result from the overlap check, or the synthetic one above, leads to a
            // save; any other code leaves res null, so nothing is saved.
            if (result.ResultCode == ElevApp.Services.Model.EnResultsType.Success)
            {
                res = App.BL.Client.client_TempiRisorsa.Set_Edit_TempiRisorse_Interventi(App.BL.UtenteSelezionato, TempoRisorsa.Id, dataInizio, dataFine, TxtNote.Text);

            }

            if (res != null)
            {
                // The save call reports success as Ok, not Success; only Ok closes the page with a
                // change.
                if (res.ResultCode == ElevApp.Services.Model.EnResultsType.Ok)
                {
                    this.pageModalBase.Close(null, true);

                }
                if (res.ResultCode == ElevApp.Services.Model.EnResultsType.Error)
                {
                    testo = res.MessageResult;
                }
            }
            // An overlap error or a save error is shown here, and the page stays open for
            // correction.
            if (!string.IsNullOrEmpty(testo))
            {
                App.displayAlert("Immessi dati non validi", testo, "Cancel");
            }




        }

        public void OnLoad()
        {
            // The parameterless form always replaces the page content, swapping out the loading
            // placeholder from OnInit.
            this.OnLoad(true);
        }

        public void OnLoad(bool reload)
        {

            detail = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };


            if (reload)
            {
                // With reload true the scroll view gets a fresh wrapper holding the new detail
                // container.
                this.scrollContent.Content = new StackLayout()
                {
                    BackgroundColor = AppStyle.PageBG_color,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children = { detail }
                };
            }
            detail.Children.Clear();

            // Each time row starts from the stored value formatted as "HH:mm"; a missing end gives
            // an empty text, which Salva and the tap handlers treat as "no end".
            OraInizio = new LabelValue_Detail("Ora inizio", this.TempoRisorsa.DataInizio.ToString("HH:mm"), "LblOraInizio_tempi", this, true);
            OraInizio.Tapped += OraInizio_Tapped;

            OraFine = new LabelValue_Detail("Ora fine", this.TempoRisorsa.DataFine == null ? "" : this.TempoRisorsa.DataFine.Value.ToString("HH:mm"), "LblOraInizio_tempi", this, true);
            OraFine.Tapped += OraFine_Tapped;

            DataInizio = new LabelValue_Detail("Data inizio", this.TempoRisorsa.DataInizio.Date.ToString("dd/MM/yyyy"), "LblDataInizio_tempi", this, false);
            DataInizio.Tapped += DataInizio_Tapped;
            // DataInizio is added in the shift-start and plain-activity branches below.

            DataFine = new LabelValue_Detail("Data fine", this.TempoRisorsa.DataFine == null ? "" : this.TempoRisorsa.DataFine.Value.Date.ToString("dd/MM/yyyy"), "LblDataFine_tempi", this, false);
            DataFine.Tapped += DataFine_Tapped;

            // Shift-start entries show only the start rows, shift-end entries only the end rows,
            // and ordinary activities show all four.
            if (this.TempoRisorsa.AttivitaEAssenze.VoceInizioTurno)
            {
                detail.Children.Add(DataInizio);
                detail.Children.Add(OraInizio);
                
            }
            else
            {
                if (this.TempoRisorsa.AttivitaEAssenze.VoceFineTurno)
                {   detail.Children.Add(DataFine);
                    detail.Children.Add(OraFine);
                }
                else
                {
                    if (this.TempoRisorsa.AttivitaEAssenze.VoceFineTurno == false && this.TempoRisorsa.AttivitaEAssenze.VoceInizioTurno == false)
                    {
                        detail.Children.Add(DataInizio);
                        detail.Children.Add(OraInizio);
                        detail.Children.Add(DataFine);
                        detail.Children.Add(OraFine);
                    }
                }
            }

            // Starts from the stored duration; the time pickers recompute it through
            // Get_TotalMinute.
            durataMovimento = new LabelValue_Detail("Durata movimento", TempoRisorsa.DurataMovimento.ToString(), "LblDurataMovimento_Tempi", this);
            detail.Children.Add(durataMovimento);
            // The call, site, repair and visit rows are added only when the linked object exists;
            // Stato is always shown.
            if (TempoRisorsa.Chiamata != null) detail.Children.Add(new LabelValue_Detail("Chiamata", TempoRisorsa.Chiamata.DescrizioneAperturaCompleta, "LblChiamata_Tempi", this));
            if (TempoRisorsa.Impianto != null) detail.Children.Add(new LabelValue_Detail("Impianto", TempoRisorsa.Impianto.Indirizzo, "LblImpianto_tempi", this));
            if (TempoRisorsa.Riparazione != null) detail.Children.Add(new LabelValue_Detail("Riparazione", TempoRisorsa.Riparazione.Descrizione, "LblRiparazione_tempi", this));
            detail.Children.Add(new LabelValue_Detail("Stato", TempoRisorsa.Stato_string, "LblStato_Tempi", this));
            if (TempoRisorsa.Visita != null) detail.Children.Add(new LabelValue_Detail("Visita", TempoRisorsa.Visita.TipoVisita_Descrizione, "LblVisita_Tempi", this));
            TxtNote = new TextBox("Note", this.TempoRisorsa.Note, "", Color.Gray);
            detail.Children.Add(TxtNote);
            this.LoadControlMenu();

        }

        private void OraInizio_Tapped()
        {
            // The "HH:mm" text parses as a time of day, so "08:30" opens the picker at 8 h 30 min.
            TimeSpan Ora = TimeSpan.Parse(OraInizio.ValueText);

            App.BL.SystemUtility.OpenTimerPicker(Ora, new TimerPicherCallbackDelegate(this.SelectedTimePicker_Inizio));
        }
        private void DataFine_Tapped()
        {
            if (!string.IsNullOrEmpty(DataFine.ValueText))
            {
                // The text is parsed with the "dd/MM/yyyy" shape in the culture it was written with.
                DateTime date = DateTime.ParseExact(DataFine.ValueText, "dd/MM/yyyy", CultureInfo.CurrentCulture);
                App.BL.SystemUtility.OpenDatePicker(date, new datetPicherCallbackDelegate(this.SelectedDatePicker_Fine));
            }
            else
            {
                // With no end date yet, the picker opens on today's date.
                App.BL.SystemUtility.OpenDatePicker(DateTime.Now, new datetPicherCallbackDelegate(this.SelectedDatePicker_Fine));
            }

        }
        private void DataInizio_Tapped()
        {
            // Assumes the start date text is filled, which OnLoad always does from the stored
            // start date.
            DateTime date = DateTime.ParseExact(DataInizio.ValueText, "dd/MM/yyyy", CultureInfo.CurrentCulture);
            App.BL.SystemUtility.OpenDatePicker(date, new datetPicherCallbackDelegate(this.SelectedDatePicker));
        }
        private void OraFine_Tapped()
        {
            // With an empty end time no picker opens, so an entry with no end cannot get an end
            // time this way.
            if (!string.IsNullOrEmpty(OraFine.ValueText))
            {
                TimeSpan Ora = TimeSpan.Parse(OraFine.ValueText);
                App.BL.SystemUtility.OpenTimerPicker(Ora, new TimerPicherCallbackDelegate(this.SelectedTimePicker));
            }


        }

        public void SelectedTimePicker(TimeSpan date)
        {
            // Writes the chosen end time back as two-digit hours and minutes, for example 9 h 5
            // min becomes "09:05", which matches the character positions Salva reads.
            OraFine.ValueText = string.Format("{0:00}:{1:00}", date.Hours, date.Minutes);
            // Sets the duration to the chosen clock time in minutes (545 for 09:05);
            // Get_TotalMinute then replaces it when the stored entry has an end date.
            durataMovimento.ValueText = date.TotalMinutes.ToString();
            Get_TotalMinute();
        }


        public void SelectedDatePicker(DateTime date)
        {
            // Uses the same "dd/MM/yyyy" shape that Salva and DataInizio_Tapped parse back.
            DataInizio.ValueText = date.Date.ToString("dd/MM/yyyy");
        }

        public void SelectedDatePicker_Fine(DateTime date)
        {
            DataFine.ValueText = date.Date.ToString("dd/MM/yyyy");
        }




        public void SelectedTimePicker_Inizio(TimeSpan date)
        {
            // Stores the start time in the same "HH:mm" shape, then refreshes the duration.
            OraInizio.ValueText = string.Format("{0:00}:{1:00}", date.Hours, date.Minutes);
            Get_TotalMinute();
        }

        private void Get_TotalMinute()
        {
            // Without a stored end date or an end time there is no interval, so the duration is
            // left as it is.
            if (!TempoRisorsa.DataFine.HasValue || string.IsNullOrEmpty(OraFine.ValueText))
                return;
            // Combines the stored start date with the time shown in the row, not the date shown in
            // the date row.
            DateTime oraInizio = new DateTime(TempoRisorsa.DataInizio.Year, TempoRisorsa.DataInizio.Month, TempoRisorsa.DataInizio.Day, TimeSpan.Parse(OraInizio.ValueText).Hours, TimeSpan.Parse(OraInizio.ValueText).Minutes, 0);
            DateTime oraFine = new DateTime(TempoRisorsa.DataFine.Value.Year, TempoRisorsa.DataFine.Value.Month, TempoRisorsa.DataFine.Value.Day, TimeSpan.Parse(OraFine.ValueText).Hours, TimeSpan.Parse(OraFine.ValueText).Minutes, 0);
            TimeSpan diff = oraFine - oraInizio;
            // Whole minutes between the two moments: 08:30 to 10:00 on the same day gives 90, and
            // an end before the start gives a negative number.
            durataMovimento.ValueText = ((Int16)diff.TotalMinutes).ToString();
        }
    }






}
