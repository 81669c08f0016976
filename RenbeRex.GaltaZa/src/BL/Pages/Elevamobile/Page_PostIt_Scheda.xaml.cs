/*
 * Shows a modal page for adding, editing, resolving or deleting a post-it note tied to a service
 * call, a maintenance visit, an inspection visit, a plant or a round-visit item. The constructor
 * keeps whichever of these the source object is, and a null post-it marks the page as creating a
 * new note. OnInit sets the title and the subtitle from the kept source, builds the command bar
 * through LoadControlMenu and adds the text box. Each tapped command calls the post-it client with
 * the kept identifiers and then closes the modal page through pageModalBase. When the source is a
 * round-visit item, the text is read-only and the command bar has no items.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_PostIt_Scheda : ContentPage, IPageModal
    {
        /// <summary>
        /// Chooses the page title in OnInit; only Amministratori and Impianti set a title, and any
        /// other value leaves the title unchanged.
        /// </summary>
        private EnTipo_PostIt tipo            { get; set; }
        public RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail chiamataDetail { get; set; }
        public VisitaManutenzioneDetail visitaDetail { get; set; }
        public VisitaIspettivaDetail ispettivaDetail { get; set; }
        public PostIt_Detail postItDetail { get; set; }
        TextBox TxtPostIt;
        private Impianto_Detail Impianto { get; set; }
        private RenbeRex.GaltaZa.BL.DataModel.Lista_VisitaManutenzione_Giro_Item VisitaGiro { get; set; }
        private LabelValue_Detail lblLavoro { get; set; }
        /// <summary>
        /// True when no post-it was passed in. It decides whether the menu offers Aggiungi alone or
        /// the Salva, Evadi and Elimina set.
        /// </summary>
        private bool isNew;
        public ModalPage pageModalBase { get; set; }
        public Page_PostIt_Scheda(EnTipo_PostIt tipo, object source,PostIt_Detail postIt)
        {
            InitializeComponent();
            this.tipo = tipo;

            // The type checks are exclusive, so at most one of the five source fields is set. A
            // source of any other type, or null, leaves all five null: no subtitle is set, and
            // Nuovo sends no request but still closes the page.
            if (source is RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail)
            {
                this.chiamataDetail = (RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail)source;
            }
            else if (source is VisitaManutenzioneDetail)
            {
                this.visitaDetail = (VisitaManutenzioneDetail)source;
            }
            else if (source is VisitaIspettivaDetail)
            {
                this.ispettivaDetail = (VisitaIspettivaDetail)source;
            }
            else if (source is Impianto_Detail)
            {
                this.Impianto = (Impianto_Detail)source;
            }
            else if (source is RenbeRex.GaltaZa.BL.DataModel.Lista_VisitaManutenzione_Giro_Item)
            {
                this.VisitaGiro = (RenbeRex.GaltaZa.BL.DataModel.Lista_VisitaManutenzione_Giro_Item)source;
            }

            this.postItDetail = postIt;
            this.isNew = postItDetail == null;
        }
        public void OnInit()
        {
            //Controllo titolo pagine in base alla sorgente
            switch (this.tipo)
            {
                case EnTipo_PostIt.Amministratori:
                    this.Title = App.BL.Get_LabelText(this, "Title_PostIt_Amministratori", "AGGIUNTA POST-IT AMMINISTRATORE");
                    break;
                case EnTipo_PostIt.Impianti:
                    this.Title = App.BL.Get_LabelText(this, "Title_PostIt_Impianti", "AGGIUNTA POST-IT IMPIANTO");
                    break;
            }
            if (visitaDetail != null)
            {
                // Each branch swaps a placeholder in the label text for the address. Because the
                // default text is the placeholder itself, a missing label yields just the address
                // as the subtitle.
                pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_visita", "{visita.Impianto.IndirizzoCompleto}").Replace("{visita.Impianto.IndirizzoCompleto}", visitaDetail.Impianto.IndirizzoCompleto);
            }
            else if (chiamataDetail != null)
            {
                pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_chiamata", "{chiamata.Impianto.IndirizzoCompleto}").Replace("{chiamata.Impianto.IndirizzoCompleto}", chiamataDetail.Impianto.IndirizzoCompleto);
            }
            else if (ispettivaDetail != null)
            {
                pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_VisitaIspettiva_", "{ispettivaDetail.Impianto.IndirizzoCompleto}").Replace("{ispettivaDetail.Impianto.IndirizzoCompleto}", ispettivaDetail.Impianto.IndirizzoCompleto);
            }
            else if (Impianto != null)
            {
                pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_Impianto_", "{Impianto.IndirizzoCompleto}").Replace("{Impianto.IndirizzoCompleto}", Impianto.IndirizzoCompleto);
            }
            else if (VisitaGiro != null)
            {
                // The round-visit item has no Impianto object, so its Impianto_Descrizione fills
                // the same placeholder.
                pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle_VisitaGiro", "{Impianto.IndirizzoCompleto}").Replace("{Impianto.IndirizzoCompleto}", VisitaGiro.Impianto_Descrizione);
            }
            LoadControlMenu();
            TxtPostIt = new TextBox(App.BL.Get_LabelText(this, "TxtPostIt", "Testo Post-it impianto"), "", App.BL.Get_LabelText(this, "TxtPostIt impianto", ""), Color.Gray);
            // The text is read-only for a round-visit item, which matches the empty command list
            // that GetControlMenuItems returns for it.
            if (VisitaGiro == null) {
                TxtPostIt.IsEnabled = true;
            }
            else {
                TxtPostIt.IsEnabled = false;
            }
            // When editing, the box starts with the note's current text, and Salva sends back
            // whatever is then in the box.
            if (postItDetail != null)
            {
                TxtPostIt.Text = postItDetail.FullText;
            }
            ContentInput.Children.Add(TxtPostIt);
        }
        public void LoadControlMenu()
        {
            var control = new Chiamata_ControlMenu(GetControlMenuItems());
            control.Tapped += delegate (object sender, Chiamata_ControlMenuEventArgs e)
            {
                // Operazione is stored as an object on the menu item, so it is cast back to the
                // enum that GetControlMenuItems put there.
                var op = (EnOperazioniPostIt)e.Item.Operazione;
                switch (op)
                {
                    case EnOperazioniPostIt.Nuovo:
                        // The identifiers depend on the source: both visit kinds send date and
                        // visit type, a call sends its progressive number and year, a plant sends
                        // nulls and an empty type, and a round item sends its visit data.
                        if (visitaDetail != null)
                        {
                            App.BL.Client.client_PostIt.PostIt_Aggiungi(visitaDetail.Impianto.Codice, TxtPostIt.Text, null, null, visitaDetail.DataVisita, visitaDetail.TipoVisita);
                        }
                        else if (chiamataDetail != null)
                        {
                            App.BL.Client.client_PostIt.PostIt_Aggiungi(chiamataDetail.Impianto.Codice, TxtPostIt.Text, chiamataDetail.Progressivo, chiamataDetail.Anno, null, null);
                        }
                        else if (ispettivaDetail != null)
                        {
                            App.BL.Client.client_PostIt.PostIt_Aggiungi(ispettivaDetail.Impianto.Codice, TxtPostIt.Text, null, null, ispettivaDetail.DataVisita, ispettivaDetail.TipoVisita);
                        }
                        else if (Impianto != null)
                        {
                            App.BL.Client.client_PostIt.PostIt_Aggiungi(Impianto.Codice, TxtPostIt.Text, null, null, null, "");
                        }
                        else if (VisitaGiro != null)
                        {
                            App.BL.Client.client_PostIt.PostIt_Aggiungi(VisitaGiro.Impianto_Codice, TxtPostIt.Text, null, null, VisitaGiro.Visita_Data, VisitaGiro.Visita_Tipo_ToString);
                        }
                        // The page closes as soon as the add call returns, whichever branch ran.
                        this.pageModalBase.Close();
                        break;
                    case EnOperazioniPostIt.Elimina:
                        // Elimina, Evadi and Salva are only offered when isNew is false, so
                        // postItDetail is non-null whenever these branches run.
                        App.BL.Client.client_PostIt.PostIt_Elimina(postItDetail.Id);
                        this.pageModalBase.Close();
                        break;
                    case EnOperazioniPostIt.Evadi:
                        App.BL.Client.client_PostIt.PostIt_Evadi(postItDetail.Id);
                        this.pageModalBase.Close();
                        break;
                    case EnOperazioniPostIt.Salva:
                        App.BL.Client.client_PostIt.PostIt_Modifica(postItDetail.Id, TxtPostIt.Text);
                        this.pageModalBase.Close();
                        break;
                }
            };
            ControlBar.Children.Add(control);
        }
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> items = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            // A round-visit source gets an empty list, so that page offers no commands at all.
            if (VisitaGiro == null) {
                if (isNew)
                {
                    items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem { BackgroundColor = Color.Transparent, IconImage = "ico_menu_salva.png", Operazione = EnOperazioniPostIt.Nuovo, Text = App.BL.Get_LabelText(this, EnOperazioniPostIt.Nuovo.ToString(), "Aggiungi") });
                }
                else
                {
                    items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem { BackgroundColor = Color.Transparent, IconImage = "ico_menu_salva.png", Operazione = EnOperazioniPostIt.Salva, Text = App.BL.Get_LabelText(this, EnOperazioniPostIt.Salva.ToString(), "Salva") });
                    items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem { BackgroundColor = Color.Transparent, IconImage = "ico_postit_evadi.png", Operazione = EnOperazioniPostIt.Evadi, Text = App.BL.Get_LabelText(this, EnOperazioniPostIt.Evadi.ToString(), "Evadi") });
                    items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem { BackgroundColor = Color.Transparent, IconImage = "ico_menu_elimina.png", Operazione = EnOperazioniPostIt.Elimina, Text = App.BL.Get_LabelText(this, EnOperazioniPostIt.Elimina.ToString(), "Elimina") });
                }
            }
            return items;
        }
        /// <summary>
        /// Nothing to do on load; all setup happens in OnInit.
        /// </summary>
        public void OnLoad()
        {
        }
    }
}
