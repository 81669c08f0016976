/*
 * Shows the attachments of one record, which may be a call, a maintenance visit or an inspection
 * visit, and lets the user add new ones. OnInit sets the style, the title and the subtitle of
 * pageModalBase, then starts an empty list. OnLoad fetches the attachment list from the client
 * service and rebuilds the ListView, placing it in scrollContent together with a camera/gallery
 * control bar. The camera, gallery and detail popups open through RootPage.NavigateToPopup, and
 * each one subscribes PageModalBase_OnClose, which opens the detail page for a saved document and
 * reloads the list. pageModalBase must be assigned before OnInit, because OnInit writes its
 * subtitle whenever a record is present.
 */
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_Allegati : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// Holds the popup opened most recently; each new popup replaces the reference.
        /// </summary>
        private ModalPage PopupDocumentoDetail;
        public callbackDelegate callbackPhoto;

        #region Variabili Private

        private ListView ListAllegati { get; set; }

        #endregion Variabili Private

        #region Variabili Pubbliche

        public ChiamataDetail chiamataDetail { get; set; }
        public VisitaManutenzioneDetail visitaManutenzione { get; set; }
        public VisitaIspettivaDetail VisitaIspettivaDetail { get; set; }
        public ModalPage pageModalBase { get; set; }
        public ModalPage pageModalBase2 { get; set; }
        public List<DocumentoAllegato> List { get; set; }

        #endregion Variabili Pubbliche

        #region Motodi Pubblici

        public Page_Allegati(VisitaIspettivaDetail visitaIspettivaDetail) :
            this(null, null, visitaIspettivaDetail)
        {
        }

        public Page_Allegati(ChiamataDetail chiamata, VisitaManutenzioneDetail visitaManutenzione) :
            this(chiamata, visitaManutenzione, null)
        {
        }

        /// <summary>
        /// More than one record may be non-null, and OnInit and OnLoad resolve that case with
        /// different priorities.
        /// </summary>
        public Page_Allegati(ChiamataDetail chiamata, VisitaManutenzioneDetail visitaManutenzione, VisitaIspettivaDetail visitaIspettivaDetail)
        {
            InitializeComponent();
            try
            {
                chiamataDetail = chiamata;
                this.visitaManutenzione = visitaManutenzione;
                VisitaIspettivaDetail = visitaIspettivaDetail;
            }
            catch (Exception ex)
            {
            }
        }

        public void OnInit()
        {
            Style = AppStyle.PageStyle;

            Title = App.BL.Get_LabelText(this, nameof(Title), "Allegati");

            // These checks are independent, so the last non-null record wins: with both a call and
            // a maintenance visit set, the subtitle is the visit's address. Each record used here
            // must have a non-null Impianto.
            if (chiamataDetail != null)
                pageModalBase.subTitlePage = chiamataDetail.Impianto.IndirizzoCompleto;

            if (visitaManutenzione != null)
                pageModalBase.subTitlePage = visitaManutenzione.Impianto.IndirizzoCompleto;

            if (VisitaIspettivaDetail != null)
                pageModalBase.subTitlePage = VisitaIspettivaDetail.Impianto.IndirizzoCompleto;

            // Starts empty, so OnLoad(false) before any reload renders an empty list instead of
            // skipping the rebuild.
            List = new List<DocumentoAllegato>();
        }

        void ListAllegati_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        /// <summary>
        /// Apre la pagina di dettaglio per l'allegato richiesto
        /// </summary>
        /// <param name="documento"></param>
        public void GestioneAllegato(DocumentoAllegato documento)
        {
            var _currPage = new Page_Allegati_Dettaglio(chiamataDetail, visitaManutenzione, VisitaIspettivaDetail, documento, false);

            PopupDocumentoDetail = RootPage.NavigateToPopup(_currPage);

            // Subscribing here means closing the detail popup reloads the list through
            // PageModalBase_OnClose.
            PopupDocumentoDetail.OnClose += PageModalBase_OnClose;
        }

        #endregion Motodi Pubblici

        #region Metodi Privati

        public void LoadControlMenu()
        {
            try
            {
                var control = new Chiamata_ControlMenu(GetControlMenuItems());

                // The item's Operazione is cast to EnOperazioniAllegati, and only Fotocamera and
                // Galleria trigger an action; any other value is ignored.
                control.Tapped += async
                    (sender, e) => {
                        switch ((EnOperazioniAllegati)e.Item.Operazione)
                        {
                            case EnOperazioniAllegati.Fotocamera:
                                Apri_Fotocamera();
                                break;

                            case EnOperazioniAllegati.Galleria:
                                Apri_Galleria();
                                break;
                        }
                    };

                // The bar is cleared first because OnLoad runs again after every popup close;
                // without the clear, a new menu would be stacked each time.
                ControlBar.Children.Clear();
                ControlBar.Children.Add(control);
            }
            catch (Exception ex)
            {
            }
        }

        private void Apri_Galleria()
        {
            var _currPage = new MediaPage(false);

            PopupDocumentoDetail = RootPage.NavigateToPopup(_currPage);

            PopupDocumentoDetail.OnClose += PageModalBase_OnClose;
        }

        private void Apri_Fotocamera()
        {
            // MediaPage gets true here for the camera and false in Apri_Galleria for the gallery;
            // both popups report back through the same close handler.
            var _currPage = new MediaPage(true);

            PopupDocumentoDetail = RootPage.NavigateToPopup(_currPage);

            PopupDocumentoDetail.OnClose += PageModalBase_OnClose;
        }

        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            // The two items carry the Operazione values that the Tapped switch handles. Each label
            // is looked up with the enum name as its key, with the Italian text as the default.
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
            {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem {
                BackgroundColor = Color.Transparent, IconImage = "ico_menu_fotocamera.png",
                    Operazione = EnOperazioniAllegati.Fotocamera,
                    Text = App.BL.Get_LabelText(this, EnOperazioniAllegati.Fotocamera.ToString(), "Fotocamera")
                },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem {
                BackgroundColor = Color.Transparent, IconImage = "ico_menu_galleria.png",
                    Operazione = EnOperazioniAllegati.Galleria,
                    Text = App.BL.Get_LabelText(this, EnOperazioniAllegati.Galleria.ToString(), "Galleria")
                },
            };
        }

        public void OnLoad()
        {
            OnLoad(true);
        }

        //Ricarica la form / Stampa la griglia
        public void OnLoad(bool reload)
        {
            if (reload)
            {
                // Maintenance takes precedence over the call through the else-if. An inspection
                // visit, checked on its own, then replaces either result, so with all three set
                // the inspection list is shown.
                if (visitaManutenzione != null)
                    List = App.BL.Client.client_Interventi.VisitaManutenzione_Allegati_Lista(visitaManutenzione.CompanyCode, visitaManutenzione.Impianto.Codice, visitaManutenzione.DataVisita, visitaManutenzione.TipoVisita);
                else if (chiamataDetail != null)
                    List = App.BL.Client.client_Interventi.Chiamata_Allegati_Lista(chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo);
                if (VisitaIspettivaDetail != null)
                    List = App.BL.Client.client_Interventi.VisitaIspettiva_Allegati_Lista(VisitaIspettivaDetail.CompanyCode, VisitaIspettivaDetail.Impianto.Codice, VisitaIspettivaDetail.DataVisita, VisitaIspettivaDetail.TipoVisita);
            }

            // A null list skips the rebuild, which leaves the previous content and control bar on
            // screen.
            if (List != null)
            {
                //carica dentro una lista allegati

                var _DataTemplate = new DataTemplate(() =>
                {
                    // Every row shares the current pageModalBase, so rows created after SavePhoto
                    // reassigns it get the new popup.
                    return new Control_Allegati(pageModalBase, true);
                });

                ListAllegati = new ListView()
                {
                    ItemTemplate = _DataTemplate,
                    ItemsSource = List,
                    HasUnevenRows = true
                };

                // Removing the handler before adding it keeps exactly one subscription, even if
                // this code is later changed to reuse the ListView.
                ListAllegati.ItemTapped -= ListAllegati_ItemTapped;
                ListAllegati.ItemTapped += ListAllegati_ItemTapped;

                // Without any record, the ListView is built but never shown, and no control menu
                // is loaded.
                if (chiamataDetail != null || visitaManutenzione != null || VisitaIspettivaDetail != null)
                {
                    var content = new StackLayout()
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    };

                    var contentParent = new StackLayout()
                    {
                        BackgroundColor = AppStyle.PageBG_color,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(5, 0, 5, 0)
                    };

                    contentParent.Children.Add(content);
                    contentParent.Children.Add(ListAllegati);

                    // The whole scroll content is replaced, so each reload discards the previous
                    // layout.
                    scrollContent.Content = contentParent;

                    LoadControlMenu();
                }
            }
        }

        //Salvo la foto
        private void SavePhoto(object data)
        {
            var _currpage = new Page_Allegati_Dettaglio(chiamataDetail, visitaManutenzione, VisitaIspettivaDetail, (DocumentoAllegato)data, false);

            // Unlike the other openers, this one stores the popup in pageModalBase and overwrites
            // the page that OnInit and the list rows use.
            pageModalBase = RootPage.NavigateToPopup(_currpage);

            pageModalBase.OnClose += PageModalBase_OnClose;
        }

        /// <summary>
        /// Every popup opened from this page reports its close here, and the list is reloaded after
        /// every close, saved or not. The detail page opens only for a saved DocumentoAllegato; a
        /// popup closed with its X reports saved with no document.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, System.Action callback)
        {
            // A saved DocumentoAllegato chains straight into its detail page. That page subscribes
            // this same handler, so its own close comes back here and reloads again.
            if (saved && param is DocumentoAllegato)
            {
                var _currpage = new Page_Allegati_Dettaglio(chiamataDetail, visitaManutenzione, VisitaIspettivaDetail, (DocumentoAllegato)param, false);

                PopupDocumentoDetail = RootPage.NavigateToPopup(_currpage);

                PopupDocumentoDetail.OnClose += PageModalBase_OnClose;
            }
            else
            {
                // In every other case, including saves that return no document, the method only
                // starts the root loading indicator, with the call that closes the loading page.
                RootPage.StartLoading(RootPage.CloseLoadingPage);
            }

            // The reload runs in both branches, so after a detail page opens, the list behind it
            // is already refreshed before the user closes the popup.
            OnLoad(true);
        }

        #endregion Metodi Privati
    }
}
