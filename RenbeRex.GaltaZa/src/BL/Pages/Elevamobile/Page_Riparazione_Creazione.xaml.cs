/*
 * Shows a modal page for creating a repair on a plant. OnInit builds the command bar and two
 * search fields: one queries plants using the typed text, and the other lists repair document
 * types. When a plant is passed to the constructor, the plant field is prefilled and locked. Salva
 * checks that both fields have text, warns about the first one that is empty, then calls
 * Set_Riparazione_Creazione with the selected texts. The page closes only when that call returns
 * OK.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ZenteniaMobile.Model;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lista_Impianto_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_Riparazione_Creazione : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// Holds the CompanyCode of the plant picked from the search list; it is set in
        /// TxtImpianto_selectedItem.
        /// </summary>
        private string companyCode;
        TextBoxSearch TxtImpianto;
        TextBox TxtRichiedente;
        TextBox TxtdescrizioneApertura;
        TextBoxSearch TxtTipoVisita;
        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// The plant passed in by the caller; it may be null, in which case the user must search
        /// for one.
        /// </summary>
        private Impianto_Detail Impianto { get; set; }
        public Page_Riparazione_Creazione(
            Impianto_Detail impianto
            )
        {
            InitializeComponent();
            this.Impianto = impianto;
        }
        public void OnInit()
        {
            this.Title = App.BL.Get_LabelText(this, "Title", "Creazione riparazione");
            LoadControlMenu();
            TxtImpianto = new TextBoxSearch(true, App.BL.Get_LabelText(this, "TxtImpianto", "Impianto"), "", "SearchPage_ricercaImpianti", "Ricerca impianti per nuova riparazione", true);
            TxtImpianto.binding += TxtImpianto_binding;
            TxtImpianto.selectedItem += TxtImpianto_selectedItem;
            // The prefilled entry carries the plant detail as its Source. Disabling the field
            // keeps the user from replacing it.
            if (Impianto != null)
            {
                TxtImpianto.SelectedValue = new PageSearch_ListItem { Text = Impianto.IndirizzoCompleto, Source = Impianto, Value = Impianto.Codice };
                TxtImpianto.IsEnabled = false;
                TxtImpianto.Text = TxtImpianto.SelectedValue.Text;
            }
            TxtTipoVisita = new TextBoxSearch(true, App.BL.Get_LabelText(this, "TipoRiparazione", "Tipo riparazione"), "", "SearchPage_tiporiparazione", "Tipo riparazione", false);
            TxtTipoVisita.binding += TxtTipoVisita_binding;
            TxtTipoVisita.selectedItem += TxtTipoVisita_selectedItem;
            ContentInput.Children.Add(TxtImpianto);
            ContentInput.Children.Add(TxtTipoVisita);
        }

        /// <summary>
        /// Copies the chosen type's description into the field. That text is what the Salva check
        /// tests for emptiness.
        /// </summary>
        private void TxtTipoVisita_selectedItem(PageSearch_ListItem item, object source)
        {
            TxtTipoVisita.Text = item.Text;
        }

        /// <summary>
        /// The typed text is ignored, so every call returns the full list of repair document types.
        /// </summary>
        private List<PageSearch_ListItem> TxtTipoVisita_binding(string text)
        {
            List<TipologiaDocumentiRiparazione> l= 
                App.BL.Client.client_Interventi.Get_ElencoTipologiaDocumenti_Riparazioni(RenbeRex.ZenteniaMobile.Model.EnTipologiaDocumenti.RIPARAZIONE);
            var list = new List<PageSearch_ListItem>();
            foreach (var item in l)
            {
                list.Add(new PageSearch_ListItem() { Value = item.Code, Text = item.Descrizione });
            }
            return list;
        }

        private List<PageSearch_ListItem> TxtImpianto_binding(string text)
        {
            // The typed text is the search filter. Each result's text is the address followed by
            // the descriptive code in parentheses, and the full item is kept as Source for the
            // selection handler.
            var l = App.BL.Client.client_Impianti.Get_ElencoImpianti("0", text, 2, 0, 0, null);
            var list = new List<PageSearch_ListItem>();
            foreach (var item in l)
            {
                list.Add(new PageSearch_ListItem() { Source = item, Value = item.Codice, Text = item.IndirizzoCompleto + " (" + item.CodiceDescrittivo + ")" });
            }
            return list;
        }

        private void TxtImpianto_selectedItem(PageSearch_ListItem item, object source)
        {
            // The Source is cast to Lista_Impianto_Item, which is the type the binding above
            // stores for search results.
            companyCode = ((Lista_Impianto_Item)item.Source).CompanyCode;
            TxtImpianto.Text = item.Text;
        }

        public void LoadControlMenu()
        {
            var control = new Chiamata_ControlMenu(GetControlMenuItems());
            control.Tapped += delegate (object sender, Chiamata_ControlMenuEventArgs e)
            {
                var op = (EnRiparazione_Creazione)e.Item.Operazione;
                switch (op)
                {
                    case EnRiparazione_Creazione.Salva:
                        // Only one warning is shown per tap: the plant check runs only when the
                        // type check passed.
                        bool isOk = true;
                        //Controllo campi obbligatori
                        if (string.IsNullOrEmpty(TxtTipoVisita.Text))
                        {
                            App.displayConfirm(App.BL.GetLabelText(this.ToString(), "Message_ErrTipoRiparazione_Title", "Attenzione"), App.BL.GetLabelText(this.ToString(), "Message_ErrTipoRiparazione_Body", "Attenzione: non è stato indicato il tipo documento di riparazione."), "Cancel");
                            isOk = false;
                        }
                        if (string.IsNullOrEmpty(TxtImpianto.Text) && isOk)
                        {
                            App.displayConfirm(App.BL.GetLabelText(this.ToString(), "Message_ErrImpiantoRiparazione_Title", "Attenzione"), App.BL.GetLabelText(this.ToString(), "Message_ErrImpiantoRiparazione_Body", "Attenzione: non è stato indicato il codice impianto."), "Cancel");
                            isOk = false;
                        }
                        if (isOk)
                        {
                            // The call receives the fields' SelectedText values rather than their
                            // Text. A result other than OK shows nothing and leaves the page open.
                            if (App.BL.Client.client_Interventi.Set_Riparazione_Creazione("",
                                TxtImpianto.SelectedText,
                                TxtTipoVisita.SelectedText).ResultCode == ElevApp.Services.Model.EnResultsType.OK)
                            {
                                App.displayConfirm(App.BL.GetLabelText(this.ToString(), "Message_ConfermaCreazioneRiparazione_Title", "Creata riparazione"), App.BL.GetLabelText(this.ToString(), "Message_ConfermaCreazioneRiparazione_Body", "Creazione eseguita con esito positivo."), "Cancel");
                                this.pageModalBase.Close();
                            }
                        }
                        break;
                }
            };
            ControlBar.Children.Add(control);
        }

        /// <summary>
        /// The menu has a single Salva command, which the Tapped handler in LoadControlMenu is
        /// built to handle.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem {BackgroundColor = Color.Transparent, IconImage="ico_menu_salva.png", Operazione = EnRiparazione_Creazione.Salva,Text = App.BL.Get_LabelText(this, EnRiparazione_Creazione.Salva.ToString(),"Salva") }
            };
        }

        /// <summary>
        /// Nothing to do on load; all setup happens in OnInit.
        /// </summary>
        public void OnLoad()
        {
        }
    }
}
