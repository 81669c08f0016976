/*
 * Lets a user pick an article, set a quantity from 0 to 50, and then add, resave or delete it as a
 * material line of the call, repair or maintenance visit passed to the constructor. The
 * constructor keeps that source object and either an ArticoloLetto_ListItem or an
 * ArticoloInterventi to edit; when both are null the page is in new mode. OnInit builds the search
 * box, the stepper and the filter menu, reading saved device parameters for the search mode and
 * four status flags. OnLoad then fills ListArticoli, which the add and save branches look up.
 * Search results and barcode reads both end in TxtArticolo_selectedItem, which writes family, code
 * and description into the article object being edited; the menu handler then sends that data to
 * the product client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.AppMag.Model;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using Plugin.TextToSpeech;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;
using EnStatoVisitaManutenzione = RenbeRex.ZenteniaMobile.Model.EnStatoVisitaManutenzione;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Intervento_Materiali_Dettaglio : ContentPage, Base.IPageModal, Base.IPage
    {
        #region Proprietà
        /// <summary>
        /// Host modal page. OnInit writes its subtitle and the menu actions call its Close, so it
        /// must be assigned before OnInit runs.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        /// <summary>
        /// Set once in the constructor and never changed. It picks between the Aggiungi menu and
        /// the Salva/Elimina pair, so an ArticoloTemp created later by the stepper or by a
        /// selection does not take the page out of new mode.
        /// </summary>
        bool IsNew;

        /// <summary>
        /// Article row being added or edited when no ArticoloIntervento was passed. The stepper
        /// handler and TxtArticolo_selectedItem create it on demand, so in new mode it starts null
        /// and gains values only as the user acts.
        /// </summary>
        private AppMag.Model.ArticoloLetto_ListItem ArticoloTemp { get; set; }
        /// <summary>
        /// Last result of CercaArticoli, and null until that method first runs. The Aggiungi and
        /// Salva lookups query it directly.
        /// </summary>
        private List<RenbeRex.AppMag.Model.Articolo> ListArticoli { get; set; }
        /// <summary>
        /// When set, it takes precedence over ArticoloTemp everywhere: the quantity, the selected
        /// article and the values sent by the menu all go to this object.
        /// </summary>
        private ArticoloInterventi ArticoloIntervento { get; set; }

        /// <summary>
        /// The constructor sets whichever of these three matches the type of Source; the others
        /// stay null. Each later branch that builds a request tests them in turn and uses the
        /// fields of the one that is set.
        /// </summary>
        private ChiamataDetail Chiamata { get; set; }
        private VisitaManutenzioneDetail VisitaManutenzione { get; set; }
        private RiparazioneDetail Riparazione { get; set; }

        /// <summary>
        /// Search control. Search_Filtri writes its filter settings, so OnInit creates it before
        /// calling that method.
        /// </summary>
        RenbeRex.GaltaZa.Control.TextBoxSearch txtArticolo;
        /// <summary>
        /// Search mode code: "0", "1", "2" or "3" as listed in ListValue, or empty. CercaArticoli
        /// uses it to decide which Get_ListaArticoli argument receives the typed text.
        /// </summary>
        public string Typesearch { get; private set; }
        TextBox TxtNote;
        /// <summary>
        /// The four choices of the "Ricerca per" filter, with values "0" to "3". Every filter entry
        /// built in Search_Filtri shares this list.
        /// </summary>
        List<PageSearch_ListItem> ListValue;
   
        /// <summary>
        /// Status filters passed to every filtered Get_ListaArticoli call. They are loaded from
        /// device parameters in Search_Filtri, then updated and saved back when the filter menu
        /// closes.
        /// </summary>
        bool Filtri_StatoAttivo = false;
        bool Filtri_StatoEliminabile = false;
        bool Filtri_StatoFuoriListino = false;
        bool Filtri_StatoNonUtilizzabile = false;
        #endregion

        /// <summary>
        /// Source is tested against each of the three job types. A Source of another type, or null,
        /// leaves all three null: the page then gets no subtitle, and the Aggiungi and Salva
        /// actions send nothing.
        /// </summary>
        public Page_Intervento_Materiali_Dettaglio(ArticoloLetto_ListItem articoloTemp, ArticoloInterventi articoloIntervento, Object Source)
        {
            InitializeComponent();

            this.ArticoloTemp = articoloTemp;
            ArticoloIntervento = articoloIntervento;

            if (Source is ChiamataDetail)
                Chiamata = (ChiamataDetail)Source;

            if (Source is RiparazioneDetail)
                Riparazione = (RiparazioneDetail)Source;

            if (Source is VisitaManutenzioneDetail)
                VisitaManutenzione = (VisitaManutenzioneDetail)Source;

            // New mode means there is nothing to edit: (null, null, call) gives true, while any
            // non-null article object gives false.
            if (ArticoloTemp == null && ArticoloIntervento == null)
                IsNew = true;
            else
                IsNew = false;
        }

        #region Controlli
        Label lblQuanti;
        Stepper stepper;
        #endregion

        #region Gestione Pagina
        /// <summary>
        /// Search_Filtri needs txtArticolo, so it runs only after the control has been created. The
        /// controls are added to ContentInput last, after all event hooks are attached.
        /// </summary>
        public void OnInit()
        {
            this.Title = App.BL.Get_LabelText(this, nameof(Title), "Materiali utilizzati");

            // The subtitle is the address of the plant of the source that is set; if more than one
            // were set, the later test would overwrite the earlier one.
            if (Chiamata != null)
                this.pageModalBase.subTitlePage = Chiamata.Impianto.IndirizzoCompleto;


            if (Riparazione != null)
                this.pageModalBase.subTitlePage = Riparazione.Impianto.IndirizzoCompleto;

            if (VisitaManutenzione != null)
                this.pageModalBase.subTitlePage = VisitaManutenzione.Impianto.IndirizzoCompleto;


            // The search box starts empty in new mode. Otherwise it shows the current article, as
            // "family - code description" for an ArticoloIntervento (for example "ABC - 123
            // Valve") or as "code description" for an ArticoloTemp.
            if(IsNew)
                txtArticolo = new TextBoxSearch(true, App.BL.Get_LabelText(this, "TxtArticolo_Title", "Ricerca articolo"), "", "", App.BL.Get_LabelText(this, "TxtArticolo_TitlePage", "Ricerca Articoli"));
            else
            {
                if (ArticoloIntervento == null)
                {
                    txtArticolo = new TextBoxSearch(true, App.BL.Get_LabelText(this, "TxtArticolo_Title", "Ricerca articolo"), ArticoloTemp.Code + " " + ArticoloTemp.Description, "", App.BL.Get_LabelText(this, "TxtArticolo_TitlePage", "Ricerca Articoli"));
                }
                else
                {
                    txtArticolo = new TextBoxSearch(true, App.BL.Get_LabelText(this, "TxtArticolo_Title", "Ricerca articolo"), ArticoloIntervento.FamigliaArticolo + " - " + ArticoloIntervento.CodiceArticolo + " " + ArticoloIntervento.Descrizione, "", App.BL.Get_LabelText(this, "TxtArticolo_TitlePage", "Ricerca Articoli"));
                }   
            }

            lblQuanti = new Label();
            lblQuanti.TextColor = Color.Black;

            // Quantities are whole steps from 0 to 50. The Stepper clamps any Value outside that
            // range, so a stored quantity of 60 shows as 50, and since stepper.Value is what the
            // menu sends, saving would send 50.
            stepper = new Stepper
            {
                Minimum = 0,
                Maximum = 50,
                Increment = 1
            };

            // The initial value is set before ValueChanged is hooked up, so loading the stored
            // quantity does not write back into the article objects.
            if (!IsNew)
            {
                if(ArticoloIntervento != null)
                {
                    stepper.Value = ArticoloIntervento.Quantita;
                }
                else
                {
                    stepper.Value = ArticoloTemp.Quantita;
                }
                
            }
            else
            {
                // New mode always starts at 0, so Aggiungi refuses the article until the user
                // raises the quantity.
                stepper.Value = 0;
            }

            stepper.ValueChanged += Stepper_ValueChanged;

            var StackLayoutQuantita = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                   lblQuanti,
                   stepper,
                }
            };

            // Shows the starting quantity. Afterwards Stepper_ValueChanged keeps the label in
            // step, for example "Quantità: 2" after two taps of + from 0.
            lblQuanti.Text = string.Format("Quantit\u00E0: {0}", stepper.Value);

            TxtNote = new TextBox(App.BL.Get_LabelText(this, "TxtNote", "Note"), "", App.BL.Get_LabelText(this, "TxtNote", ""), Color.Gray);

            // The binding hook and the start-of-search hook both end in TxtArticolo_binding, which
            // reruns CercaArticoli and rebuilds the result list.
            txtArticolo.binding += TxtArticolo_binding;
            txtArticolo.selectedItem += TxtArticolo_selectedItem;
            txtArticolo.inizioRicercaEvent += TxtArticolo_inizioRicercaEvent;
            txtArticolo.searchFilterClosedEvent += TxtArticolo_searchFilterClosedEvent;
            txtArticolo.BindingContextChanged += TxtArticolo_BindingContextChanged;

            // Loads the saved search mode and status flags and attaches the filter menu to
            // txtArticolo.
            Search_Filtri();

            ContentInput.Children.Add(txtArticolo);
            ContentInput.Children.Add(StackLayoutQuantita);

            LoadControlMenu();
        }

        private void TxtArticolo_BindingContextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies each stepper change into ArticoloIntervento when present, and otherwise into
        /// ArticoloTemp, creating an empty one first if needed. That empty object has no family or
        /// code, which the Aggiungi lookup allows for with ?? "".
        /// </summary>
        private void Stepper_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (ArticoloIntervento == null)
            {
                if (ArticoloTemp == null)
                    ArticoloTemp = new AppMag.Model.ArticoloLetto_ListItem();

                ArticoloTemp.Quantita = e.NewValue;
                lblQuanti.Text = string.Format("Quantit\u00E0: {0}", ArticoloTemp.Quantita);
            }
            else
            {
                ArticoloIntervento.Quantita = e.NewValue;
                lblQuanti.Text = string.Format("Quantit\u00E0: {0}", ArticoloIntervento.Quantita);
            }

        }

        /// <summary>
        /// Runs for a result picked in the search box and for a decoded barcode. item.Value holds
        /// family and code joined, as TxtArticolo_binding and LuncherBarCode build it.
        /// </summary>
        private void TxtArticolo_selectedItem(PageSearch_ListItem item, object source)
        {
            txtArticolo.Text = item.Text;

            if (ArticoloIntervento == null)
            {
                // An existing ArticoloTemp is kept so its Id still points at the stored row; a new
                // one is created only when none exists. stepper.Value is what gets sent.
                if (ArticoloTemp == null)
                    ArticoloTemp = new AppMag.Model.ArticoloLetto_ListItem();
                // The first three characters become the family and the rest the code: "ABC12345"
                // gives Famiglia "ABC" and Code "12345". This split matches the joined value only
                // when the family is three characters long, and a Value shorter than three
                // characters throws ArgumentOutOfRangeException.
                ArticoloTemp.Code = item.Value.Remove(0, 3);
                ArticoloTemp.Famiglia = item.Value.Substring(0, 3);
                ArticoloTemp.Description = item.Text;
            }
            else
            {
                ArticoloIntervento.CodiceArticolo = item.Value.Remove(0, 3);
                ArticoloIntervento.FamigliaArticolo = item.Value.Substring(0, 3);
                ArticoloIntervento.Descrizione = item.Text;
            }
        }

        /// <summary>
        /// Builds the filter menu for txtArticolo: one "Ricerca per" picker over ListValue and four
        /// on/off switches. Each entry has an Id that TxtArticolo_searchFilterClosedEvent switches
        /// on.
        /// </summary>
        void Search_Filtri()
        {
            List<ControlMenu_Filtri> FiltriSearch = new List<ControlMenu_Filtri>();

            ListValue = new List<PageSearch_ListItem>();

            PageSearch_ListItem itemBarCode = new PageSearch_ListItem();
            itemBarCode.Text = App.BL.Get_LabelText(this, "FiltriElencoMaterialiUtilizzati_LetturaBarcode", "Lettura Barcode ");
            itemBarCode.Value = "0";
            ListValue.Add(itemBarCode);

            PageSearch_ListItem itemCode = new PageSearch_ListItem();
            itemCode.Text = App.BL.Get_LabelText(this, "FiltriElencoMaterialiUtilizzati_CodiceArticolo", "Codice Articolo");
            itemCode.Value = "1";
            ListValue.Add(itemCode);

            PageSearch_ListItem itemdescr = new PageSearch_ListItem();
            itemdescr.Text = App.BL.Get_LabelText(this, "FiltriElencoMaterialiUtilizzati_DescrizioneArticolo", "Descrizione Articolo");
            itemdescr.Value = "2";
            ListValue.Add(itemdescr);

            PageSearch_ListItem itemtag = new PageSearch_ListItem();
            itemtag.Text = App.BL.Get_LabelText(this, "FiltriElencoMaterialiUtilizzati_TagNFC", "Tag NFC");
            itemtag.Value = "3";
            ListValue.Add(itemtag);

            // Saved search mode, read through the users client. It only sets the picker's initial
            // choice; Typesearch is read separately below.
            string SelectedValue = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.RicercaPer, EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati);

            // A flag is on only when its saved value is exactly "1"; a missing value or any other
            // value turns it off.
            Filtri_StatoAttivo = (App.BL.Get_DeviceParameter(EnDeviceParameter.StatoAttivo, EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati) == "1");

            Filtri_StatoEliminabile = (App.BL.Get_DeviceParameter(EnDeviceParameter.StatoEliminabile, EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati) == "1");

            Filtri_StatoFuoriListino = (App.BL.Get_DeviceParameter(EnDeviceParameter.StatoFuoriListino, EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati) == "1");

            Filtri_StatoNonUtilizzabile = (App.BL.Get_DeviceParameter(EnDeviceParameter.StatoNonUtilizzabile, EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati) == "1");


            // Typesearch is kept as read, possibly empty, even though SelectedValue is defaulted
            // to "0" below. Until a search starts and sets it, CercaArticoli takes the empty
            // branch.
            Typesearch = App.BL.Get_DeviceParameter(EnDeviceParameter.RicercaPer, EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati);

            // Defaults to "0", the first entry of ListValue, when nothing is saved.
            if (String.IsNullOrEmpty(SelectedValue))
                SelectedValue = "0";

            // Any exception in this block is swallowed, leaving SearchFilter_DataSourceControl
            // with only the entries added before the failure.
            try
            {
                txtArticolo.SearchFilter_Selected = SelectedValue;
                txtArticolo.inizioRicercaEvent += TxtArticolo_inizioRicercaEvent;
                txtArticolo.SearchFilter_Text = "Ricerca articolo";

                txtArticolo.SearchFilter_DataSourceControl = new List<ControlMenu_Filtri>();

                // The picker's label is looked up in ListValue by value. A saved value outside "0"
                // to "3" makes FirstOrDefault return null, so reading Text throws; the catch then
                // leaves the menu empty, without this entry or the four switches.
                txtArticolo.SearchFilter_DataSourceControl.Add(new ControlMenu_Filtri()
                {
                    ShowIconInfoInSwitchInfo = true,
                    BackgroundColor = Color.White,
                    Descrizione = "Ricerca per ",
                    Pagina = this,
                    Text = "",
                    TipoFiltro = EnOperazioneFiltri.TextBoxSearch,
                    Id = "RicercaPer",
                    ListValue = ListValue,
                    SelectValue = new PageSearch_ListItem
                    {
                        Value = SelectedValue,
                        Text = ListValue.Where(M => M.Value == SelectedValue).FirstOrDefault().Text
                    }

                });


                // Each switch starts at its flag and carries a bool SelectValue, which the close
                // handler casts back to bool.
                txtArticolo.SearchFilter_DataSourceControl.Add(new ControlMenu_Filtri()
                {
                    BackgroundColor = Color.White,
                    Descrizione = "Stato Attivo",
                    Text = "",
                    Pagina = this,
                    TipoFiltro = EnOperazioneFiltri.Switch_info,
                    Id = "StatoAttivo",
                    ListValue = ListValue,
                    SelectValue = Filtri_StatoAttivo
                });


                txtArticolo.SearchFilter_DataSourceControl.Add(new ControlMenu_Filtri()
                {
                    BackgroundColor = Color.White,
                    Descrizione = "Stato Eliminabile",
                    Text = "",
                    Pagina = this,
                    TipoFiltro = EnOperazioneFiltri.Switch_info,
                    Id = "StatoEliminabile",
                    ListValue = ListValue,
                    SelectValue = Filtri_StatoEliminabile
                });

                txtArticolo.SearchFilter_DataSourceControl.Add(new ControlMenu_Filtri()
                {
                    BackgroundColor = Color.White,
                    Descrizione = "Stato Fuori Listino",
                    Text = "",
                    Pagina = this,
                    TipoFiltro = EnOperazioneFiltri.Switch_info,
                    Id = "StatoFuoriListino",
                    ListValue = ListValue,
                    SelectValue = Filtri_StatoFuoriListino
                });

                txtArticolo.SearchFilter_DataSourceControl.Add(new ControlMenu_Filtri()
                {
                    BackgroundColor = Color.White,
                    Descrizione = "Stato non utilizzabile",
                    Text = "",
                    Pagina = this,
                    TipoFiltro = EnOperazioneFiltri.Switch_info,
                    Id = "StatoNonUtilizzabile",
                    ListValue = ListValue,
                    SelectValue = Filtri_StatoNonUtilizzabile
                });


                txtArticolo.searchFilterClosedEvent += TxtArticolo_searchFilterClosedEvent;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs when the filter menu closes and saves every entry: the picked search value as a
        /// string, and each switch as "1" or "0", the same encoding Search_Filtri reads back. Each
        /// switch also updates its field so the next search uses it. The picked search value
        /// updates only the saved parameter, not Typesearch.
        /// </summary>
        void TxtArticolo_searchFilterClosedEvent(List<ControlMenu_Filtri> Source)
        {
            foreach (ControlMenu_Filtri Filter in Source)
            {
                switch (Filter.Id)
                {
                    case "RicercaPer":
                        // The cast holds because the "RicercaPer" entry was created in
                        // Search_Filtri with a PageSearch_ListItem as its SelectValue.
                        PageSearch_ListItem SelItem = (PageSearch_ListItem)Filter.SelectValue;
                        App.BL.Set_DeviceParameter(EnDeviceParameter.RicercaPer, SelItem.Value.ToString(), EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati);
                        break;
                    case "StatoAttivo":
                        bool stAttivo = (bool)Filter.SelectValue;
                        Filtri_StatoAttivo = stAttivo;
                        if(stAttivo == true)
                            App.BL.Set_DeviceParameter(EnDeviceParameter.StatoAttivo, "1", EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati);
                        else
                            App.BL.Set_DeviceParameter(EnDeviceParameter.StatoAttivo, "0", EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati);
                        break;

                    case "StatoEliminabile":
                        bool stEliminabile = (bool)Filter.SelectValue;
                        Filtri_StatoEliminabile = stEliminabile;
                        if (stEliminabile == true)
                            App.BL.Set_DeviceParameter(EnDeviceParameter.StatoEliminabile, "1", EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati);
                        else
                            App.BL.Set_DeviceParameter(EnDeviceParameter.StatoEliminabile, "0", EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati);
                        break;
                    case "StatoFuoriListino":
                        bool stFuoriListino = (bool)Filter.SelectValue;
                        Filtri_StatoFuoriListino = stFuoriListino;
                        if (stFuoriListino == true)
                            App.BL.Set_DeviceParameter(EnDeviceParameter.StatoFuoriListino, "1", EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati);
                        else
                            App.BL.Set_DeviceParameter(EnDeviceParameter.StatoFuoriListino, "0", EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati);
                        break;
                    case "StatoNonUtilizzabile":
                        bool stNonUtilizzabile = (bool)Filter.SelectValue;
                        Filtri_StatoNonUtilizzabile = stNonUtilizzabile;
                        if (stNonUtilizzabile == true)
                            App.BL.Set_DeviceParameter(EnDeviceParameter.StatoNonUtilizzabile, "1", EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati);
                        else
                            App.BL.Set_DeviceParameter(EnDeviceParameter.StatoNonUtilizzabile, "0", EnDeviceParameterFuncion.Msol07_MaterialiUtilizzati);
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Starts a search: the chosen mode replaces Typesearch, then TxtArticolo_binding reruns
        /// CercaArticoli with the typed text, and the results become the control's DataSource. In
        /// CercaArticoli, "0" puts the text in the third Get_ListaArticoli argument, "1" in the
        /// second and "2" in the fourth; for "3" no branch runs and ListArticoli keeps its previous
        /// contents.
        /// </summary>
        void TxtArticolo_inizioRicercaEvent(string Text, string typesearch)
        {
            // Typesearch comes from the filter picked for this search: "0" searches by barcode,
            // "1" by code, "2" by description (the third and fourth Get_ListaArticoli arguments).
            Typesearch = typesearch;
            txtArticolo.DataSource = TxtArticolo_binding(Text);

            txtArticolo.Refresh();
        }

        /// <summary>
        /// Builds the bottom menu from GetControlMenuItems and handles every tap in one lambda. The
        /// lambda reads the page fields at tap time, so it sends whatever article and quantity are
        /// current.
        /// </summary>
        public void LoadControlMenu()
        {
            var ControlMenu = new Control.Chiamata_ControlMenu(GetControlMenuItems());
            ControlMenu.Tapped += (sender, e) =>
                {
                    string Famiglia = "";
                    string CodiceArticolo = "";
                    string Descrizione = "";
                    string IdArticoliInterventi = "";

                    // Values come from ArticoloIntervento when present, and otherwise from
                    // ArticoloTemp; with neither, all four stay empty strings. Family and code are
                    // kept apart here and joined only when sent.
                    if (ArticoloTemp != null || ArticoloIntervento != null)
                    {
                        Famiglia = ArticoloIntervento == null ? ArticoloTemp.Famiglia : ArticoloIntervento.FamigliaArticolo;
                        CodiceArticolo = ArticoloIntervento == null ? ArticoloTemp.Code : ArticoloIntervento.CodiceArticolo;
                        Descrizione = ArticoloIntervento == null ? ArticoloTemp.Description : ArticoloIntervento.Descrizione;
                        IdArticoliInterventi = ArticoloIntervento == null ? ArticoloTemp.Id : ArticoloIntervento.id;
                    }

                    // The tapped item's operation is cast back to EnOperazioniMaterialiUtilizzati;
                    // GetControlMenuItems only creates items whose operations appear as cases
                    // below.
                    switch ((EnOperazioniMaterialiUtilizzati)e.Item.Operazione)
                    {
                        // Aggiungi requires a quantity above 0 and an article not marked
                        // non-usable. It then sends the article for the source that is set, shows
                        // a confirmation and closes the page.
                        case EnOperazioniMaterialiUtilizzati.Aggiungi:
                            // The lookup runs against ListArticoli, so it only finds articles that
                            // the last CercaArticoli call loaded under the current status filters.
                            // If nothing matches, ArticoloFiltro is null and the state check is skipped.
                            var ArticoloFiltro = ListArticoli.Where(M => M.Famiglia.Trim() == (Famiglia ?? "").Trim() && M.Code.Trim() == (CodiceArticolo ?? "").Trim()).FirstOrDefault();
                            if (stepper.Value > 0)
                            {
                                // Compares enum names as strings, so an article whose Stato name
                                // is Non_Utilizzabile is refused with an alert and the page stays
                                // open.
                                if (ArticoloFiltro?.Stato.ToString() != EnStatoArticolo.Non_Utilizzabile.ToString())
                                {
                                    if (Chiamata != null)
                                    {
                                        // Sends family and code joined, the same form as the
                                        // search items' values, with the stepper value as
                                        // quantity. A call is keyed by Progressivo and Anno in the
                                        // second and third arguments; the other key arguments are
                                        // left null or empty.
                                        App.BL.Client.client_Products.Intervento_AggiungiArticoloLetto(App.BL.MagazzinoSequenza, Chiamata.Progressivo, Chiamata.Anno, null, "", "", "", null, null, null, null, null, null, "", Famiglia + CodiceArticolo, Descrizione, stepper.Value, IdArticoliInterventi);
                                        // For a call already in the Eseguita state, the stored row
                                        // is read back by the same call keys plus family and code.
                                        // It is then passed to Set_Interventi_MaterialiUtilizzati
                                        // as a one-item list.
                                        if (Chiamata.StatoChiamata.ToString() == EnStatoChiamata.Eseguita.ToString())
                                        {
                                            List<ArticoloLetto_ListItem> ListUpdate = new List<ArticoloLetto_ListItem>();
                                            var ArtAggiunto = App.BL.Client.client_Products.Get_ArticoloLetto(Chiamata.Progressivo, Chiamata.Anno, null, "", "", "", Famiglia, CodiceArticolo);

                                            ListUpdate.Add(ArtAggiunto);
                                            //Aggiorno lo stato della chiamata, la chiamata verrà aggiornata sul server dopo l'aggiunta dei MU
                                            App.BL.Client.client_Interventi.Set_Interventi_MaterialiUtilizzati(Chiamata,"", null, ListUpdate);
                                        }

                                        App.displayAlert("", App.BL.GetLabelText(this.ToString(), "Articolo_Aggiunto", "Articolo aggiunto"), "ok");
                                        pageModalBase.Close();
                                    }


                                    // A repair is keyed by IdCommessa alone, passed in the seventh
                                    // argument.
                                    if (Riparazione != null)
                                    {
                                        App.BL.Client.client_Products.Intervento_AggiungiArticoloLetto(App.BL.MagazzinoSequenza, null, null, null, "", "", Riparazione.IdCommessa, null, null, null, null, null, null, "", Famiglia + CodiceArticolo, Descrizione, stepper.Value, IdArticoliInterventi);
                                        // Same read-back as for a call, but Get_ArticoloLetto is
                                        // keyed by IdCommessa.
                                        if (Riparazione.StatoRiparazione.ToString() == EnStatoRiparazione.Eseguita.ToString())
                                        {
                                            List<ArticoloLetto_ListItem> ListUpdate = new List<ArticoloLetto_ListItem>();
                                            var ArtAggiunto = App.BL.Client.client_Products.Get_ArticoloLetto(null, null, null, "", "", Riparazione.IdCommessa, Famiglia, CodiceArticolo);

                                            ListUpdate.Add(ArtAggiunto);
                                            //Aggiorno lo stato della riparazione, la riparazione verrà aggiornata sul server dopo l'aggiunta dei MU
                                            App.BL.Client.client_Interventi.Set_Interventi_MaterialiUtilizzati(null, Riparazione.IdCommessa, null, ListUpdate);
                                        }

                                        App.displayAlert("", App.BL.GetLabelText(this.ToString(), "Articolo_Aggiunto", "Articolo aggiunto"), "ok");
                                        pageModalBase.Close();
                                    }

                                    if (VisitaManutenzione != null)
                                    {
                                        // A visit is keyed by its date as an integer, its type and
                                        // the plant code, passed in arguments four to six.
                                        App.BL.Client.client_Products.Intervento_AggiungiArticoloLetto(App.BL.MagazzinoSequenza, null, null, VisitaManutenzione.DataVisita_int, VisitaManutenzione.TipoVisita, VisitaManutenzione.Impianto.Codice, "", null, null, null, null, null, null, "", Famiglia + CodiceArticolo, Descrizione, stepper.Value, IdArticoliInterventi);
                                        if (VisitaManutenzione.StatoVisita.ToString() == EnStatoVisitaManutenzione.Eseguita.ToString())
                                        {
                                            List<ArticoloLetto_ListItem> ListUpdate = new List<ArticoloLetto_ListItem>();
                                            var ArtAggiunto = App.BL.Client.client_Products.Get_ArticoloLetto(null, null, VisitaManutenzione.DataVisita_int, VisitaManutenzione.TipoVisita, VisitaManutenzione.Impianto.Codice, "", Famiglia, CodiceArticolo);

                                            ListUpdate.Add(ArtAggiunto);
                                            //Aggiorno lo stato della visita, la visita verrà aggiornata sul server dopo l'aggiunta dei MU
                                            App.BL.Client.client_Interventi.Set_Interventi_MaterialiUtilizzati(null, "", VisitaManutenzione, ListUpdate);
                                        }

                                        App.displayAlert("", App.BL.GetLabelText(this.ToString(), "Articolo_Aggiunto", "Articolo aggiunto"), "ok");
                                        pageModalBase.Close();
                                        break;
                                    }
                                }
                                else
                                {
                                    App.displayAlert(App.BL.GetLabelText(this.ToString(), "Message_MaterialiUtilizzati_ArticoloNonUtilizzabile", "Articolo definito non utilizzabile"), "", "Cancel");
                                }

                            }
                            else
                            {
                                // Refuses a quantity of 0, the stepper's starting value in new
                                // mode.
                                App.displayAlert(App.BL.GetLabelText(this.ToString(), "Message_MaterialiUtilizzati_Quantit\u00E00", "Attenzione. La quantità dell'articolo è pari a 0"), "", "Cancel");
                            }

                            break;

                        // Deletes by row id. This item is offered only outside new mode, where at
                        // least one article object was passed, so the id comes from that object.
                        case EnOperazioniMaterialiUtilizzati.Elimina:
                            App.BL.Client.client_Products.EliminaArticoloLetto(IdArticoliInterventi);
                            App.displayAlert("", App.BL.GetLabelText(this.ToString(), "Articolo_eliminato", "Articolo eliminato"), "ok");
                            pageModalBase.Close();
                            break;
                        // Salva resends the edited article with its current quantity and row id
                        // through the same add call as Aggiungi. There is no quantity check here,
                        // so 0 is sent as is, and family and code are trimmed before being joined.
                        case EnOperazioniMaterialiUtilizzati.Salva:
                            // Like Aggiungi, this lookup compares the trimmed Famiglia and Code.
                            var Articolo = ListArticoli.Where(M => M.Famiglia.Trim() == Famiglia.Trim() && M.Code.Trim() == CodiceArticolo.Trim()).FirstOrDefault();
                            if (Articolo?.Stato.ToString() != EnStatoArticolo.Non_Utilizzabile.ToString())
                            {
                                if (Chiamata != null)
                                {
                                    App.BL.Client.client_Products.Intervento_AggiungiArticoloLetto(App.BL.MagazzinoSequenza, Chiamata.Progressivo, Chiamata.Anno, null, "", "", "", null, null, null, null, null, null, "", Famiglia.Trim() + CodiceArticolo.Trim(), Descrizione, stepper.Value, IdArticoliInterventi);
                                    App.displayAlert("", App.BL.GetLabelText(this.ToString(), "Articolo_Modificato", "Articolo modificato"), "Ok");
                                    pageModalBase.Close();
                                }

                                if (Riparazione != null)
                                {
                                    // For a repair, the confirmation appears only when the call
                                    // returns true, but the page closes either way.
                                    if (App.BL.Client.client_Products.Intervento_AggiungiArticoloLetto(App.BL.MagazzinoSequenza, null, null, null, "", "", Riparazione.IdCommessa, null, null, null, null, null, null, "", Famiglia.Trim() + CodiceArticolo.Trim(), Descrizione, stepper.Value, IdArticoliInterventi))
                                    {
                                        App.displayAlert("", App.BL.GetLabelText(this.ToString(), "Articolo_Modificato", "Articolo modificato"), "Ok");
                                    }

                                    pageModalBase.Close();
                                }

                                if (VisitaManutenzione != null)
                                {
                                    App.BL.Client.client_Products.Intervento_AggiungiArticoloLetto(App.BL.MagazzinoSequenza, null, null, VisitaManutenzione.DataVisita_int, VisitaManutenzione.TipoVisita, VisitaManutenzione.Impianto.Codice, "", null, null, null, null, null, null, "", Famiglia.Trim() + CodiceArticolo.Trim(), Descrizione, stepper.Value, IdArticoliInterventi);
                                    App.displayAlert("", App.BL.GetLabelText(this.ToString(), "Articolo_Modificato", "Articolo modificato"), "Ok");
                                    pageModalBase.Close();
                                    break;
                                }
                            }
                            else
                            {
                                App.displayAlert(App.BL.GetLabelText(this.ToString(), "Message_MaterialiUtilizzati_ArticoloNonUtilizzabile", "Articolo definito non utilizzabile"), "", "Cancel");
                            }
                            break;
                        // LuncherBarCode is async and is not awaited, so the handler returns at
                        // once and the read finishes later.
                        case EnOperazioniMaterialiUtilizzati.LetturaBarcode:
                            LuncherBarCode();
                            break;
                        default:
                            break;
                    }
                };
            ControlBar.Children.Add(ControlMenu);
        }


        /// <summary>
        /// Reads one barcode, reloads ListArticoli, and decodes the code to an article that it then
        /// selects. A failed scan and an undecodable code show the same failure message and leave
        /// the selected article unchanged.
        /// </summary>
        private async void LuncherBarCode()
        {
            var result = await Acr.BarCodes.BarCodes.Instance.Read();

            if (!result.Success)
            {
                await App.displayConfirm("Lettura barcode fallita!", "Impossibile leggere il barcode", "OK");
            }
            else
            {
                txtArticolo.Text = result.Code;
                // Reloads ListArticoli with no text criteria, filtered only by the current status
                // flags, so the add or save lookup has the full list to search.
                CercaArticoli(true);
                var articolo = App.BL.Client.client_Products.DecodificaArticoloDaBarcode(txtArticolo.Text);
                // A code no article has comes back "** Non codificato **", with no family or code to
                // split below: it is a failed read.
                if (articolo == null || articolo.Description == "** Non codificato **")
                {
                    await App.displayConfirm("Lettura barcode fallita!", "Impossibile leggere il barcode", "OK");
                    return;
                }
                // Builds an item shaped like a search result, with family and code joined, so that
                // TxtArticolo_selectedItem splits it the same way. Its Text also replaces the
                // barcode shown in the search box.
                PageSearch_ListItem FiltroArticolo = new PageSearch_ListItem { Text = articolo.Description, Value = articolo.Famiglia + articolo.Code };
                TxtArticolo_selectedItem(FiltroArticolo, null);
            }
        }

        /// <summary>
        /// New mode offers Aggiungi, and edit mode offers Salva and Elimina; barcode reading is
        /// offered in both, as the last item.
        /// </summary>
        public List<Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem> ListMenuItems = new List<Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            if (IsNew)
            {
                ListMenuItems.Add(new Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_salva.png",
                    Operazione = EnOperazioniMaterialiUtilizzati.Aggiungi,
                    Text = App.BL.Get_LabelText(this, EnOperazioniMaterialiUtilizzati.Aggiungi.ToString(), "Aggiungi")
                });
            }
            else
            {
                ListMenuItems.Add(new Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_salva.png",
                    Operazione = EnOperazioniMaterialiUtilizzati.Salva,
                    Text = App.BL.Get_LabelText(this, EnOperazioniMaterialiUtilizzati.Salva.ToString(), "Salva")
                });

                ListMenuItems.Add(new Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_elimina.png",
                    Operazione = EnOperazioniMaterialiUtilizzati.Elimina,
                    Text = App.BL.Get_LabelText(this, EnOperazioniMaterialiUtilizzati.Elimina.ToString(), "Elimina")
                });
            }

            ListMenuItems.Add(new Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem
            {
                BackgroundColor = Color.Transparent,
                IconImage = "ico_inventario.png",
                Operazione = EnOperazioniMaterialiUtilizzati.LetturaBarcode,
                Text = App.BL.Get_LabelText(this, EnOperazioniMaterialiUtilizzati.LetturaBarcode.ToString(), "Lettura Barcode")
            });

            return ListMenuItems;
        }

        /// <summary>
        /// Fills ListArticoli before any search so that the add and save lookups have data.
        /// </summary>
        public void OnLoad()
        {
            CercaArticoli(true);
        }

        /// <summary>
        /// Fills ListArticoli from the product client. With NoFilter, every text criterion is empty
        /// and only the status flags filter the list; otherwise Typesearch picks which argument
        /// receives txtArticolo.Text.
        /// </summary>
        void CercaArticoli(bool NoFilter)
        {
            string FindInRow = "";
            string FindInCode = "";
            string FindInDescript = "";
            string FindInTAG = "";

            if (NoFilter)
            {
                ListArticoli = App.BL.Client.client_Products.Get_ListaArticoli(FindInRow, FindInCode, FindInDescript, FindInTAG, Filtri_StatoAttivo, Filtri_StatoEliminabile, Filtri_StatoFuoriListino, Filtri_StatoNonUtilizzabile);

                return;
            }
            else
            {
                // These are separate ifs over distinct values, so at most one of them runs.
                if (Typesearch == "0")
                {
                    ListArticoli = App.BL.Client.client_Products.Get_ListaArticoli("", "", txtArticolo.Text, "", Filtri_StatoAttivo, Filtri_StatoEliminabile, Filtri_StatoFuoriListino, Filtri_StatoNonUtilizzabile);

                }

                if (Typesearch == "1")
                {
                    ListArticoli = App.BL.Client.client_Products.Get_ListaArticoli("", txtArticolo.Text, "", "", Filtri_StatoAttivo, Filtri_StatoEliminabile, Filtri_StatoFuoriListino, Filtri_StatoNonUtilizzabile, "");

                }

                if (Typesearch == "2")
                {
                    ListArticoli = App.BL.Client.client_Products.Get_ListaArticoli("", "", "", txtArticolo.Text, Filtri_StatoAttivo, Filtri_StatoEliminabile, Filtri_StatoFuoriListino, Filtri_StatoNonUtilizzabile, "");

                }

                // With no search mode set, all four status flags are passed as true instead of the
                // saved ones.
                if (string.IsNullOrEmpty(Typesearch))
                {
                    ListArticoli = App.BL.Client.client_Products.Get_ListaArticoli("", "", "", "", true, true, true,true, "");

                }
               
            }
        }

        /// <summary>
        /// Runs a search for the given text and maps each article to a result item. Source holds
        /// the article, Value holds family and code joined (Famiglia "ABC" and Code "123" give
        /// "ABC123"), and Text holds the description.
        /// </summary>
        private List<PageSearch_ListItem> TxtArticolo_binding(string text)
        {
            txtArticolo.Text = text;
            CercaArticoli(false);
            var ret = new List<PageSearch_ListItem>();

            foreach (var item in ListArticoli)
            {
                ret.Add(new PageSearch_ListItem { Source = item, Value = item.Famiglia + item.Code, Text = item.Description });
            }

            return ret;
        }

        #endregion
    }
}
