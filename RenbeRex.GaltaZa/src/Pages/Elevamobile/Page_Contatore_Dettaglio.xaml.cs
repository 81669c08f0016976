/*
 * Shows and edits one water-meter reading inside a modal popup. The constructor fixes the reading
 * date, OnInit puts a loading view in place, and OnLoad builds the grid of current and previous
 * values, installs the action bar and starts a five-second timer that recomputes consumption from
 * the typed reading. The action bar routes to Calcolo, to a reset of the inputs, to SalvaLettura,
 * or to SalvaLettura followed by closing the popup with the next meter's index. SalvaLettura runs
 * Validate first and writes into the shared Contatore object only when no error comes back. The
 * txtLettura, ddlListaCausali and consumoAttuale fields are created in OnLoad, so the menu
 * handler, the timer and validation all depend on OnLoad having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.GaltaZa.Model;
using static RenbeRex.GaltaZa.Control.Chiamata_ControlMenu;
using LettureIdriche_Contatore = RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore;


namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
	public partial class Page_Contatore_Dettaglio : ContentPage, IPageModal, IPage
	{
        /// <summary>
        /// Reading date, fixed once in the constructor; it is stamped onto the meter on every save
        /// and shown in the current column of the grid.
        /// </summary>
        DateTime _dataLettura;
        /// <summary>
        /// Index handed back through pageModalBase.Close when the user saves and moves on, so the
        /// caller can open the next meter.
        /// </summary>
        int _nextContatoreIndex;
        /// <summary>
        /// These three controls are created anew on each OnLoad. The menu handler, the timer and
        /// Validate read them, so they are null until OnLoad has run.
        /// </summary>
        TextBoxSearch ddlListaCausali { get; set; }
        TextBoxEntry txtLettura { get; set; }
        Label consumoAttuale { get; set; }
        /// <summary>
        /// Holds the popup that Calcolo opens with the calculation page.
        /// </summary>
        RenbeRex.GaltaZa.Pages.ModalPage PopupChiamataDetail;
        public Chiamata_Menu menu { get; set; }
        /// <summary>
        /// The meter being edited; SalvaLettura writes the entered values directly into this object
        /// before passing it to the client.
        /// </summary>
        public LettureIdriche_Contatore Contatore { get; set; }
        /// <summary>
        /// Modal that hosts this page. It must be assigned before OnInit, which writes its
        /// subtitle, and it is used both to close the page and to tell the timer when to stop.
        /// </summary>
        public RenbeRex.GaltaZa.Pages.ModalPage pageModalBase { get; set; }
        public RenbeRex.GaltaZa.Pages.ModalPage pageConfirmNFC { get; set; }

        /// <summary>
        /// Any exception while fixing the date is swallowed, for example a missing device parameter
        /// or one not in dd/MM/yyyy form. In that case _dataLettura stays DateTime.MinValue and
        /// _nextContatoreIndex stays zero, because its assignment comes after the parse.
        /// </summary>
        public Page_Contatore_Dettaglio(LettureIdriche_Contatore contatore, int nextContatoreIndex, bool reload)
        {
            InitializeComponent();
            try
            {
                this.Contatore = contatore;
                // An existing reading date is kept. Otherwise the date is the reading date chosen
                // on the buildings page, read back with the dd/MM/yyyy format it is kept in.
                if (Contatore.DataLetturaAttuale != null)
                    _dataLettura = Contatore.DataLetturaAttuale.Value;
                else
                    _dataLettura = DateTime.ParseExact(App.BL.Get_DeviceParameter(EnDeviceParameter.UltimaDataRilevazioneConsumi, EnDeviceParameterFuncion.LetturaIdrici), "dd/MM/yyyy", System.Globalization.CultureInfo.CurrentCulture);
                _nextContatoreIndex = nextContatoreIndex;
            }
            catch (Exception er)
            {

            }
            // With reload true the page builds its content at once. OnLoad reads Contatore and
            // _dataLettura, so it runs only after both are set.
            if (reload)
                OnLoad(true);
        }
        /// <summary>
        /// Metodo chiamato da RootPage per l'init
        /// </summary>
        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;
            this.Title = App.BL.Get_LabelText(this, "Title", "Dettaglio contatore");
            // The placeholders [CONDOMINO] and [CODICE] in the label text are replaced with the
            // meter's RagioneSociale and Codice.
            this.pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_", "Dettaglio del contatore del condomino [CONDOMINO] ([CODICE])").Replace("[CONDOMINO]", Contatore.RagioneSociale).Replace("[CODICE]", Contatore.Codice);
            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;

            //inserisco mentre carica
            this.scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { MasterDetail.RootPage.InitLoading() }
            };
        }
        /// <summary>
        /// Each label is looked up under the operation's enum name. The order of this list is not
        /// the display order; LoadControlMenu picks the items out by operation.
        /// </summary>
        public List<Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenuItem>{
                new Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_contatore_calcolo.png",
                    Operazione= EnOperazioniContatore.Calcolo,
                    Text = App.BL.Get_LabelText(this, EnOperazioniContatore.Calcolo.ToString(), "Calcolo")
                },
                new Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_contatore_annulla.png",
                    Operazione= EnOperazioniContatore.Annulla,
                    Text = App.BL.Get_LabelText(this, EnOperazioniContatore.Annulla.ToString(), "Annulla")
                },
                new Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_contatore_successivo.png",
                    Operazione= EnOperazioniContatore.SalvaEVaiContatoreSuccessivo,
                    Text = App.BL.Get_LabelText(this, EnOperazioniContatore.SalvaEVaiContatoreSuccessivo.ToString(), "Salva e vai al contatore successivo")
                },
                new Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_salva.png",
                    Operazione= EnOperazioniContatore.Salva,
                    Text = App.BL.Get_LabelText(this, EnOperazioniContatore.Salva.ToString(), "Salva")
                }

            };
        }
        /// <summary>
        /// Clears ControlBar and adds a fresh menu. It is called at the end of every OnLoad, so
        /// each rebuild also wires a new Tapped handler.
        /// </summary>
        public void LoadControlMenu()
        {
            List<Chiamata_ControlMenuItem> items = GetControlMenuItems();

            // Fixes the bar order as Calcolo, Annulla, Salva, then SalvaEVaiContatoreSuccessivo.
            Chiamata_ControlMenu controlmenu = new Chiamata_ControlMenu(new List<Chiamata_ControlMenuItem>
            {
                   items.Where(M => (EnOperazioniContatore)M.Operazione == EnOperazioniContatore.Calcolo).FirstOrDefault(),
                   items.Where(M => (EnOperazioniContatore)M.Operazione == EnOperazioniContatore.Annulla).FirstOrDefault(),
                   items.Where(M => (EnOperazioniContatore)M.Operazione == EnOperazioniContatore.Salva).FirstOrDefault(),
                   items.Where(M => (EnOperazioniContatore)M.Operazione == EnOperazioniContatore.SalvaEVaiContatoreSuccessivo).FirstOrDefault(),
            });
            controlmenu.Tapped += (sender, e) =>
            {

                switch ((EnOperazioniContatore)e.Item.Operazione)
                {
                    case EnOperazioniContatore.Calcolo:
                        Calcolo();
                        break;
                    // Annulla resets only the on-screen inputs; Contatore is untouched, so a
                    // reading saved earlier stays saved until the next save.
                    case EnOperazioniContatore.Annulla:
                        txtLettura.Text = "";
                        // Selecting the causale with value "0" returns the dropdown to the
                        // no-causale state, which is the state Validate requires alongside a typed
                        // reading.
                        ddlListaCausali.SelectedValue = App.BL.Client.client_LettureIdriche.Lista_CausaliNonLettura().Where(M => M.Value == "0").FirstOrDefault();
                        // The box text is copied from the selected item so that what is shown
                        // matches the selection.
                        ddlListaCausali.Text = ddlListaCausali.SelectedValue.Text;
                        consumoAttuale.Text = "";
                        break;
                    case EnOperazioniContatore.SalvaEVaiContatoreSuccessivo:
                        // The popup closes only when the save passed validation. A failed
                        // validation leaves the user on this meter with the alert.
                        if (SalvaLettura())
                            ContatoreSuccessivo();
                        break;
                    case EnOperazioniContatore.Salva:
                        SalvaLettura();
                        break;
                }

            };
            this.ControlBar.Padding = 1;
            this.ControlBar.Children.Clear();
            this.ControlBar.Children.Add(controlmenu);
        }
        /// <summary>
        /// Chiude la pagina passando l'indice del contatore successivo
        /// </summary>
        private void ContatoreSuccessivo()
        {
            this.pageModalBase.Close(_nextContatoreIndex, true);
        }
        /// <summary>
        /// Returns true after a successful save and false after a validation failure, when
        /// Validate's message has been shown in an alert. Exceptions from parsing or from the
        /// client save are rethrown to the tap handler.
        /// </summary>
        private bool SalvaLettura()
        {
            bool saved;
            string _error = Validate();
            if (String.IsNullOrEmpty(_error))
            {
                try
                {
                    // Runs only after Validate returned no error. An empty reading with a causale
                    // is saved as no reading and no consumption.
                    Contatore.LetturaAttuale = String.IsNullOrEmpty(txtLettura.Text) ? (int?)null : Convert.ToInt32(txtLettura.Text);
                    Contatore.ConsumoAttuale = String.IsNullOrEmpty(txtLettura.Text) ? null : GetConsumoAttuale();
                    // When no item is selected, the stored causale keeps its previous value.
                    if (ddlListaCausali.SelectedValue != null)
                        Contatore.CausaleNonLettura = ddlListaCausali.SelectedValue.Value;
                    // Stamps the date fixed in the constructor, so the first save of a meter with
                    // no reading date records the device-parameter date.
                    Contatore.DataLetturaAttuale = _dataLettura;
                    // The reference period is taken from the first ConvertiParametri entry with
                    // the same processing type. Semestrale, Annuale and any other type leave
                    // PeriodoRiferimento as it was.
                    switch (Contatore.TipoElaborazione)
                    {
                        case LettureIdriche_EnTipoElaborazione.Mensile:
                            Contatore.PeriodoRiferimento =
                                App.BL.Client.client_LettureIdriche.ConvertiParametri()
                                .Where(M => M.TipoElaborazione == LettureIdriche_EnTipoElaborazione.Mensile)
                                .FirstOrDefault().Periodo;
                            break;
                        case LettureIdriche_EnTipoElaborazione.Trimestrale:
                            Contatore.PeriodoRiferimento =
                                App.BL.Client.client_LettureIdriche.ConvertiParametri()
                                .Where(M => M.TipoElaborazione == LettureIdriche_EnTipoElaborazione.Trimestrale)
                                .FirstOrDefault().Periodo;
                            break;
                        case LettureIdriche_EnTipoElaborazione.BimestraleDispari:
                            Contatore.PeriodoRiferimento =
                                  App.BL.Client.client_LettureIdriche.ConvertiParametri()
                                .Where(M => M.TipoElaborazione == LettureIdriche_EnTipoElaborazione.BimestraleDispari)
                                .FirstOrDefault().Periodo;
                            break;
                        case LettureIdriche_EnTipoElaborazione.BimestralePari:
                            Contatore.PeriodoRiferimento =
                                  App.BL.Client.client_LettureIdriche.ConvertiParametri()
                                .Where(M => M.TipoElaborazione == LettureIdriche_EnTipoElaborazione.BimestralePari)
                                .FirstOrDefault().Periodo;

                            break;
                        case LettureIdriche_EnTipoElaborazione.Semestrale:
                            break;
                        case LettureIdriche_EnTipoElaborazione.Annuale:
                            break;
                    }
                    // IsSaved and the other fields are set on the object before the client call.
                    // If that call throws, they remain changed on Contatore while the exception
                    // propagates.
                    Contatore.IsSaved = true;
                    App.BL.Client.client_LettureIdriche.SalvaLettura(Contatore);
                    App.displayAlert(App.BL.Get_LabelText(this, "SalvaLettura_Ok_title", ""), App.BL.Get_LabelText(this, "SalvaLettura_Ok_message", "Salvataggio della lettura avvenuto con successo"), App.BL.Get_LabelText(this, "SalvaLettura_Ok_close", "OK"));
                   
                    saved = true;
                }
                catch (Exception er)
                {

                    throw;
                }
            }
            else
            {
                // Validation failed: nothing on Contatore has been changed at this point.
                App.displayAlert(App.BL.Get_LabelText(this, "SalvaLettura_Errore_title", "Attenzione"), App.BL.Get_LabelText(this, "SalvaLettura_Errore_message", _error), App.BL.Get_LabelText(this, "SalvaLettura_Errore_close", "Chiudi"));
                return false;

            }
            return saved;
        }
        /// <summary>
        /// Parses the text box, not the saved value, so the timer and SalvaLettura both see what is
        /// typed now. Text that is not a number makes Convert.ToInt32 throw. Meter types other than
        /// the three handled return 0.
        /// </summary>
        private int? GetConsumoAttuale()
        {
            int? _consumo = 0;
            int _letturaInserita = Convert.ToInt32(txtLettura.Text);
            switch (Contatore.TipoContatore)
            {
                case LettureIdriche_EnTipoContatore.Primario:
                case LettureIdriche_EnTipoContatore.Secondario:
                    // Counting-up meters give current minus previous. For example, previous 1200
                    // and entered 1250 gives 50. With no previous reading the consumption is
                    // null.
                    _consumo = _letturaInserita - Contatore.LetturaPrecedente;
                    break;
                // Backward meters count down, so the difference is reversed. For example, previous
                // 800 and entered 750 gives 50. This is also null when there is no previous
                // reading.
                case LettureIdriche_EnTipoContatore.Rovescio:
                    _consumo = Contatore.LetturaPrecedente - _letturaInserita;
                    break;
            }
            return _consumo;
        }

        
        /// <summary>
        /// Checks the saved LetturaAttuale, not the text box, so a reading must have gone through
        /// SalvaLettura before the calculation page opens.
        /// </summary>
        private void Calcolo()
        {
            if (Contatore.LetturaAttuale != null)
            {
                Page_LetturaCalcolo page = new Page_LetturaCalcolo(Contatore,true);
                PopupChiamataDetail = MasterDetail.RootPage.NavigateToPopup(page, false);
            }
            else
                App.displayAlert(App.BL.Get_LabelText(this, "Calcolo_Errore_title", "Attenzione"), App.BL.Get_LabelText(this, "Calcolo_Errore_message", "Non è possibile effettuare il calcolo se non si è ancora salvata la lettura"), App.BL.Get_LabelText(this, "Calcolo_Errore_close", "OK"));
        }
        /// <summary>
        /// Refreshes the root page first, then loads this page's XAML again through
        /// InitializeComponent.
        /// </summary>
        private void Popup_OnClose(object param, bool saved, Action callback)
        {
            MasterDetail.RootPage.refresh();
            InitializeComponent();
        }
        /// <summary>
        /// Parameterless form that always does a full load.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }
        /// <summary>
        /// Builds the whole view from Contatore each time. A new text box, dropdown and consumption
        /// label replace the old ones, so anything typed but not saved before a reload is lost.
        /// </summary>
        public void OnLoad(bool reload)
        {
            StackLayout Content = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
           

            #region GRIGLIA INFORMAZIONI CONTATORI
            string _desTpElab = "";
            // Only four processing types get a description; Semestrale, Annuale and any other
            // value show empty text.
            switch (Contatore.TipoElaborazione)
            {
                case LettureIdriche_EnTipoElaborazione.Mensile:
                    _desTpElab = "Mensile";
                    break;
                case LettureIdriche_EnTipoElaborazione.Trimestrale:
                    _desTpElab = "Trimestrale";
                    break;
                case LettureIdriche_EnTipoElaborazione.BimestraleDispari:
                    _desTpElab = "Bimestrale Dispari";
                    break;
                case LettureIdriche_EnTipoElaborazione.BimestralePari:
                    _desTpElab = "Bimestrale Pari";
                    break;
                case LettureIdriche_EnTipoElaborazione.Semestrale:

                    break;
                case LettureIdriche_EnTipoElaborazione.Annuale:

                    break;
            }

            // The box starts with the saved current reading, or empty if there is none, and uses
            // the numeric keyboard.
            txtLettura = new TextBoxEntry("", Contatore.LetturaAttuale.HasValue ? Contatore.LetturaAttuale.Value.ToString() : "", "", Color.Black, null, null) { KeyBoardType = Keyboard.Numeric };

            //Contatore
            Content.Children.Add(
               new LabelValue_Detail(
                     "Cont.:"
                    , Contatore.RagioneSociale
                    , "lblContatoreRagSoc"
                    ,this
                 )
                );
           
            //Tipo Elab
            Content.Children.Add(
                new LabelValue_Detail(
                      "Tipo elab.:"
                     , _desTpElab
                     ,"lblContatore_TpElab"
                    ,this
                  )
                 );

            // Column 0 holds the row titles, column 1 the current values and column 2 the previous
            // ones. The rows are header, date, reading, causale and consumption. Children.Add
            // takes the column before the row.
            var gridInfoContatore = new Grid();
            gridInfoContatore.Children.Add(new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = App.BL.Get_LabelText(this, "grid_LetturaAttuale", "Attuale"),
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            }, 1, 0);
            gridInfoContatore.Children.Add(new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = App.BL.Get_LabelText(this, "grid_LetturaPrecedente", "Precedente"),
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            }, 2, 0);

            //DATA LETTURE
            gridInfoContatore.Children.Add(new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = App.BL.Get_LabelText(this, "grid_DataLettura", "Data"),
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            }, 0, 1);
            // With the "yyy" specifier the year is printed with at least three digits, so a
            // four-digit year appears in full.
            gridInfoContatore.Children.Add(new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = _dataLettura.ToString("dd/MM/yyy"),
                TextColor = Color.Black
            }, 1, 1);
            gridInfoContatore.Children.Add(new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = Contatore.DataLetturaPrecedente != null ? Contatore.DataLetturaPrecedente.Value.ToString("dd/MM/yyy") : "",
                TextColor = Color.Black
            }, 2, 1);

            //LETTURA
            gridInfoContatore.Children.Add(new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = App.BL.Get_LabelText(this, "grid_Lettura", "Lettura"),
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            }, 0, 2);
            // The editable box sits in the current column, beside the previous reading.
            gridInfoContatore.Children.Add(txtLettura, 1, 2);
            gridInfoContatore.Children.Add(new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = Contatore.LetturaPrecedente != null ? Contatore.LetturaPrecedente.Value.ToString() : "",
                TextColor = Color.Black
            }, 2, 2);

            //CAUSALE NON LETTURA
            gridInfoContatore.Children.Add(new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = App.BL.Get_LabelText(this, "grid_CausNl", "Caus. NL"),
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black
            },0,3);
            //POPULIAMO DDL
            ddlListaCausali = new TextBoxSearch(true,"", Contatore.CausaleNonLettura, "popupCausaliNonLettura", App.BL.Get_LabelText(this, "CausaliTitle", "Seleziona la causale non lettura"), false, App.BL.Client.client_LettureIdriche.Lista_CausaliNonLettura());
            // The handler is attached to the newly created control on every OnLoad.
            ddlListaCausali.selectedItem += DdlListaCausali_selectedItem ;
            try
            {
                // Whatever the constructor chose from Contatore.CausaleNonLettura, the control is
                // then set to the item with value "0". If no such item exists, FirstOrDefault
                // gives null, the .Text access throws, and the catch leaves the control as
                // constructed with SelectedValue not set here.
                ddlListaCausali.Text = (ddlListaCausali.DataSource.Where(M => M.Value == 0.ToString()).FirstOrDefault().Text);
                ddlListaCausali.SelectedValue = ddlListaCausali.DataSource.Where(M => M.Value == 0.ToString()).FirstOrDefault();
            }
            catch
            {
            }
            //SELEZIONATO DALLA ZENTENIA
            gridInfoContatore.Children.Add(ddlListaCausali, 1, 3);
            // Shows the stored Contatore.CausaleNonLettura value as plain text in the previous
            // column.
            gridInfoContatore.Children.Add(new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = Contatore.CausaleNonLettura,
                TextColor = Color.Black
            }, 2, 3);

            gridInfoContatore.Children.Add(new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = App.BL.Get_LabelText(this, "grid_Consumo", "Consumo"),
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            }, 0, 4);

            // Kept in a field so the timer and Annulla can update it after the grid is built.
            consumoAttuale =  new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = Contatore.ConsumoAttuale != null ? Contatore.ConsumoAttuale.Value.ToString() : "",
                TextColor = Color.Black
            };
            gridInfoContatore.Children.Add(consumoAttuale, 1, 4);

            gridInfoContatore.Children.Add(new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = Contatore.ConsumoPrecedente != null ? Contatore.ConsumoPrecedente.Value.ToString() : "",
                TextColor = Color.Black
            }, 2, 4);
            gridInfoContatore.Padding = new Thickness(0, 10, 0, 0);
            Content.Children.Add(gridInfoContatore);
            #endregion

            // OnInit left a StackLayout holding the loading view, and its children are cleared
            // here. Whichever layout results, the next statement replaces the scroll content with
            // a new layout holding the grid.
            if (this.scrollContent.Content is StackLayout)
            {

                try
                {
                    //di fatto si comporta come una clea history.tolgo tutti gli item della history.
                    ((StackLayout)this.scrollContent.Content).Children.Clear();
                }
                catch
                {
                    this.scrollContent.Content = new StackLayout()
                    {
                        BackgroundColor = Color.Transparent,
                        Orientation = StackOrientation.Vertical,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(5, 0, 5, 0)
                    };
                }
            }
            this.scrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { Content }
            };
            // Each call to OnLoad starts a further timer. Every timer keeps ticking until its tick
            // finds pageModalBase off the modal stack.
            LoadControlMenu();
            /////////////Ogni 5 sec ricarico il Consumo Attuale
            Device.StartTimer(new TimeSpan(0, 0, 5), TimerTick);
        }
        /// <summary>
        /// Ogni N sec va a calcolare il consumo attuale
        /// in base a quello che viene scritto nelle letture il consumo cambia in tempo reale
        /// </summary>
        /// <returns></returns>
        private bool TimerTick()
        {
            // Nothing is recomputed while the box is empty, so the label keeps its last text. A
            // null result from GetConsumoAttuale prints as an empty string.
            if (!String.IsNullOrEmpty(txtLettura.Text))
            {
                consumoAttuale.Text = GetConsumoAttuale().ToString();
            }
            // Repeats only while this meter's popup is still open.
            return Application.Current.MainPage.Navigation.ModalStack.Contains(pageModalBase);
        }

        /// <summary>
        /// Copies the chosen item's text into the box. SelectedValue, which Validate and
        /// SalvaLettura read, is not set in this handler.
        /// </summary>
        private void DdlListaCausali_selectedItem( PageSearch_ListItem item , object source)
        {
            ddlListaCausali.Text = item.Text;
        }

        /// <summary>
        /// Returns the message for the first rule broken, or null when the input may be saved. A
        /// causale value of "0" means no causale: an empty reading needs a causale other than "0",
        /// and a typed reading needs "0". SelectedValue must be non-null, since both of the first
        /// two checks read its Value.
        /// </summary>
        private string Validate()
        {
            if (String.IsNullOrEmpty(txtLettura.Text) && ddlListaCausali.SelectedValue.Value == "0")
                return App.BL.Get_LabelText(this, "Validation_ErroreLetturaVuota", "Impossibile salvare una lettura vuota se non si specifica una causale non lettura");
            if (!String.IsNullOrEmpty(txtLettura.Text) && ddlListaCausali.SelectedValue.Value != "0")
                return App.BL.Get_LabelText(this, "Validation_ErroreLetturaVuota", "Impossibile salvare una lettura se si è specificata una causale Non Lettura");
            // A backward meter must not rise. For example, previous 800 and entered 820 is
            // refused, while 800 itself passes. With no previous reading the check is skipped.
            if (Contatore.TipoContatore == LettureIdriche_EnTipoContatore.Rovescio && !String.IsNullOrEmpty(txtLettura.Text))
            {
                int _letturaInserita = Convert.ToInt32(txtLettura.Text);
                if (_letturaInserita > Contatore.LetturaPrecedente && Contatore.LetturaPrecedente != null)
                    return App.BL.Get_LabelText(this, "Validation_ErroreLetturaContatoreRovescio", "Impossibile salvare una lettura maggiore della lettura precedente se il tipo di contatore è 'Rovescio'");

            }
            // Forward meters must not fall. For example, previous 1200 and entered 1150 is
            // refused, while an equal reading passes. With no previous reading the check is
            // skipped.
            if ((Contatore.TipoContatore == LettureIdriche_EnTipoContatore.Primario || Contatore.TipoContatore == LettureIdriche_EnTipoContatore.Secondario) && !String.IsNullOrEmpty(txtLettura.Text))
            {
                int _letturaInserita = Convert.ToInt32(txtLettura.Text);
                if (_letturaInserita < Contatore.LetturaPrecedente && Contatore.LetturaPrecedente != null)
                    return App.BL.Get_LabelText(this, "Validation_ErroreLetturaContatorePrimarioOSecondario", "Impossibile salvare una lettura minore della lettura precedente se il tipo di contatore è 'Primario' o 'Secondario'");

            }
            // Null means valid; SalvaLettura tests the result with IsNullOrEmpty.
            return null;
        }
    }
}
