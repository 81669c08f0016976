/*
 * Shows a modal form that stops or reactivates an Impianto_Detail and sends the chosen operation
 * to client_Impianti. The constructor accepts one of four detail objects, records which kind it
 * was in EnInterventiFermoImpianto, and loads the matching Impianto_Detail. OnInit shows a loading
 * placeholder, and it needs pageModalBase and Impianto set first. OnLoad then builds the fields
 * for the current FermoImpianto.Stato and calls LoadControlMenu. The menu handler reads those
 * fields, calls Set_FermaImpianto or Set_FineFermoImpianto with arguments chosen by intervention
 * kind, and closes the modal. The date and time pickers chain through SelectedDatePicker and
 * SelectedTimePicker into ReloadLabelDateTime, which writes the shared DateInizio into whichever
 * date label exists.
 */
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Dependency;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Ferma_Impianto : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// Note editor, built by OnLoad only when the state is Attivo. FermaImpianto sends its Text
        /// as the stop note.
        /// </summary>
        TextBox NoteImpianto;
        /// <summary>
        /// Start-of-stop label, created only in the Attivo branch of OnLoad. FermaImpianto parses
        /// its ValueText back into a DateTime.
        /// </summary>
        LabelValue_Detail LblInizioFermo;
        /// <summary>
        /// Date being composed by the pickers. It is shared by the start label and the end label,
        /// since only one of them is built per load.
        /// </summary>
        DateTime? DateInizio;
        private TextBoxSearch TxtCausaleFermoImpianto;
        private LabelValue_Detail lblUtenteImpostato;
        private LabelValue_Detail dataOReImpostazione;
        private LabelValue_Detail dataORefineFermo;
        private Impianto_Detail Impianto { get; set; }
        /// <summary>
        /// Records which of the four constructor argument types was passed. The menu handler
        /// switches on it to decide which reference arguments go to the client calls.
        /// </summary>
        private EnInterventiFermoImpianto EnInterventiFermoImpianto { get; set; }
        private ChiamataDetail chiamata { get; set; }
        private VisitaManutenzioneDetail VisitaManutenzione { get; set; }
        private RiparazioneDetail Riparazione { get; set; }
        /// <summary>
        /// Accepts one of four types; each branch returns early so later type checks are skipped.
        /// For any other type, Impianto stays null, and OnInit and OnLoad dereference it.
        /// </summary>
        public Page_Ferma_Impianto(Object Intervento)
        {
            InitializeComponent();
        
            if (Intervento is Impianto_Detail)
            {
                this.Impianto = (Impianto_Detail)Intervento;
                this.EnInterventiFermoImpianto = EnInterventiFermoImpianto.Impianto;
                return;
            }            
            
            if (Intervento is ChiamataDetail)
            {
                this.chiamata  = (ChiamataDetail)Intervento;
                this.EnInterventiFermoImpianto = EnInterventiFermoImpianto.Chiamata;
                // Reloads the Impianto detail by code. This branch takes the company code from
                // chiamata.Impianto, while the other branches use the intervention's own
                // CompanyCode.
                this.Impianto  = MasterDetail.App.BL.Client.client_Impianti.Get_ImpiantoDetail("", chiamata.Impianto.Codice, this.chiamata.Impianto.CompanyCode );
                return;
            }

            if (Intervento is RiparazioneDetail)
            {
                this.Riparazione = (RiparazioneDetail)Intervento;
                this.EnInterventiFermoImpianto = EnInterventiFermoImpianto.Riparazione;
                this.Impianto = MasterDetail.App.BL.Client.client_Impianti.Get_ImpiantoDetail("", Riparazione.Impianto.Codice, this.Riparazione.CompanyCode);
                return;
            }
            
            if (Intervento is VisitaManutenzioneDetail)
            {
                this.VisitaManutenzione = (VisitaManutenzioneDetail)Intervento;
                this.EnInterventiFermoImpianto = EnInterventiFermoImpianto.VisitaManutenzione;
                this.Impianto = MasterDetail.App.BL.Client.client_Impianti.Get_ImpiantoDetail("", VisitaManutenzione.Impianto.Codice, this.VisitaManutenzione.CompanyCode);
            }
        }

     

        #region MODALPAGE
        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// Sets page style, title and subtitle, then replaces the scroll content with a loading
        /// indicator. OnLoad later overwrites that content with the real form. Exceptions while
        /// building the placeholder are swallowed.
        /// </summary>
        public void OnInit()
        {
            this.Style = RenbeRex.GaltaZa.Control.AppStyle.PageStyle;
            this.Title = MasterDetail.App.BL.Get_LabelText(this,"Title", "Fermo impianto"  );
            // Reads Impianto, so a constructor argument of an unrecognised type fails here.
            pageModalBase.subTitlePage  = Impianto.IndirizzoCompleto;
            try
            {

                this.scrollContent.BackgroundColor = RenbeRex.GaltaZa.Control.AppStyle.PageBG_color;
                this.scrollContent.Content = new StackLayout()
                {
                    BackgroundColor = Color.Transparent,
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5,0,5,0),
                    Children = { MasterDetail.RootPage.InitLoading() }
                };
            }
            catch
            { }

        }

        /// <summary>
        /// Must run after OnLoad has built the fields, because the tap handler reads
        /// LblInizioFermo, NoteImpianto, TxtCausaleFermoImpianto and dataORefineFermo.
        /// </summary>
        public void LoadControlMenu()
        {


            var Content = new Chiamata_ControlMenu(GetControlMenuItems());

            Content.Tapped += (sender, e) =>
            {

            // The menu item's Operazione is cast back to EnOperazioneImpiantoFermo.
            // GetControlMenuItems only ever stores values of that enum there.
            EnOperazioneImpiantoFermo operazione = (EnOperazioneImpiantoFermo)e.Item.Operazione;


                switch (operazione)
                {
                    case EnOperazioneImpiantoFermo.FermaImpianto:

                        DateTime DateinzioFermo;
                        // The label text was written with DateTime.ToString, and
                        // Convert.ToDateTime parses it back using the same current culture. An
                        // empty label, when no start was ever stored or picked, falls back to the
                        // current time.
                        if (!string.IsNullOrEmpty(LblInizioFermo.ValueText))
                        {
                            DateinzioFermo = Convert.ToDateTime(LblInizioFermo.ValueText);
                        }
                        else
                        {
                            DateinzioFermo = DateTime.Now;
                        }

                        // Every variant sends the same company, note, start time, cause code and
                        // Impianto code. Only the reference arguments differ: a Chiamata passes
                        // Anno and Progressivo, a Riparazione passes IdCommessa, and a visit
                        // passes TipoVisita and DataVisita. Unused slots get "" or null.
                        switch (this.EnInterventiFermoImpianto)
                        {
                            case EnInterventiFermoImpianto.Chiamata:
                                // SelectedValue is preset in OnLoad from the current CausaleFermo,
                                // so a cause code is sent even if the user picks nothing.
                                MasterDetail.App.BL.Client.client_Impianti.Set_FermaImpianto(Impianto.CompanyCode, NoteImpianto.Text, DateinzioFermo, TxtCausaleFermoImpianto.SelectedValue.Value, Impianto.Codice, "", chiamata.Anno, chiamata.Progressivo, "", null);
                                break;

                            case EnInterventiFermoImpianto.Riparazione:
                                MasterDetail.App.BL.Client.client_Impianti.Set_FermaImpianto(Impianto.CompanyCode, NoteImpianto.Text, DateinzioFermo, TxtCausaleFermoImpianto.SelectedValue.Value, Impianto.Codice,this.Riparazione.IdCommessa, null, null, "", null);
                                break;

                            case EnInterventiFermoImpianto.VisitaManutenzione:
                                MasterDetail.App.BL.Client.client_Impianti.Set_FermaImpianto(Impianto.CompanyCode, NoteImpianto.Text, DateinzioFermo, TxtCausaleFermoImpianto.SelectedValue.Value, Impianto.Codice, "", null, null, VisitaManutenzione.TipoVisita, VisitaManutenzione.DataVisita);
                                break;

                            case EnInterventiFermoImpianto.Impianto:
                                MasterDetail.App.BL.Client.client_Impianti.Set_FermaImpianto(Impianto.CompanyCode, NoteImpianto.Text, DateinzioFermo, TxtCausaleFermoImpianto.SelectedValue.Value, Impianto.Codice, "", null, null,"",null);
                                break;
                        }
                        break;

                    case EnOperazioneImpiantoFermo.AttivaImpianto:

                        DateTime? DateFineFermo = new DateTime?();
                        // OnLoad prefills this label with the current time, so the value is null
                        // only if the text has been cleared.
                        if (!string.IsNullOrEmpty(this.dataORefineFermo.ValueText))
                        {
                            DateFineFermo = Convert.ToDateTime(this.dataORefineFermo.ValueText);
                        }
                        else
                        {
                            DateFineFermo = null;
                        }

                        switch (this.EnInterventiFermoImpianto)
                        {
                            case EnInterventiFermoImpianto.Impianto:
                                MasterDetail.App.BL.Client.client_Impianti.Set_FineFermoImpianto(Impianto.CompanyCode, Impianto.Codice, DateFineFermo, "", null, null, "",null);
                                break;
                            case EnInterventiFermoImpianto.Riparazione:
                                MasterDetail.App.BL.Client.client_Impianti.Set_FineFermoImpianto(Impianto.CompanyCode, Impianto.Codice, DateFineFermo, Riparazione.IdCommessa, null, null, "", null);
                                break;

                            case EnInterventiFermoImpianto.Chiamata:
                                MasterDetail.App.BL.Client.client_Impianti.Set_FineFermoImpianto(Impianto.CompanyCode, Impianto.Codice, DateFineFermo, "", chiamata.Anno, chiamata.Progressivo, "", null);
                                break;

                            case EnInterventiFermoImpianto.VisitaManutenzione:
                                // Unlike the other branches, this one takes the company and
                                // Impianto code from the visit object rather than from the
                                // reloaded Impianto.
                                MasterDetail.App.BL.Client.client_Impianti.Set_FineFermoImpianto( VisitaManutenzione.CompanyCode, VisitaManutenzione.Impianto.Codice, DateFineFermo, "", null, null,  VisitaManutenzione.TipoVisita, VisitaManutenzione.DataVisita);
                                break;
                        }
                        break;
                }


                // Runs for every tapped operation, marking the modal as saved whether or not a
                // client call was made.
                this.pageModalBase.Close(null, true);

            };

            this.ControlBar.Children.Add(Content);
        }

        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
        }
        #endregion

        /// <summary>
        /// Returns at most one item, chosen from the current state. Fermo offers AttivaImpianto and
        /// Attivo offers FermaImpianto; any other state yields an empty menu.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            var ret = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            if (Impianto.FermoImpianto.Stato == EnStatoImpianto.Fermo)
            {
                ret.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {

                    BackgroundColor = Color.Transparent,
                    IconImage = "Ico_FermoImpianto.png",
                    Operazione = EnOperazioneImpiantoFermo.AttivaImpianto ,
                    Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioneImpiantoFermo.AttivaImpianto.ToString(), "Attiva impianto")
                });
            }


            if (Impianto.FermoImpianto.Stato == EnStatoImpianto.Attivo)
            {
                ret.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {

                    BackgroundColor = Color.Transparent,
                    IconImage = "Ico_FermoImpianto.png",
                    Operazione = EnOperazioneImpiantoFermo.FermaImpianto,
                    Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioneImpiantoFermo.FermaImpianto.ToString(), "Ferma impianto")
                });
            }

            return ret;
        }


        /// <summary>
        /// Builds the form for the current state. It always shows a status row, adds the
        /// stop-editing fields when the state is Attivo, and adds an end-time field when the state
        /// is Fermo. It then swaps the form into the scroll view and attaches the menu.
        /// </summary>
        public void OnLoad()
        {
            var contentdata = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            string Ico;

            // Fermo shows the negative icon; every other state, including states that are neither
            // Fermo nor Attivo, shows the positive one.
            if (Impianto.FermoImpianto.Stato == EnStatoImpianto.Fermo)
            {

                Ico = "Ico_esito_Negativo.png";

            }
            else
            {
                Ico = "Ico_esito_Positivo.png";
            }

            contentdata.Children.Add(new LabelValue_Detail("Stato impianti", Impianto.FermoImpianto.Stato_Descrizione, "lblCliente_NomeCompleto", this, Ico));

            if (Impianto.FermoImpianto.Stato == EnStatoImpianto.Attivo)
            {
                // Prefilled with the note already stored on the stop record, so resubmitting keeps
                // it unless edited.
                NoteImpianto = new RenbeRex.GaltaZa.Control.TextBox("Note impianto:", Impianto.FermoImpianto.NoteBloccoImpianto, "", Color.Blue);


                string LLblInizioFermo = "";
                if (Impianto.FermoImpianto.DataOraInizioFermo.HasValue)
                {
                    LLblInizioFermo = Impianto.FermoImpianto.DataOraInizioFermo.Value.ToString();
                }
                else
                {
                    LLblInizioFermo = "";
                }




                // The trailing true makes the label tappable; tapping opens the date picker
                // through LblInizioFermo_Tapped.
                LblInizioFermo = new LabelValue_Detail("Inizio fermo :", LLblInizioFermo, "lblInizioFermo", this, true);

                // Removing the handler before adding it keeps one subscription on this label
                // instance.
                LblInizioFermo.Tapped -= LblInizioFermo_Tapped;
                LblInizioFermo.Tapped += LblInizioFermo_Tapped;


                TxtCausaleFermoImpianto = new TextBoxSearch(true, "Causale fermo impianto", "", "IdCausaleFermo", "Causale Fermo", true);
                // binding supplies the search list on demand, and selectedItem copies the chosen
                // text into the box.
                TxtCausaleFermoImpianto.binding += TxtCausaleFermoImpianto_binding;
                TxtCausaleFermoImpianto.selectedItem += TxtCausaleFermoImpianto_selectedItem;

                // Presets the selection to the Impianto's current stop cause, which FermaImpianto
                // sends unless the user changes it.
                TxtCausaleFermoImpianto.SelectedValue = new PageSearch_ListItem()
                {
                    Value = Impianto.FermoImpianto.CausaleFermo.Code,
                    Text = Impianto.FermoImpianto.CausaleFermo.Descrizione
                };


                string impostazioneutente = "";
                if (!string.IsNullOrEmpty(Impianto.FermoImpianto.ImpostatoDaUtente)) { impostazioneutente = Impianto.FermoImpianto.ImpostatoDaUtente; }

                lblUtenteImpostato = new RenbeRex.GaltaZa.Control.LabelValue_Detail("Impianto fermo impostato da:", impostazioneutente, "lblImpiantoImpostatoDa", this);

                string DataImpostato = "";
                if (Impianto.FermoImpianto.DataEOraFermoImpianto.HasValue)
                {
                    DataImpostato = Impianto.FermoImpianto.DataEOraFermoImpianto.Value.ToString();
                }
                else
                {
                    DataImpostato = "";
                }

                dataOReImpostazione = new LabelValue_Detail("Data e ora impostazione impianto fermo", DataImpostato, "lblDataImpostato", this);




                contentdata.Children.Add(LblInizioFermo);
                contentdata.Children.Add(lblUtenteImpostato);
                contentdata.Children.Add(dataOReImpostazione);

                contentdata.Children.Add(NoteImpianto);
                contentdata.Children.Add(TxtCausaleFermoImpianto);
            }

            if (Impianto.FermoImpianto.Stato == EnStatoImpianto.Fermo)
            {
                // Prefilled with the current time, so AttivaImpianto normally sends a non-null end
                // time.
                dataORefineFermo = new LabelValue_Detail("Data e ora impianto fine fermo", System.DateTime.Now.ToString(), "lblDataFineFermo", this, true);
                dataORefineFermo.Tapped += DataORefineFermo_Tapped;
                contentdata.Children.Add(dataORefineFermo);
            }

            this.scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Control.AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { contentdata }
            };


            // Called last so the menu handler finds the controls created above.
            LoadControlMenu();

        }

        /// <summary>
        /// Opens the shared date picker at the stored end-of-stop time, or now if none is stored.
        /// The result flows through SelectedDatePicker into ReloadLabelDateTime.
        /// </summary>
        private void DataORefineFermo_Tapped()
        {
            if (Impianto.FermoImpianto.dataOraFineFermo.HasValue)
            {
                RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.OpenDatePicker(Impianto.FermoImpianto.dataOraFineFermo.Value, this.SelectedDatePicker);
            }
            else
            {
                RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.OpenDatePicker(System.DateTime.Now, this.SelectedDatePicker);
            }
        }

        private void TxtCausaleFermoImpianto_selectedItem(PageSearch_ListItem item, object source)
        {
            TxtCausaleFermoImpianto.Text = item.Text;
        }

        /// <summary>
        /// The search text argument is not used; the full cause list for the Impianto's company is
        /// fetched on every call.
        /// </summary>
        private List<PageSearch_ListItem> TxtCausaleFermoImpianto_binding(string text)
        {
            var items = MasterDetail.App.BL.Client.client_Impianti.Get_CausaleFermoImpianto(Impianto.CompanyCode);
            var ret = new List<PageSearch_ListItem>();
            // A leading blank entry lets the user select an empty cause value.
            ret.Add(new PageSearch_ListItem()
            {
                Value = "",
                Text = ""
            });

            foreach (ZenteniaMobile.Model.CausaleFermoImpianto item in items)
            {
                ret.Add(new PageSearch_ListItem()
                {
                    Value = item.Code,
                    Text = item.Descrizione + " (" + item.Index + ")"
                });



            }

            return ret;
        }

        /// <summary>
        /// The start label's picker opens at DataEOraFermoImpianto, or now when that has no value.
        /// It feeds the same SelectedDatePicker callback as the end label.
        /// </summary>
        private void LblInizioFermo_Tapped()
        {
            if (Impianto.FermoImpianto.DataEOraFermoImpianto.HasValue)
            {
                RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.OpenDatePicker(Impianto.FermoImpianto.DataEOraFermoImpianto.Value, this.SelectedDatePicker);
            }
            else
            {
                RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.OpenDatePicker(System.DateTime.Now, this.SelectedDatePicker);
            }
        }

        /// <summary>
        /// Opens the time picker at the current time of day and immediately applies the picked
        /// date. Until a time is chosen, the label shows that day at midnight.
        /// </summary>
        public void SelectedDatePicker(DateTime date)
        {


            RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.OpenTimerPicker(DateTime.Now.TimeOfDay, SelectedTimePicker);
            ReloadLabelDateTime(date, null);
        }

        public void SelectedTimePicker(TimeSpan time)
        {
            ReloadLabelDateTime(null, time);
        }

        /// <summary>
        /// Date and time arrive in separate calls. A date sets DateInizio to midnight of that day,
        /// and a later time keeps that day and replaces hours, minutes and seconds. For example,
        /// picking a day and then 14:30:00 gives that day at 14:30:00, with milliseconds dropped.
        /// </summary>
        public void ReloadLabelDateTime(DateTime? date, TimeSpan? time)
        {

            if (date.HasValue)
            { DateInizio = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day); }
            {
                // This block follows the date step in sequence, so a time is applied whether or
                // not a date was passed in the same call.
                if (time.HasValue)
                { DateInizio = new DateTime(DateInizio.Value.Year, DateInizio.Value.Month, DateInizio.Value.Day, time.Value.Hours, time.Value.Minutes, time.Value.Seconds); }
            }



            // Both labels are null-checked because only one is built per state. The single
            // DateInizio value is written to whichever exists, with Value and ValueText kept in
            // step.
            if (LblInizioFermo != null)
            {
                LblInizioFermo.Value = DateInizio.Value;
                LblInizioFermo.ValueText = DateInizio.Value.ToString();
            }

            if (dataORefineFermo != null)
            {
                dataORefineFermo.Value = DateInizio.Value;
                dataORefineFermo.ValueText = DateInizio.Value.ToString();
            }
        }
    }
}
