/*
 * Shows the post-it notes linked to one call, maintenance visit, repair, elevator, inspection or
 * round item as a tappable list, followed by a second list of administrator notes. The constructor
 * stores the source object in the one property that matches its runtime type. Every later step
 * checks those properties in a fixed order: the subtitle, the reload queries, and the entity
 * handed to the note card. The host calls OnInit for the titles and a loading placeholder, then
 * OnLoad to fetch the data and build both lists and the add button. Closing a note card triggers
 * OnLoad(true), so the lists are queried again after each edit.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_PostIt_Elenco : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// Chooses the page title in OnInit and is passed on to the note card; in OnLoad only
        /// EnTipo_PostIt.Impianti leads to a query for the elevator notes.
        /// </summary>
        private EnTipo_PostIt tipo { get; set; }
        /// <summary>
        /// The constructor sets at most one of these six source properties, and OnLoad replaces the
        /// one that is set with a freshly fetched copy; the first non-null one in the order
        /// chiamata, visita, riparazione, impianto, ispettiva, giro decides the query and the
        /// entity.
        /// </summary>
        public ChiamataDetail chiamataDetail { get; set; }
        public VisitaManutenzioneDetail visitaDetail { get; set; }
        public RiparazioneDetail RiparazioneDetail { get; set; }
        public Lista_VisitaManutenzione_Giro_Item VisitaManutenzioneGiro { get; set; }
        public Impianto_Detail impiantoDetail { get; set; }
        public VisitaIspettivaDetail IspettivaDetail { get; set; }
        /// <summary>
        /// Editable notes; null until OnLoad fetches them, which LoadLista treats as an empty list,
        /// and Lista_Tapped looks up the tapped entry here by Id.
        /// </summary>
        public List<PostIt_Detail> postIt { get; set; }
        /// <summary>
        /// Administrator notes, shown but not opened for editing; the code fetches them only when
        /// the source is a call.
        /// </summary>
        public List<PostIt_Detail> postIt_Adim { get; set; }
        /// <summary>
        /// Dereferenced by OnInit to set the subtitle, so it must be assigned before OnInit runs
        /// when a source is set; opening a note card overwrites it with the card's modal page.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        /// <summary>
        /// InitializeComponent runs first because OnInit and OnLoad use scrollContent and
        /// ControlBar from the XAML. A null source or an unknown type sets no property, so
        /// Get_Entity returns null and no list query runs.
        /// </summary>
        public Page_PostIt_Elenco(EnTipo_PostIt tipo, object source)
        {
            this.InitializeComponent();
            this.tipo = tipo;
            if (source is ChiamataDetail)
            {
                chiamataDetail = (ChiamataDetail)source;
            }
            else if (source is VisitaManutenzioneDetail)
            {
                visitaDetail = (VisitaManutenzioneDetail)source;
            }
            else if (source is RiparazioneDetail)
            {
                RiparazioneDetail = (RiparazioneDetail)source;
            }
            else if (source is Impianto_Detail)
            {
                impiantoDetail = (Impianto_Detail)source;
            }
            else if (source is VisitaIspettivaDetail)
            {
                IspettivaDetail = (VisitaIspettivaDetail)source;
            }
            else if (source is Lista_VisitaManutenzione_Giro_Item)
            {
                VisitaManutenzioneGiro = (Lista_VisitaManutenzione_Giro_Item)source;
            }
        }
        
        #region Lista
        /// <summary>
        /// Builds new menu controls on every call: regular notes get a gray background, admin notes
        /// a black one. Each item carries the note's Id, which is the only link the tap handlers
        /// have back to the data.
        /// </summary>
        public StackLayout LoadLista()
        {
            var datalist = new List<RenbeRex.GaltaZa.Control.ListDetail_MenuItem>();
            var datalist_admin = new List<RenbeRex.GaltaZa.Control.ListDetail_MenuItem>();


            if (postIt != null)
            {
                foreach (var item in postIt)
                {
                    datalist.Add(new RenbeRex.GaltaZa.Control.ListDetail_MenuItem
                    {
                        BackgroundColor = Color.Gray,
                        BackgroundColorStato = Color.White,
                        Id = item.Id,
                        Text = item.FullText,
                        SubText = item.SubText
                    });
                }
            }


            if (postIt_Adim != null)
            {
                foreach (var item in postIt_Adim)
                {
                    datalist_admin.Add(new RenbeRex.GaltaZa.Control.ListDetail_MenuItem
                    {
                        BackgroundColor = Color.Black,
                        BackgroundColorStato = Color.White,
                        Id = item.Id,
                        Text = item.FullText,
                        SubText = item.SubText
                    });
                }
            }

            var listmenu = new RenbeRex.GaltaZa.Control.ListDetail_Menu(datalist);
            var listmenuAdim = new RenbeRex.GaltaZa.Control.ListDetail_Menu(datalist_admin, Color.FromHex("#ff9000"));

            // The handlers are attached to the new menus only; the previous menus are dropped
            // together with the old scroll content.
            listmenu.Tapped += Lista_Tapped;
            listmenuAdim.Tapped += Listamenu_Admin_Tapped;
            return new StackLayout
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { listmenu, listmenuAdim }
            };
        }
        /// <summary>
        /// Tapping an admin note only shows a localized alert and opens no card, so admin notes can
        /// only be viewed here.
        /// </summary>
        private void Listamenu_Admin_Tapped(object sender, RenbeRex.GaltaZa.Control.ListDetail_MenuTappedEventArgs e)
        {
            App.displayAlert(App.BL.Get_LabelText(this, "PostIT_Elenco_Admin_Title", "Operazione non consentita"), App.BL.Get_LabelText(this, "PostIT_Elenco_Admin_Text", "Non è possibile modificare il post-it amministratore"), "Canel");
        }
        private void Lista_Tapped(object sender, RenbeRex.GaltaZa.Control.ListDetail_MenuTappedEventArgs e)
        {

            // FirstOrDefault yields null when no note has the tapped Id, which is the same value
            // the Nuovo action passes for a new note.
            Page_PostIt_Scheda popup_Scheda = new Page_PostIt_Scheda(this.tipo, this.Get_Entity, postIt.Where(M => M.Id == e.Menu.Id).FirstOrDefault());
            pageModalBase = RootPage.NavigateToPopup(popup_Scheda);
            // Removing the handler before adding it means a modal page returned more than once
            // still gets only one subscription, so one close leads to one reload.
            pageModalBase.OnClose -= PageModalBase_OnClose;
            pageModalBase.OnClose += PageModalBase_OnClose;
        }
        /// <summary>
        /// Reloads whether or not the card saved, so the list always reflects what the server
        /// returns.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            this.OnLoad(true);
        }
        #endregion


        #region Metodi
        /// <summary>
        /// Sets the title for the two known note types and leaves it unchanged for the others. It
        /// then puts the source's address into the host modal's subtitle and shows a loading
        /// indicator until OnLoad replaces it.
        /// </summary>
        public void OnInit()
        {
            switch (tipo)
            {
                case EnTipo_PostIt.Amministratori:
                    this.Title = App.BL.Get_LabelText(this, "Title_PostIt_Amministratore", "Post It-Amministratore");
                    break;
                case EnTipo_PostIt.Impianti:
                    this.Title = App.BL.Get_LabelText(this, "Title_PostIt_Impianto", "Post It-Impianto");
                    break;
                default:
                    break;
            }
            // The label text is a template whose {Impianto_Descrizione} placeholder is replaced by
            // the address; the default text is the placeholder alone, so without a translation the
            // subtitle is just the address. An inspection source sets no subtitle.
            if (this.chiamataDetail != null)
                this.pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_Chiamata", "{Impianto_Descrizione}").Replace("{Impianto_Descrizione}", this.chiamataDetail.Impianto.IndirizzoCompleto);
            else if (this.visitaDetail != null)
                this.pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_visitaManutenzione", "{Impianto_Descrizione}").Replace("{Impianto_Descrizione}", this.visitaDetail.Impianto.IndirizzoCompleto);
            else if (this.RiparazioneDetail != null)
                this.pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_Riparazione", "{Impianto_Descrizione}").Replace("{Impianto_Descrizione}", this.RiparazioneDetail.Impianto.IndirizzoCompleto);
            else if (this.impiantoDetail != null)
                this.pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_Impianto", "{Impianto_Descrizione}").Replace("{Impianto_Descrizione}", this.impiantoDetail.IndirizzoCompleto);
            else if (this.VisitaManutenzioneGiro != null)
                this.pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_VisitaManutenzioneGiro", "{Impianto_Descrizione}").Replace("{Impianto_Descrizione}", this.VisitaManutenzioneGiro.Impianto_Descrizione);

            this.Style = AppStyle.PageStyle;
            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;
            // This placeholder content stays visible only until OnLoad assigns
            // scrollContent.Content again.
            this.scrollContent.Content = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { RootPage.InitLoading() }
            };
        }

        /// <summary>
        /// Interface entry point; it always reloads from the server.
        /// </summary>
        public void OnLoad()
        {
            this.OnLoad(true);
        }
        /// <summary>
        /// With Reload false, the view is rebuilt from the lists already held and no call is made.
        /// With true, the source detail is fetched first and the note lists after it, so the list
        /// queries read the elevator code from the refreshed detail.
        /// </summary>
        public void OnLoad(bool Reload)
        {
            StackLayout Componenti = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            if (Reload)
            {
                if (chiamataDetail != null)
                {
                    // Uses the administrator code of the call held before the refresh; the call
                    // detail is replaced only on the next line.
                    this.postIt_Adim = App.BL.Client.client_PostIt.Get_PostIt_Administrator_List(chiamataDetail.Amministratore.Code.ToString());
                    this.chiamataDetail = App.BL.Client.client_Interventi.Get_ChiamataDetail(App.BL.UtenteLoggato.CodeUser, chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo);

                }
                else if (visitaDetail != null)
                {
                    this.visitaDetail = App.BL.Client.client_Interventi.Get_VisitaManutenzioneDetail(visitaDetail.CompanyCode, this.visitaDetail.Impianto.Codice, visitaDetail.DataVisita, visitaDetail.TipoVisita, null);

                }
                else if (RiparazioneDetail != null)
                {
                    this.RiparazioneDetail = App.BL.Client.client_Interventi.Get_RiparazioneDetail(RiparazioneDetail.IdCommessa, "");

                }
                else if (impiantoDetail != null)
                {
                    this.impiantoDetail = App.BL.Client.client_Impianti.Get_ImpiantoDetail(App.BL.UtenteLoggato.CodeUser, this.impiantoDetail.Codice, App.BL.UtenteLoggato.CompanyCode);
                }
                else if (VisitaManutenzioneGiro != null)
                {
                    // The round item has no detail query, so it is kept unchanged.
                    this.VisitaManutenzioneGiro = VisitaManutenzioneGiro;
                }

                // Only Impianti fetches the editable notes. For other types postIt keeps its
                // earlier value, which on the first load is null and gives an empty list.
                switch (this.tipo)
                {
                    case EnTipo_PostIt.Impianti:
                        if (chiamataDetail != null)
                        {
                            this.postIt = App.BL.Client.client_PostIt.Get_PostIt_Elevator_List(this.chiamataDetail.Impianto.Codice);
                            this.postIt_Adim = App.BL.Client.client_PostIt.Get_PostIt_Administrator_List(chiamataDetail.Amministratore.Code.ToString());
                        }
                        else if (visitaDetail != null)
                        {
                            this.postIt = App.BL.Client.client_PostIt.Get_PostIt_Elevator_List(this.visitaDetail.Impianto.Codice);

                        }
                        else if (RiparazioneDetail != null)
                        {
                            this.postIt = App.BL.Client.client_PostIt.Get_PostIt_Elevator_List(this.RiparazioneDetail.Impianto.Codice);

                        }
                        else if (impiantoDetail != null)
                        {
                            this.postIt = App.BL.Client.client_PostIt.Get_PostIt_Elevator_List(this.impiantoDetail.Codice);
                        }
                        else if (IspettivaDetail != null)
                        {
                            this.postIt = App.BL.Client.client_PostIt.Get_PostIt_Elevator_List(this.IspettivaDetail.Impianto.Codice);
                        }
                        else if (VisitaManutenzioneGiro != null)
                        {
                            this.postIt = App.BL.Client.client_PostIt.Get_PostIt_Elevator_List(this.VisitaManutenzioneGiro.Impianto_Codice);
                        }
                        break;
                    default:
                        break;
                }
            }
            // Componenti is an empty layout placed above the lists.
            this.scrollContent.Content = new StackLayout
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { Componenti, LoadLista() }
            };

            // The control bar is rebuilt on every load, after the content.
            this.LoadControlMenu();
        }
        /// <summary>
        /// Handler for cards opened through the add button; it reloads the same way OnRefresh does.
        /// </summary>
        private void Popup_OnClose(object param, bool saved, Action callback)
        {
            this.OnRefresh();
        }
        public void OnRefresh()
        {
          this.OnLoad(true);
        }
        /// <summary>
        /// Entity passed to the note card, following the same source priority as the constructor.
        /// </summary>
        public object Get_Entity
        {
            get
            {
                if (this.chiamataDetail != null)
                {
                    return this.chiamataDetail;
                }
                else if (this.visitaDetail != null)
                {
                    return this.visitaDetail;
                }
                else if (this.RiparazioneDetail != null)
                {
                    // The card has no repair form; a repair's notes are its elevator's.
                    return this.RiparazioneDetail.Impianto;
                }
                else if (this.impiantoDetail != null)
                {
                    return this.impiantoDetail;
                }
                else if (this.IspettivaDetail != null)
                {
                    return this.IspettivaDetail;
                }
                else if (this.VisitaManutenzioneGiro != null)
                {
                    return this.VisitaManutenzioneGiro;
                }
                return null;
            }
        }
        /// <summary>
        /// Clears ControlBar before adding the new menu, so repeated loads do not stack duplicate
        /// bars.
        /// </summary>
        public void LoadControlMenu()
        {
            var Menu = new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu(GetControlMenuItems());
            this.ControlBar.Children.Clear();
            Menu.Tapped += (sender, e) =>
            {
                // The item's Operazione value is read back as EnOperazioniPostIt, so the Nuovo
                // case matches on the numeric value stored by GetControlMenuItems.
                switch ((EnOperazioniPostIt)e.Item.Operazione)
                {
                    case EnOperazioniPostIt.Nuovo:
                        // A null note tells the card to start from the current entity without an
                        // existing post-it.
                        Page_PostIt_Scheda popup_Scheda = new Page_PostIt_Scheda(this.tipo, this.Get_Entity, null);
                        pageModalBase = RootPage.NavigateToPopup(popup_Scheda);
                        pageModalBase.OnClose += Popup_OnClose;
                        break;
                    default:
                        break;
                }

            };
            this.ControlBar.Children.Add(Menu);
        }
        /// <summary>
        /// Returns one add button, or an empty list when the source is a round item, so notes
        /// cannot be added from a round.
        /// </summary>
        public List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem> Funzioni = new List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            if (this.VisitaManutenzioneGiro == null)
            {
                Funzioni.Add(new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_aggiungi.png",
                    Text = App.BL.Get_LabelText(this, "AggiungiPostIt", "Aggiungi"),
                    Operazione = EnOperazioniLavoroEseguito.Nuovo
                });
            }
            return Funzioni;
        }

        #endregion
    }

}
