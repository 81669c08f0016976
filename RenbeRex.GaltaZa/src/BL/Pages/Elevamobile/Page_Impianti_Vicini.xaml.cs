/*
 * Shows a list of installations near a given installation, searched either from the technician's
 * position or from the installation's own position, and opens a visit detail page when a row is
 * tapped. The constructor shows a loading dialog and stores the installation and search mode.
 * OnInit builds the list and a bottom bar, so it must run before OnLoad, and pageModalBase must
 * already be assigned. OnLoad fetches the list for the current mode, binds it, rebuilds the bar's
 * menu and calls the loading dialog again. Each menu button changes TipoRicerca and reloads.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Impianto = RenbeRex.GaltaZa.BL.DataModel.Impianto;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_Impianti_Vicini : ContentPage, IPageModal, IPage
    {
        public callbackDelegate callbackPhoto;
        CustomGrid ListImpianti { get; set; }
        public Impianto Impianto { get; set; }
        /// <summary>
        /// Must be set before OnInit runs, because OnInit writes its subTitlePage.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        public ModalPage PopupVisitaDetail { get; set; }
        /// <summary>
        /// Latest fetched result, replaced on every OnLoad and bound as the ListView source.
        /// </summary>
        List<Lista_ImpiantiVicini_Item> ElencoGiro;
        public List<Lista_ImpiantiVicini_Item> List { get; set; }
        /// <summary>
        /// Opens the loading dialog before any data exists; OnLoad makes the matching call once the
        /// list is bound.
        /// </summary>
        public Page_Impianti_Vicini(Impianto impianto, EnOperazioniImpiantiVicini tipoRicerca)
        {
            InitializeComponent();
            App.BL.SystemUtility.LoadingDialog(App.BL.Get_LabelText(this, "caricamentoInCorso", @"Caricamento in corso"), false, null, null);

            try
            {

                TipoRicerca = tipoRicerca;
              
                Impianto = impianto;

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Builds the whole UI in code: the list fills the page, with stackBar below it holding the
        /// search-mode menu. It reads Impianto.IndirizzoCompleto, so Impianto must not be null.
        /// </summary>
        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;
            this.Title = App.BL.Get_LabelText(this, "Title", @"Impianti più vicini");
            pageModalBase.subTitlePage = "20 impianti più vicini " + Impianto.IndirizzoCompleto;
            viewList = new ListView { HasUnevenRows = true };
            viewList.ItemTemplate = new DataTemplate(typeof(Control_ListaImpiantiVicini));
            viewList.VerticalOptions = LayoutOptions.FillAndExpand;
            viewList.HorizontalOptions = LayoutOptions.StartAndExpand;
            viewList.HeightRequest = 1000;

            stackBar = new StackLayout { HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.EndAndExpand };

            // Removing before adding keeps exactly one tap handler attached.
            viewList.ItemTapped -= ListImpianti_ItemTapped;
            viewList.ItemTapped += ListImpianti_ItemTapped;
            var sl = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, BackgroundColor = AppStyle.PageBG_color, Children = { viewList, stackBar } };
            // Needs stackBar, so it has to come after stackBar is created above.
            LoadControlMenu();
            this.Content = sl;

        }

        /// <summary>
        /// Row chosen by the last tap; OnLoad clears it.
        /// </summary>
        Lista_ImpiantiVicini_Item impiantoSelezionato { get; set; }
        /// <summary>
        /// Builds a new visit item from the tapped row's Intervento, which must be a
        /// Lista_VisitaManutenzione_Giro_Item or the cast throws. Most fields are copied unchanged,
        /// but DataPrevista takes Visita_Data, meseProssimaVisita_description is meseProssimaVisita
        /// as text, IDCache goes through Convert.ToInt32, and distance comes from the list row's
        /// Distanza rather than from Intervento.
        /// </summary>
        private void ListImpianti_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            impiantoSelezionato = (Lista_ImpiantiVicini_Item)e.Item;
            var impiantoGiroSelected = (Lista_VisitaManutenzione_Giro_Item)impiantoSelezionato.Intervento;
            var NewPage = new Page_VisitaManutenzione_Giro_Dettaglio(new Lista_VisitaManutenzione_Giro_Item
            {
                DataPrevista = impiantoGiroSelected.Visita_Data,
                Stato = impiantoGiroSelected.Stato,
                Visita_Stato = impiantoGiroSelected.Visita_Stato,
                RisorsaAssegnata = impiantoGiroSelected.RisorsaAssegnata,
                Visita_Data = impiantoGiroSelected.Visita_Data,
                Visita_Data_int = impiantoGiroSelected.Visita_Data_int,
                Visita_Tipo = impiantoGiroSelected.Visita_Tipo,
                Visita_Tipo_ToString = impiantoGiroSelected.Visita_Tipo_ToString,
                Cliente_NomeCompleto = impiantoGiroSelected.Cliente_NomeCompleto,
                annoProssimaVisita = impiantoGiroSelected.annoProssimaVisita,
                DataProxVisitaManutenzione = impiantoGiroSelected.DataProxVisitaManutenzione,
                DataProxVisitaSemestrale = impiantoGiroSelected.DataProxVisitaSemestrale,
                DataProxVisitaManutenzioneDescrizione = impiantoGiroSelected.DataProxVisitaManutenzioneDescrizione,
                DataProxVisitaSemestraleDescrizione = impiantoGiroSelected.DataProxVisitaSemestraleDescrizione,
                Data=impiantoGiroSelected.Data,
                CompanyCode = impiantoGiroSelected.CompanyCode,
                CustomerCode = impiantoGiroSelected.CustomerCode,
                DataLastUpdate = impiantoGiroSelected.DataLastUpdate,
                DataUltimaVisitaManutenzione = impiantoGiroSelected.DataUltimaVisitaManutenzione,
                DescrizioneGiroAutomatico = impiantoGiroSelected.DescrizioneGiroAutomatico,
                GiorniTraVisite = impiantoGiroSelected.GiorniTraVisite,
                IDCache = Convert.ToInt32(impiantoGiroSelected.IDCache),
                IdRiga = impiantoGiroSelected.IdRiga,
                Impianto_CodFabbr = impiantoGiroSelected.Impianto_CodFabbr,
                Impianto_Codice = impiantoGiroSelected.Impianto_Codice,
                Impianto_Descrizione = impiantoGiroSelected.Impianto_Descrizione,
                Impianto_Indirizzo = impiantoGiroSelected.Impianto_Indirizzo,
                Impianto_Latitude = impiantoGiroSelected.Impianto_Latitude,
                Impianto_Longitude = impiantoGiroSelected.Impianto_Longitude,
                Impianto_Matricola = impiantoGiroSelected.Impianto_Matricola,
                Impianto_PossessoreChiavi = impiantoGiroSelected.Impianto_PossessoreChiavi,
                Impianto_TipoContratto = impiantoGiroSelected.Impianto_TipoContratto,
                meseProssimaVisita = impiantoGiroSelected.meseProssimaVisita,
                meseProssimaVisita_description = impiantoGiroSelected.meseProssimaVisita.ToString(),
                distance = impiantoSelezionato.Distanza
            }, true);
            // Closes all open popups and navigates to the installation list, with the new detail
            // page on top of it.
            RootPage.NavigateCloseAllPopup(new Elevapp.Page_ElencoImpianti(),NewPage);
        }

        /// <summary>
        /// Selects the code sent to the query in OnLoad and decides which menu button is disabled.
        /// </summary>
        public EnOperazioniImpiantiVicini TipoRicerca { get; set; }
        public ListView viewList { get; private set; }

        private void PopupVisitaDetail_OnClose(object param, bool saved, Action callback)
        {

        }
        StackLayout stackBar;
        /// <summary>
        /// Parameterless entry point, equivalent to OnLoad(true).
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }

        /// <summary>
        /// The reload flag is not read, so every call fetches the list again.
        /// </summary>
        public void OnLoad(bool reload)
        {
            impiantoSelezionato = null;

            // DaPosizioneTecnico sends "2", and any other mode sends "3". For example,
            // DaPosizioneImpianto queries with "3" and the installation's Codice.
            ElencoGiro = App.BL.Client.client_Interventi.Get_Elenco_Impianti_Vicini_Giro((TipoRicerca == EnOperazioniImpiantiVicini.DaPosizioneTecnico) ? "2" : "3", Impianto.Codice);
            viewList.ItemsSource = ElencoGiro;

            viewList.SeparatorColor = Color.FromHex("#ddd");
            // Rebuilt after the fetch so that the Enabled state of each button matches the new
            // TipoRicerca.
            LoadControlMenu();
            App.BL.SystemUtility.LoadingDialog(App.BL.Get_LabelText(this, "caricamentoInCorso", @"Caricamento in corso"), true, null, null);

        }

        /// <summary>
        /// Returns two buttons. The one for the active mode is disabled, so tapping it cannot
        /// repeat the current search. Label keys are built as name + "_" + the enum's int value.
        /// The first key uses the enum type name and the second uses the member name
        /// DaPosizioneImpianto. The third argument is the fallback text.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>
            {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_impiantivicini_tecnico.png",
                    Operazione = EnOperazioniImpiantiVicini.DaPosizioneTecnico,
                    Text = App.BL.Get_LabelText(this,""+nameof(EnOperazioniImpiantiVicini)+"_"+((int)EnOperazioniImpiantiVicini.DaPosizioneTecnico),"Da Posizione Tecnico"),
                    Enabled = (TipoRicerca!=EnOperazioniImpiantiVicini.DaPosizioneTecnico)
                },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_impiantivicini_impianto.png",
                        Enabled = (TipoRicerca!=EnOperazioniImpiantiVicini.DaPosizioneImpianto),
                    Operazione = EnOperazioniImpiantiVicini.DaPosizioneImpianto,
                    Text = App.BL.Get_LabelText(this,""+nameof(EnOperazioniImpiantiVicini.DaPosizioneImpianto)+"_"+((int)EnOperazioniImpiantiVicini.DaPosizioneImpianto),"Da Posizione Impianto")
                }

            };
        }

        /// <summary>
        /// Creates a fresh menu and wires its taps to the two mode switches. Clearing stackBar
        /// first keeps repeated calls from OnInit and OnLoad from stacking several menus.
        /// </summary>
        public void LoadControlMenu()
        {
            var controlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            controlMenu.Tapped += (sender, e) =>
            {
                // Operazione is cast to the enum, and values other than the two handled cases do
                // nothing.
                switch ((EnOperazioniImpiantiVicini)e.Item.Operazione)
                {
                    case EnOperazioniImpiantiVicini.DaPosizioneTecnico:
                        {
                            DaPosizioneTecnico();
                            break;
                        }
                    case EnOperazioniImpiantiVicini.DaPosizioneImpianto:
                        {
                            DaPosizioneImpianto();
                            break;
                        }

                }
            };
            stackBar.Children.Clear();
            stackBar.Children.Add(controlMenu);

        }




        /// <summary>
        /// Switches to the technician-position search and refetches. The reload also rebuilds the
        /// menu, so this button becomes disabled.
        /// </summary>
        void DaPosizioneTecnico()
        {
            TipoRicerca = EnOperazioniImpiantiVicini.DaPosizioneTecnico;          
            OnLoad(true);
        }

        /// <summary>
        /// Switches to the installation-position search and refetches, disabling this button in the
        /// same way.
        /// </summary>
        void DaPosizioneImpianto()
        {
            TipoRicerca = EnOperazioniImpiantiVicini.DaPosizioneImpianto;
            OnLoad(true);
        }
    }

}
