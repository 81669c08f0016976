/*
 * Modal page that collects a closing description for a service call or a repair and hands it back
 * when the modal closes. A constructor stores whichever of the call or repair detail it gets.
 * OnInit then sets the localized title, creates the text box, sets the host modal's subtitle to
 * the plant address and builds the control menu. Tapping the menu item closes the host modal and
 * passes the typed text as the result. pageModalBase must be assigned before OnInit runs.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    /// <summary>
    /// Pagina di inserimento note chiusura
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page_Firma : ContentPage, IPageModal
    {
        /// <summary>
        /// Stays null until OnInit creates it, and the menu's tap handler reads its Text, so OnInit
        /// has to run before the menu can be used.
        /// </summary>
        private TextBox TxtDescrizione;
        public BL.DataModel.ChiamataDetail chiamataDetail { get; set; }
        public RiparazioneDetail Riparazione { get; set; }
        bool isNew = false;
        public ModalPage pageModalBase { get; set; } = null;
        public Page_Firma(RiparazioneDetail riparazioneDetail) : this(chiamata: null, riparazione: riparazioneDetail) { }
        public Page_Firma(BL.DataModel.ChiamataDetail chiamata) : this(chiamata: chiamata, riparazione: null) { }
        /// <summary>
        /// Either argument may be null; the single-argument constructors pass null for the other
        /// one.
        /// </summary>
        public Page_Firma(BL.DataModel.ChiamataDetail chiamata, RiparazioneDetail riparazione)
        {
            InitializeComponent();
            this.chiamataDetail = chiamata;
            this.Riparazione = riparazione;
        }

        /// <summary>
        /// Inizializzazione della pagina
        /// </summary>
        public void OnInit()
        {
            this.Title = App.BL.Get_LabelText(this, "Title", "Aggiunta alla descrizione chiusura");
            TxtDescrizione = new TextBox(App.BL.Get_LabelText(this, "TxtDescrizione", "Descrizione chiusura"), "", "", Color.Gray);

            // Replace puts the plant's full address in place of the placeholder; since the
            // fallback label is only the placeholder, the subtitle is just the address when no
            // label is configured.
            if (this.Riparazione != null)
                this.pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_Riparazione", "{chiamata.Impianto.IndirizzoCompleto}").Replace("{chiamata.Impianto.IndirizzoCompleto}", this.Riparazione.Impianto.IndirizzoCompleto);

            // When both details are set, this assignment runs second and overwrites the repair
            // subtitle, so the call's address is shown.
            if (this.chiamataDetail != null)
                this.pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle", "{chiamata.Impianto.IndirizzoCompleto}").Replace("{chiamata.Impianto.IndirizzoCompleto}", this.chiamataDetail.Impianto.IndirizzoCompleto);

            // disegna menu
            LoadControlMenu();

            this.ContentInput.Children.Add(TxtDescrizione);


        }

        /// <summary>
        /// Inizializza il controlmenu con le operazioni disponibili sulla pagina
        /// </summary>
        public void LoadControlMenu()
        {
            Chiamata_ControlMenu chiamata_ControlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            chiamata_ControlMenu.Tapped += delegate (Object sender, Chiamata_ControlMenuEventArgs e)
            {
                switch ((EnOperazioniDescrizioneChiusura)e.Item.Operazione)
                {
                    case EnOperazioniDescrizioneChiusura.SalvaAperturaChiamata:
                        this.pageModalBase.Close();
                        break;
                    case EnOperazioniDescrizioneChiusura.TerminaChiamata:
                        // Closing with the text returns the description to the caller, whereas the
                        // other case closes with no value.
                        this.pageModalBase.Close(TxtDescrizione.Text);
                        break;
                }
            };

            ControlBar.Children.Add(chiamata_ControlMenu);
        }



        /// <summary>
        /// Ritorna la lista di menu item per il menu di controllo 
        /// </summary>
        /// <returns></returns>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            // The list has one item. Its Operazione is TerminaChiamata, so tapping it closes with
            // the text, while its label is looked up under the SalvaAperturaChiamata key with
            // "Salva" as fallback.
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
                {
                    new Chiamata_ControlMenu.Chiamata_ControlMenuItem(){BackgroundColor=Color.Transparent,IconImage="ico_menu_salva.png",Operazione=EnOperazioniDescrizioneChiusura.TerminaChiamata, Text=App.BL.Get_LabelText(this, EnOperazioniDescrizioneChiusura.SalvaAperturaChiamata.ToString(), "Salva")},
                };
        }


        /// <summary>
        /// Funzione richiamata all'apertura pagina
        /// </summary>
        public void OnLoad()
        {
        }
    }
}
