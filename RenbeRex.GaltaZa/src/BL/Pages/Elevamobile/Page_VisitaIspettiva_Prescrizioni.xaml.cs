/*
 * A modal page that shows an inspection visit's prescription text in an editable text box and
 * saves it through the interventions client when the menu's save item is tapped. The constructor
 * stores the visit detail. OnInit then sets the title and subtitle, builds the menu bar, and adds
 * the text box prefilled from the detail. The save handler sends the visit's identifying fields
 * with the current text, then closes the modal container, which must be set before OnInit runs.
 */
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using System;
using System.Collections.Generic;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.MasterDetail;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_VisitaIspettiva_Prescrizioni : ContentPage , IPageModal, IPage 
    {
        /// <summary>
        /// Modal container hosting this page. OnInit writes its subtitle and the save handler
        /// closes it, so a null value makes either step throw.
        /// </summary>
        public ModalPage pageModalBase { get; set; } 
        internal VisitaIspettivaDetail VisitaIspettivaDetail { get; set; }
        private RenbeRex.GaltaZa.Control.TextBox TxtVisitaIspettiva;
        
        public Page_VisitaIspettiva_Prescrizioni(VisitaIspettivaDetail visitaIspettivaDetail ): base()
        {
            this.InitializeComponent();
            this.VisitaIspettivaDetail = visitaIspettivaDetail;
        }
        public void OnInit()
        {
            
            this.Title = App.BL.Get_LabelText(this, "Title_VisitaIspettiva_Prescrizioni", "PRESCRIZIONE");

            IPageModal page = (IPageModal)this;
            // The label lookup defaults to the bare placeholder, so with no stored label the
            // subtitle is just the plant's full address. Impianto must be non-null here.
            page.pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_visitaIspettiva", "{visitaIspettiva.Impianto.IndirizzoCompleto}")
                        .Replace("{visitaIspettiva.Impianto.IndirizzoCompleto}", this.VisitaIspettivaDetail.Impianto.IndirizzoCompleto);

            // genera eventuali operazioni di menu
            this.LoadControlMenu();

            this.TxtVisitaIspettiva = new RenbeRex.GaltaZa.Control.TextBox(App.BL.Get_LabelText(this, "TxtVisitaIspettiva", "Testo visita ispettiva"),
                                        "", App.BL.Get_LabelText(this, "TxtVisitaIspettiva", "")
                                        , Color.Gray);
            // A null Prescrizioni leaves the text box at its empty initial text rather than
            // assigning null.
            if (this.VisitaIspettivaDetail.Prescrizioni != null)
            {
                this.TxtVisitaIspettiva.Text = this.VisitaIspettivaDetail.Prescrizioni;
            }

            // Aggiungo i controlli di input
            this.ContentInput.Children.Add(this.TxtVisitaIspettiva);


        }
        
        public void LoadControlMenu()
        {
            var cl = new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu(this.GetControlMenuItems());
            cl.Tapped += (s, a) =>
            {
                // Each menu item carries its operation as an object, cast back to the enum here.
                // Only Salva does anything; other values are ignored.
                var op = (EnOperazioniPrescrizioni)a.Item.Operazione;
                switch (op)
                {
                    case EnOperazioniPrescrizioni.Salva:
                        // The save call's result is not checked, so the modal closes as soon as
                        // the call returns.
                        App.BL.Client.client_Interventi.Set_VisitaIspettiva_Prescrizioni_Salva(this.VisitaIspettivaDetail.CompanyCode, this.VisitaIspettivaDetail.RisorsaAssegnata, this.VisitaIspettivaDetail.Impianto.Codice, this.VisitaIspettivaDetail.DataVisita, this.VisitaIspettivaDetail.TipoVisita, this.TxtVisitaIspettiva.Text);
                        ((IPageModal)this).pageModalBase.Close();
                        break;
                    default:
                        break;
                }
            };
            this.ControlBar.Children.Add(cl);
        }
        /// <summary>
        /// Builds the single menu entry. Its caption is looked up by the enum name, falling back to
        /// "Salva".
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
                {
                    // salva
                    new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem(){
                        BackgroundColor=Color.Transparent,
                        IconImage="ico_menu_salva.png",
                        Operazione = EnOperazioniPrescrizioni.Salva,
                        Text = App.BL.Get_LabelText(this, EnOperazioniPrescrizioni.Salva.ToString(),"Salva")
                    }
                };
        }


        public void OnLoad()
        {
          
        }
    }
}
