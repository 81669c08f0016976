/*
 * Shows a modal page where the user enters a suspension description for a maintenance visit.
 * OnInit builds a text box prefilled with the visit's current description, sets the modal
 * subtitle, adds the menu bar and then adds the text box. The plant's full address becomes the
 * subtitle only when the page is opened for an operation other than SospendiVisita. Only
 * SospendiVisita mode gets a menu item, and tapping it closes the modal with the typed text.
 * pageModalBase must be assigned before OnInit, because OnInit writes its subtitle.
 */
using System.Collections.Generic;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_VisitaManutenzione_Sospensione : ContentPage, Base.IPageModal, Base.IPage
    {
        #region Proprietà
        /// <summary>
        /// The constructor overwrites this default, so it only decides the mode if a future
        /// constructor skips the assignment.
        /// </summary>
        EnOperazioniDescrizioneSospensione operazioneEsterna = EnOperazioniDescrizioneSospensione.SospendiVisita;

        public VisitaManutenzioneDetail visitaDetail { get; set; }
        RenbeRex.GaltaZa.Control.TextBox TxtDescrizione;
        bool isNew = false;

        #endregion

        #region Metodi
        /// <summary>
        /// Used by OnInit and the tap handler with no null check, so the host has to set it first.
        /// </summary>
        public ModalPage pageModalBase { get; set; }


        public Page_VisitaManutenzione_Sospensione(VisitaManutenzioneDetail visita, EnOperazioniDescrizioneSospensione operazioneEsterna)
        {
            InitializeComponent();
            this.visitaDetail = visita;
            this.operazioneEsterna = operazioneEsterna;
        }


        public void OnInit()
        {
            Title = App.BL.Get_LabelText(this, "Title", "Descrizione sospensione");
            // Get_LabelText supplies a localized caption, with the third argument as the fallback
            // text.
            TxtDescrizione = new RenbeRex.GaltaZa.Control.TextBox(App.BL.Get_LabelText(this, "TxtDescrizione", "Descrizione sospensione"), visitaDetail.DescrizioneSospensione, "", Color.Gray);

            if (operazioneEsterna != EnOperazioniDescrizioneSospensione.SospendiVisita)
            {
                // The label may contain the token, which is then replaced by the address; a
                // translation without the token shows no address.
                pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle", "{visita.Impianto.IndirizzoCompleto}").Replace("{visita.Impianto.IndirizzoCompleto}", visitaDetail.Impianto.IndirizzoCompleto);
            }
            else
            {
                pageModalBase.subTitlePage = "";
            }

            LoadControlMenu();
            ContentInput.Children.Add(TxtDescrizione);
        }

        public void LoadControlMenu()
        {
            RenbeRex.GaltaZa.Control.Chiamata_ControlMenu ControlMenu = new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu(GetControlMenuItems());
            // Removing before adding keeps at most one subscription of this handler on the
            // control.
            ControlMenu.Tapped -= _ControlMenu_Tapped_;
            ControlMenu.Tapped += _ControlMenu_Tapped_;
            this.ControlBar.Children.Add(ControlMenu);
        }

        void _ControlMenu_Tapped_(object sender, RenbeRex.GaltaZa.Control.Chiamata_ControlMenuEventArgs e)
        {
            // Operazione comes back from the menu item, so it is cast to the enum that
            // GetControlMenuItems stored in it.
            EnOperazioniDescrizioneSospensione operazione = (EnOperazioniDescrizioneSospensione)e.Item.Operazione;
            if (operazione == EnOperazioniDescrizioneSospensione.SospendiVisita)
            {
                // Hands the typed text and true back to whoever opened the modal.
                pageModalBase.Close(TxtDescrizione.Text, true);
            }
        }

        /// <summary>
        /// For any operation other than SospendiVisita the list stays empty, so the menu shows no
        /// buttons and the page cannot be confirmed from it.
        /// </summary>
        public List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem> lstControlMenu = new List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            //caso normale
            if (operazioneEsterna == EnOperazioniDescrizioneSospensione.SospendiVisita)
            {
                lstControlMenu.Add(new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_sospendi.png",
                    Operazione = EnOperazioniDescrizioneSospensione.SospendiVisita,
                    Text = App.BL.Get_LabelText(this, EnOperazioniDescrizioneSospensione.SospendiVisita.ToString(), "Sospendi Visita")
                });
            }

            return lstControlMenu;
        }

        #endregion

        #region IPage
        public void OnLoad()
        {
        }
        #endregion
    }
}
