/*
 * Shows the most recent inspection visit of a plant on a Xamarin.Forms page, given either a
 * maintenance-round list item or a maintenance visit detail as its source. The constructor keeps
 * whichever source type it receives. OnInit fills the scroll area with a loading indicator. OnLoad
 * reads the company and plant codes from the source, fetches the latest inspection visit through
 * App.BL and replaces that indicator with the visit data or a "no visit" message. When the visit
 * has reports, they are listed, and tapping one opens its attachment detail as a popup whose
 * handle is kept in pageModalBase.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.Global.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Ultima_Visita_Ispettiva : ContentPage, Base.IPageModal, Base.IPage
    {
        /// <summary>
        /// Result of the latest OnLoad fetch, replaced on every OnLoad call and read by the layout
        /// built there.
        /// </summary>
        internal VisitaIspettivaDetail VisitaIspettivaDetail { get; set; }
        /// <summary>
        /// Set by the constructor only when the source is a maintenance-round list item; its type
        /// is that list item, not a detail class.
        /// </summary>
        internal Lista_VisitaManutenzione_Giro_Item VisitaManutenzioneDetail { get; set; }
        /// <summary>
        /// Set by the constructor only when the source is a VisitaManutenzioneDetail; when set, its
        /// codes take precedence in OnLoad.
        /// </summary>
        internal VisitaManutenzioneDetail VisitaDetail { get; set; }


        public Page_Ultima_Visita_Ispettiva(object Source)
        {
            InitializeComponent();
            // The two type checks are independent; a source of any other type, or null, leaves
            // both properties null, and OnLoad then queries with empty codes.
            if (Source is Lista_VisitaManutenzione_Giro_Item)
            {
                VisitaManutenzioneDetail = (Lista_VisitaManutenzione_Giro_Item)Source;
            }
            if (Source is VisitaManutenzioneDetail)
            {
                VisitaDetail = (VisitaManutenzioneDetail)Source;
            }
        }

        /// <summary>
        /// Holds the popup returned by NavigateToPopup when a report is tapped.
        /// </summary>
        public ModalPage pageModalBase { get; set; }

        public void OnInit()
        {
            this.Style = Control.AppStyle.PageStyle;
            this.Title = App.BL.Get_LabelText(this,"Title", "Dati ultima visita ispettiva");


            // Any exception while building the placeholder is swallowed, so the page still opens
            // with only its style and title set.
            try
            {
                scrollContent.BackgroundColor = AppStyle.PageBG_color;
                // The loading view from RootPage stays in place until OnLoad assigns new content
                // to scrollContent.
                scrollContent.Content = new StackLayout
                {
                    BackgroundColor = Color.Transparent,
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children = { MasterDetail.RootPage.InitLoading() }

                };

            }
            catch { }

        }

        public void LoadControlMenu()

        {
            // Each call creates a new menu control and appends it to ControlBar; OnLoad calls this
            // once it has set the page content.
            var Control = new Chiamata_ControlMenu(GetControlMenuItems());
            Control.Tapped += (sender, e) =>
            {
                // Tapped items are matched by their Operazione value cast to EnOperazioniTempi;
                // values outside the listed cases pass through the switch with no effect.
                switch ((EnOperazioniTempi)e.Item.Operazione)
                {
                    case EnOperazioniTempi.Modifica:
                        break;

                    case EnOperazioniTempi.Salva:
                        break;

                    case EnOperazioniTempi.Elimina:
                        break;

                    case EnOperazioniTempi.GiornoPrecedente:
                        break;

                    case EnOperazioniTempi.GiornoSuccessivo:
                        break;


                }



            }
              ;

            ControlBar.Children.Add(Control);

        }

        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
        }
        // Prendo la lista dei bottoni CONTROL MENU.

        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> menuItems;

            // The list starts empty and is returned as is, so the menu control receives no items.
            menuItems = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            return menuItems;

        }


        // permette di caricare gli elementi nella pagina.
        public void OnLoad(bool reload, bool save )
        { 
            // These empty defaults are what the service receives when neither source property was
            // set.
            string codiceAzienda = string.Empty;
            string codiceImpianto = string.Empty;

            if (VisitaManutenzioneDetail != null)
            {
                codiceAzienda = VisitaManutenzioneDetail.CompanyCode;
                codiceImpianto = VisitaManutenzioneDetail.Impianto_Codice;
            }

            // This runs after the list-item branch, so if both sources were set the detail's codes
            // would win.
            if (VisitaDetail != null)
            {
                codiceImpianto = VisitaDetail.Impianto.Codice;
                codiceAzienda = VisitaDetail.CompanyCode;
            }

           

            // Blocking call to the interventions client; the returned detail drives everything
            // below.
            VisitaIspettivaDetail =  App.BL.Client.client_Interventi.Get_UltimaVisitaIspettiva(codiceAzienda, codiceImpianto);

            // A visit type of NonSpecificata is treated as no inspection visit on record and
            // routes to the message in the else branch.
            if (VisitaIspettivaDetail.EnTipoVisita != EnTipoVisita.NonSpecificata)
            {
                string esito = "";
                string icoEsito = "";

                // Maps the outcome to a localised label and an icon file; an outcome outside these
                // three cases leaves both as empty strings.
                switch (VisitaIspettivaDetail.EsitoVisitaIspettiva)
                {
                    case (EnEsitoVisitaIspettiva.Positivo):

                        esito = App.BL.GetLabelText(this.ToString(), "UltimaVisitaIspettiva_Valore_Positivo", "Positivo");
                        icoEsito = "Ico_esito_Positivo.png";
                        break;

                    case (EnEsitoVisitaIspettiva.Negativo):
                        esito = App.BL.GetLabelText(this.ToString(), "UltimaVisitaIspettiva_Valore_Negativo", "Negativo");
                        icoEsito = "Ico_esito_Negativo.png";

                        break;

                    case (EnEsitoVisitaIspettiva.PositivoConRiserva):
                        esito = App.BL.GetLabelText(this.ToString(), "UltimaVisitaIspettiva_Valore_PositivoConRiserva", "Positivo con riserva");
                        icoEsito = "Ico_esito_PositivoConRiserva";
                        break;
                }

                // Rows are created in this order: plant description, visit type, date formatted as
                // day/month/four-digit year, outcome with its icon, and Ente shown as code and
                // description joined by " - ".
                var datiVisita = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,

                    Children =
                     {
                            
                            new Control. LabelValue_Detail("",VisitaIspettivaDetail.Impianto.Descrizione,"", this),
                            new Control. LabelValue_Detail("Tipo visita " ,VisitaIspettivaDetail.TipoVisita_Descrizione,"UltimaVisitaIspettiva_TipoVisita", this),
                            new Control. LabelValue_Detail("Data visita ",VisitaIspettivaDetail.DataVisita.ToString("dd/MM/yyyy"), "UltimaVisitaIspettiva_DataVisitia", this),
                            new Control. LabelValue_Detail("Esito",esito, "UltimaVisitaIspettiva_Esito", this,icoEsito),
                            new Control. LabelValue_Detail("Ente",VisitaIspettivaDetail.Ente_Codice+" - "+VisitaIspettivaDetail.Ente_Descrizione, "UltimaVisitaIspettiva_Ente", this)

                        }
                };



                // The two engineer rows are checked separately, so both may appear: one from the
                // engineer object and one from the plain name field.
                if (VisitaIspettivaDetail.ingegnere != null)
                {
                    datiVisita.Children.Add(new Control.LabelValue_Detail("Ingengere ", VisitaIspettivaDetail.ingegnere.Nome_Cognome, "UltimaVisitaIspettiva_Ingegnere", this));
                }


                if (!string.IsNullOrEmpty(VisitaIspettivaDetail.NomeIngegnere))
                {
                    datiVisita.Children.Add(new Control.LabelValue_Detail("Nome ingegnere ", VisitaIspettivaDetail.NomeIngegnere, "UltimaVisitaIspettiva_NomeIngegnere", this));
                }


                // The reports section is added only when VerbaliCount is above zero; the list
                // binds directly to Verbali, and each row is rendered by Control_ElencoVerbali.
                if (VisitaIspettivaDetail.VerbaliCount > 0)
                    {

                    var stx = new StackLayout { Padding = new Thickness(2, 2, 2, 2), Spacing = 5 };
                    stx.Children.Add(new Label { Text = "VERBALI", FontSize = 18, TextColor = Color.Black, FontAttributes = FontAttributes.Bold });

                    var Gridx = new Frame()
                    {
                        Padding = new Thickness(10, 10, 10, 10),
                        OutlineColor = Color.Black,
                        HasShadow = true,
                        Content = stx

                    };


                    var ListVerbali = new ListView
                    {
                        ItemTemplate = new DataTemplate(typeof(Control_ElencoVerbali)),
                        HasUnevenRows = true,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        ItemsSource = VisitaIspettivaDetail.Verbali

                    };
                // Tapping a report opens its attachment detail; see ListVerbali_ItemTapped.
                ListVerbali.ItemTapped += ListVerbali_ItemTapped;


                stx.Children.Add(ListVerbali);
                datiVisita.Children.Add(stx);

                }

                // no reload significa che non è stata fatta una modifica.
                if (!reload)
                {

                    // Only when reload is false is the built layout placed in the scroll view and
                    // the control menu attached.
                    var grid = new StackLayout
                    {
                        BackgroundColor = AppStyle.PageBG_color,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(5, 0, 5, 0),
                        Children =
                {
                         datiVisita


                }

                    };
                    scrollContent.Content = grid;
                    LoadControlMenu();

                }

            }
            else
                {
                // The no-visit message replaces the content and attaches the menu whatever the
                // reload flag is.
                var grid = new StackLayout
                {
                    BackgroundColor = AppStyle.PageBG_color,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children =
                {
                         new Label { Text = App.BL.GetLabelText(this.ToString(), "LblNessuna_VisitaIspettiva", "Nessuna visita Ispettiva"), FontSize = 20, TextColor = Color.DarkBlue } 

                }

                };
                scrollContent.Content = grid;
                LoadControlMenu();
            }

        }

        private void ListVerbali_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped item is cast directly to DocumentoAllegato, so the list items must be of
            // that type; the first three arguments are null and the last is true.
            var Detail = new Page_Allegati_Dettaglio(null, null,null,(DocumentoAllegato)(e.Item),true);
            // Stores the popup so this page keeps a handle on the open modal.
            pageModalBase = MasterDetail.RootPage.NavigateToPopup(Detail);
        }

        private void ViewList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }
        private void PageModalBase_OnClose1(object param, bool saved, Action callback)
        {

            // Reloads with reload set to true, passing on whether the popup reported a save.
            OnLoad(true, saved);
        }

        public void OnLoad()
        {
            // Parameterless entry point, treated as a first load with save set to true.
            OnLoad(false, true);
        }
    }
}
