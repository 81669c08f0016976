/*
 * Shows the works attached to one intervention (a call, a maintenance visit, a repair or an
 * inspection visit) and opens a detail popup to edit one work or add a new one. The constructor
 * keeps the intervention in the detail field that matches `tipo`. The host must set
 * `pageModalBase` before calling `OnInit`, which writes the subtitle through it and shows a
 * loading placeholder. `OnLoad` fetches the intervention again through
 * `App.BL.Client.client_Interventi` and pulls out the matching work list. It then rebuilds the
 * list and the add button. Closing any popup opened here goes through `Popup_OnClose` to
 * `OnRefresh`, which reloads from the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.TextToSpeech;

using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using Lavoro = RenbeRex.GaltaZa.BL.DataModel.Lavoro;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;
using Lavoro_Componenti = RenbeRex.GaltaZa.BL.DataModel.Lavoro_Componenti;
using Lavoro_Prescritto = RenbeRex.GaltaZa.BL.DataModel.Lavoro_Prescritto;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Intervento_Lavori : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// Picks which detail field is filled, which work list is built and which popup arguments
        /// are used; every switch and if-chain below branches on it.
        /// </summary>
        EnTipo_InterventiLavori tipo { get; set; }
        /// <summary>
        /// The constructor sets only the detail field that matches `tipo`, so `Get_Entity` can find
        /// the current intervention as the first non-null one.
        /// </summary>
        public ChiamataDetail chiamataDetail { get; set; }
        public RiparazioneDetail riparazioneDetail { get; set; }
        public VisitaIspettivaDetail visitaIspettiva { get; set; }
        public VisitaManutenzioneDetail visitaManutenzioneDetail { get; set; }

        /// <summary>
        /// Holds the works for every `tipo` except repairs, which use `lavori_Componente` instead;
        /// both are filled by `OnLoad(bool)`.
        /// </summary>
        public List<Lavoro> lavori { get; set; }
        public List<Lavoro_Componenti> lavori_Componente { get; set; }
        public List<Lavoro_Prescritto> Lavori_Prescitti { get; set; }
        /// <summary>
        /// Starts as the host's modal wrapper and is read by `OnInit` for the subtitle; opening a
        /// popup replaces it with that popup's `ModalPage`.
        /// </summary>
        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// Company code read once in the constructor, only for calls and maintenance visits;
        /// `OnLoad` uses it as the company key when it fetches those two kinds again.
        /// </summary>
        string ditta;

        /// <summary>
        /// The cast in each case throws if `intervento` is not of the type that matches `tipo`; for
        /// calls and maintenance visits a null `intervento` also fails on reading `CompanyCode`.
        /// </summary>
        public Page_Intervento_Lavori(EnTipo_InterventiLavori tipo, object intervento)
        {
            InitializeComponent();
            this.tipo = tipo;
            switch (tipo)
            {
                case EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione:
                case EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione:
                    visitaManutenzioneDetail = (VisitaManutenzioneDetail)intervento;
                    ditta = visitaManutenzioneDetail.CompanyCode;
                    break;

                case EnTipo_InterventiLavori.LavoriEseguiti_Chiamate:
                case EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate:
                    chiamataDetail = (ChiamataDetail)intervento;
                    ditta = chiamataDetail.CompanyCode;
                    break;

                // Repairs and inspection visits leave `ditta` unset, because their reload calls
                // below take no company code.
                case EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni:
                    riparazioneDetail = (RiparazioneDetail)intervento;
                    break;

                case EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive:
                    visitaIspettiva = (VisitaIspettivaDetail)intervento;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Expects `OnLoad` to have filled the list for the current `tipo`; each item's `Id` is the
        /// key `Lista_Tapped` later uses to find the tapped work again.
        /// </summary>
        public StackLayout LoadListaLavori()
        {
            List<ListDetail_MenuItem> list_menuItem = new List<ListDetail_MenuItem>();

            if (tipo == EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni)
            {
                foreach (Lavoro_Componenti lavoro in lavori_Componente)
                {
                    list_menuItem.Add(new ListDetail_MenuItem()
                    {
                        BackgroundColor = Color.Gray,
                        BackgroundColorStato = Color.White,
                        Id = lavoro.Sequenza.ToString(),
                        Text = lavoro.DescrizioneSintetica,
                        SubText = lavoro.Note
                    });
                }
            }

            if (tipo == EnTipo_InterventiLavori.LavoriEseguiti_Chiamate ||
                tipo == EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione ||
                tipo == EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate ||
                tipo == EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione ||
                tipo == EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive)
            {
                foreach (Lavoro lavoro in lavori)
                {
                    list_menuItem.Add(new ListDetail_MenuItem()
                    {
                        BackgroundColor = Color.Gray,
                        BackgroundColorStato = Color.White,
                        Id = lavoro.LvDatL + "_" + lavoro.LvNRig,
                        Text = lavoro.DescrizioneSinteticaConSostituzioni,
                        SubText = lavoro.Note
                    });
                }
            }
           

            // A new `ListDetail_Menu` is made on every load, so each instance gets the `Tapped`
            // handler only once.
            ListDetail_Menu lista = new ListDetail_Menu(list_menuItem);
            lista.Tapped += Lista_Tapped;

 
            StackLayout Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { lista }
            };

            return Content;
        }

        #region ======================================== EVENTI ========================================
        /// <summary>
        /// Finds the tapped work again by rebuilding each candidate's key. With duplicate keys the
        /// first match wins, and with no match null is passed to the popup.
        /// </summary>
        private void Lista_Tapped(object sender, ListDetail_MenuTappedEventArgs e)
        {
            Page_Intervento_Lavori_Scheda scheda = null;

            if (tipo == EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni)
            {
                // Repairs pass the component as the fourth argument and null as the third; the
                // branch below does the opposite for ordinary works.
                scheda = new Page_Intervento_Lavori_Scheda(tipo, Get_Entity, null,
                    lavori_Componente.Where(M => M.Sequenza.ToString() == e.Menu.Id).FirstOrDefault());
            }

            if (tipo == EnTipo_InterventiLavori.LavoriEseguiti_Chiamate ||
                tipo == EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione ||
                tipo == EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate ||
                tipo == EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione ||
                tipo == EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive)
            {
                scheda = new Page_Intervento_Lavori_Scheda(tipo, Get_Entity,
                    lavori.Where(M => M.LvDatL + "_" + M.LvNRig == e.Menu.Id).FirstOrDefault(), null);                    
            }

            // The `OnClose` subscription is what triggers a reload from the server after the popup
            // is dismissed.
            pageModalBase = RootPage.NavigateToPopup(scheda);
            pageModalBase.OnClose += Popup_OnClose;
        }
        #endregion

        #region ======================================== Init/Load ========================================
        /// <summary>
        /// Titles and subtitles come from `Get_LabelText`, which gets this page, a label key and a
        /// fallback text.
        /// </summary>
        public void OnInit()
        {
            switch (tipo)
            {
                case EnTipo_InterventiLavori.LavoriEseguiti_Chiamate:
                case EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione:
                case EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni:
                    Title = App.BL.Get_LabelText(this, "Title_LavoriEseguiti", "Lavori eseguiti");
                    break;

                case EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate:
                case EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione:
                    Title = App.BL.Get_LabelText(this, "Title_LavoriSuggeriti", "Lavori suggeriti");
                    break;

                case EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive:
                    Title = App.BL.Get_LabelText(this, "Title_LavoriPrescritti", "Lavori prescritti");
                    break;
            }

            switch (tipo)
            {
                case EnTipo_InterventiLavori.LavoriEseguiti_Chiamate:
                case EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate:
                    // The label text may hold a placeholder token, which is replaced by the
                    // plant's full address; if the token is missing, `Replace` leaves the text as
                    // it is.
                    pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_chiamata",
                        "{chiamata.Impianto_Descrizione}").Replace("{chiamata.Impianto_Descrizione}",
                        chiamataDetail.Impianto.IndirizzoCompleto);
                    break;

                case EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione:
                case EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione:
                    pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_visitaManutenzione",
                        "{visita.Impianto_Descrizione}").Replace("{visita.Impianto_Descrizione}",
                        visitaManutenzioneDetail.Impianto.IndirizzoCompleto);
                    break;

                case EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni:
                    pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_Riparazioni",
                        "{Riparazioni.Impianto_Descrizione}").Replace("{Riparazioni.Impianto_Descrizione}",
                        riparazioneDetail.Impianto.IndirizzoCompleto);
                    break;

                case EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive:
                    pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_VisiteIspettive",
                        "{VisiteIspettive.Impianto_Descrizione}").Replace("{VisiteIspettive.Impianto_Descrizione}",
                        visitaIspettiva.Impianto.IndirizzoCompleto);
                    break;
            }

            Style = AppStyle.PageStyle;
            scrollContent.BackgroundColor = AppStyle.PageBG_color;

            // Shows only the loading indicator until `OnLoad(bool)` replaces
            // `scrollContent.Content` with the real list.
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

        /// <summary>
        /// The parameterless overload always fetches the intervention again before building the
        /// list.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }

        public void OnLoad(bool Reload)
        {
            // With `Reload` false the detail objects already held, such as the one given to the
            // constructor, are used as they are, with no service call.
            if (Reload)
            {
                switch (tipo)
                {
                    case EnTipo_InterventiLavori.LavoriEseguiti_Chiamate:
                    case EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate:
                        // Uses the year and progressive number of the call held now as its key;
                        // the result replaces `chiamataDetail`, so later reloads key off the fresh
                        // object.
                        chiamataDetail = App.BL.Client.client_Interventi.Get_ChiamataDetail(
                            App.BL.UtenteLoggato.CodeUser,
                            ditta, 
                            chiamataDetail.Anno,
                            chiamataDetail.Progressivo);
                        break;

                    case EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione:
                    case EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione:
                        // Maintenance visits are keyed by company, plant code, visit date and
                        // visit type; the fifth argument is passed as null.
                        visitaManutenzioneDetail = App.BL.Client.client_Interventi.Get_VisitaManutenzioneDetail(
                            ditta, 
                            visitaManutenzioneDetail.Impianto.Codice, 
                            visitaManutenzioneDetail.DataVisita, 
                            visitaManutenzioneDetail.TipoVisita,
                            null);
                        break;

                    case EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni:
                        // Repairs are keyed by the job id and the user's `UserId`, not `CodeUser`
                        // as calls and inspection visits use.
                        riparazioneDetail = App.BL.Client.client_Interventi.Get_RiparazioneDetail(
                            riparazioneDetail.IdCommessa, 
                            App.BL.UtenteLoggato.UserId);
                        break;

                    case EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive:
                        visitaIspettiva = App.BL.Client.client_Interventi.Get_VisitaIspettivaDetail(
                            App.BL.UtenteLoggato.CodeUser, 
                            visitaIspettiva.Impianto.Codice,
                            visitaIspettiva.DataVisita, 
                            visitaIspettiva.TipoVisita);                        
                        break;
                }
            }

            // Calls take their work lists straight from the detail with `ToList`. Maintenance and
            // inspection visits go through `ConvertToLavoriList` to become `Lavoro` items.
            switch (tipo)
            {
                case EnTipo_InterventiLavori.LavoriEseguiti_Chiamate:
                    lavori = chiamataDetail.LavoriEseguiti.ToList();
                    break;

                case EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate:
                    lavori = chiamataDetail.LavoriSuggeriti.ToList();
                    break;

                case EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione:
                    lavori = App.BL.Client.client_Interventi.ConvertToLavoriList(visitaManutenzioneDetail.LavoriEseguiti.ToList());
                    break;

                case EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione:
                    lavori = App.BL.Client.client_Interventi.ConvertToLavoriList(visitaManutenzioneDetail.LavoriSuggeriti.ToList());
                    break;

                case EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni:
                    // Repairs fill `lavori_Componente` only and leave `lavori` as it was.
                    lavori_Componente = App.BL.Client.client_Interventi.ConvertToComponenteLavoriList(riparazioneDetail.Lavori);
                    break;

                case EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive:
                    lavori = App.BL.Client.client_Interventi.ConvertToLavoriList(visitaIspettiva.LavoriPrescritti);
                    break;
            }


            // Replaces the loading placeholder. An empty expanding layout sits above the list
            // built by `LoadListaLavori`.
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = {
                    new StackLayout()
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    },
                    LoadListaLavori()
                }
            };

            // The control bar is rebuilt on every load, including each refresh after a popup
            // closes.
            LoadControlMenu();            
        }

        /// <summary>
        /// Reloads on every close, whether or not the popup saved; `param` and `callback` are not
        /// used.
        /// </summary>
        private void Popup_OnClose(object param, bool saved, Action callback)
        {
            OnRefresh();
        }

        public void OnRefresh()
        {
            OnLoad(true);
        }

        /// <summary>
        /// Checks the fields in a fixed order (call, maintenance visit, repair, inspection visit)
        /// and returns the first that is set. This is the parent intervention passed to every
        /// popup.
        /// </summary>
        public object Get_Entity
        {
            get
            {
                if (chiamataDetail != null)
                    return chiamataDetail;

                if (visitaManutenzioneDetail != null)
                    return visitaManutenzioneDetail;

                if (riparazioneDetail != null)
                    return riparazioneDetail;

                if (visitaIspettiva != null)
                    return visitaIspettiva;

                return null;
            }
        }

        /// <summary>
        /// `ControlBar` is cleared before the new menu is added, so repeated loads do not stack
        /// several menus.
        /// </summary>
        public void LoadControlMenu()
        {
            Chiamata_ControlMenu chiamata_ControlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            ControlBar.Children.Clear();

            chiamata_ControlMenu.Tapped += (object sender, Chiamata_ControlMenuEventArgs e) =>
            {
                // The menu item's `Operazione` is cast back to `EnOperazioniLavoroEseguito`; only
                // `Nuovo` opens anything, and other values are ignored.
                EnOperazioniLavoroEseguito operazione = (EnOperazioniLavoroEseguito)e.Item.Operazione;

                if (operazione == EnOperazioniLavoroEseguito.Nuovo)
                {
                    // Both work arguments are null, unlike the tap path, where one of them carries
                    // the chosen work.
                    Page_Intervento_Lavori_Scheda scheda = new Page_Intervento_Lavori_Scheda(tipo, Get_Entity, null, null);
                    pageModalBase = RootPage.NavigateToPopup(scheda);
                    pageModalBase.OnClose += Popup_OnClose;
                }
                
            };
            ControlBar.Children.Add(chiamata_ControlMenu);
        }

        /// <summary>
        /// Returns a single "add" item whose `Operazione` is `Nuovo`, which is the value the
        /// `Tapped` handler in `LoadControlMenu` checks for.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>
            {                             
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem {  
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_menu_aggiungi.png",
                        Text = App.BL.Get_LabelText(this, "AggiungiLavoro", "Aggiungi"),
                        Operazione = EnOperazioniLavoroEseguito.Nuovo
                    }
            };
        }
        #endregion
    }
}
