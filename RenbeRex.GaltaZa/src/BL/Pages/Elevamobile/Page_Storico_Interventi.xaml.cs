/*
 * Shows the intervention history of one plant, identified by the code and address given to the
 * constructor, with a menu bar that narrows it by type. IPageModal.OnInit needs pageModalBase
 * already set: it writes the title and subtitle and adds a first list fetched with the current
 * filter, while OnLoad only builds the menu. Tapping a menu entry stores its filter in
 * StoricoInterventiFiltro and replaces the page content with a freshly queried ListView of
 * Control_Elenco_StoricoInterventi rows. Every list load calls StoricoInterventi_Lista and then
 * ends the shared loading indicator.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_Storico_Interventi : ContentPage, IPage, IPageModal
    {
        ListView viewList;
        internal string CodiceImpianto { get; set; }
        internal string IndirizzoCompleto { get; set; }
        /// <summary>
        /// Rebuilt on each GetControlMenuItems call; ResetControl walks it, so the menu must be
        /// built before any tap is handled.
        /// </summary>
        private List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> listaMenuItem;
        public ModalPage pageModalBase { get; set; }
        /// <summary>
        /// Holds the enum's default value until a menu entry is tapped, so the list added by OnInit
        /// is queried with that value.
        /// </summary>
        internal EnFIltriStoricoInterventi StoricoInterventiFiltro { get; set; }

        public Page_Storico_Interventi(string codiceimpianto, string indirizzoCompleto)
        {
            InitializeComponent();
            this.CodiceImpianto = codiceimpianto;
            this.IndirizzoCompleto = indirizzoCompleto;
        }

        #region Controller Menu

        /// <summary>
        /// Five entries are created in a fixed order, each with a label from Get_LabelText keyed by
        /// the enum name with the Italian text as fallback, the filter it selects in Operazione and
        /// an icon file.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            this.listaMenuItem = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            this.listaMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
            {
                Text = App.BL.Get_LabelText(this, EnFIltriStoricoInterventi.Chiamate.ToString(), "Solo chiamate"),
                Operazione = EnFIltriStoricoInterventi.Chiamate,
                IconImage = "ico_chiamate.png"
            });

            this.listaMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
            {
                Text = App.BL.Get_LabelText(this, EnFIltriStoricoInterventi.VisiteIspettive.ToString(), "Solo visite Ispettive"),
                Operazione = EnFIltriStoricoInterventi.VisiteIspettive,
                IconImage = "ico_visite_ispettive.png"
            });
            this.listaMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
            {
                Text = App.BL.Get_LabelText(this, EnFIltriStoricoInterventi.Visite.ToString(), "Solo visite"),
                Operazione = EnFIltriStoricoInterventi.Visite,
                BackgroundColor = Color.Transparent,
                IconImage = "ico_visite_manutenzione.png"
            });
            this.listaMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
            {
                Text = App.BL.Get_LabelText(this, EnFIltriStoricoInterventi.Riparazioni.ToString(), "Solo riparazioni"),
                Operazione = EnFIltriStoricoInterventi.Riparazioni,
                BackgroundColor = Color.Transparent,
                IconImage = "ico_riparazioni.png"
            });
            this.listaMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
            {
                Text = App.BL.Get_LabelText(this, EnFIltriStoricoInterventi.Tutti.ToString(), "Tutti"),
                Operazione = EnFIltriStoricoInterventi.Tutti,
                IconImage = "Ico_incassi_RiepilogoFinale.png"
            });
            return this.listaMenuItem;
        }

        /// <summary>
        /// Makes every menu entry's background transparent before a new selection is handled.
        /// </summary>
        private void ResetControl()
        {
            foreach (Chiamata_ControlMenu.Chiamata_ControlMenuItem item in this.listaMenuItem)
            {
                item.BackgroundColor = Color.Transparent;
            }
        }

        public void LoadControlMenu()
        {
            Chiamata_ControlMenu menu = new Chiamata_ControlMenu(this.GetControlMenuItems());
            // Runs on each tap: it clears the highlights, copies the tapped filter and rebuilds
            // the list with a new server query.
            menu.Tapped += delegate (object sender, Chiamata_ControlMenuEventArgs e)
            {
                ResetControl();
                // Each case copies the matching value; an Operazione outside these cases leaves
                // the previous filter in place.
                switch ((EnFIltriStoricoInterventi)e.Item.Operazione)
                {
                    case EnFIltriStoricoInterventi.LavoriExtra:
                        this.StoricoInterventiFiltro = EnFIltriStoricoInterventi.LavoriExtra;
                        break;
                    case EnFIltriStoricoInterventi.Visite:
                        this.StoricoInterventiFiltro = EnFIltriStoricoInterventi.Visite;
                        break;
                    case EnFIltriStoricoInterventi.Chiamate:
                        this.StoricoInterventiFiltro = EnFIltriStoricoInterventi.Chiamate;
                        break;
                    case EnFIltriStoricoInterventi.Riparazioni:
                        this.StoricoInterventiFiltro = EnFIltriStoricoInterventi.Riparazioni;
                        break;
                    case EnFIltriStoricoInterventi.VisiteIspettive:
                        this.StoricoInterventiFiltro = EnFIltriStoricoInterventi.VisiteIspettive;
                        break;
                    case EnFIltriStoricoInterventi.Tutti:
                        this.StoricoInterventiFiltro = EnFIltriStoricoInterventi.Tutti;
                        break;

                }
                // The old list is discarded rather than refreshed, so each tap creates a new
                // ListView and reassigns viewList.
                this.Content.Children.Clear();
                this.Content.Children.Add(LoadLista());
            };
            // Clearing first means repeated OnLoad calls leave a single menu in the bar.
            this.ControlBar.Children.Clear();
            this.ControlBar.Children.Add(menu);
        }

        #endregion

        #region Utility

        public void OnLoad()
        {
            this.OnLoad(true);
        }

        public StackLayout LoadLista()
        {
            this.viewList = new ListView() { HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(Control_Elenco_StoricoInterventi)) };
            this.viewList.ItemsSource = this.Get_ElencoInterventi();
            this.viewList.VerticalOptions = LayoutOptions.FillAndExpand;
            this.viewList.HorizontalOptions = LayoutOptions.FillAndExpand;
            StackLayout content = new StackLayout
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { this.viewList }
            };
            return content;
        }
        /// <summary>
        /// Whatever the flag, only the menu is rebuilt; the list is reloaded only by OnInit and by
        /// menu taps.
        /// </summary>
        public void OnLoad(bool reload)
        {
            this.LoadControlMenu();
        }

        private List<Lista_Intervento_Item> Get_ElencoInterventi()
        {
            // The filter is sent as the decimal string of the enum value's GetHashCode, together
            // with App.BL.Ditta, the plant code and fixed values for the other arguments.
            List<Lista_Intervento_Item> lst = App.BL.Client.client_Interventi.StoricoInterventi_Lista(App.BL.Ditta.ToString(), this.StoricoInterventiFiltro.GetHashCode().ToString(), "", this.CodiceImpianto,
                0, 0, null);
            // The loading indicator is ended once the fetch returns, before the list is bound.
            RootPage.EndLoading();
            return lst;
        }
        #endregion




        void IPageModal.OnInit()
        {
            this.Style = AppStyle.PageStyle;
            this.Title = App.BL.Get_LabelText(this, "Title", "Storico interventi");
            // Example: code C and address A give the subtitle "Impianto: C A" when the label text
            // keeps the [IMPIANTO] placeholder.
            string ImpiantoInfo = this.CodiceImpianto + " " + this.IndirizzoCompleto;

            // If the localized label lacks [IMPIANTO], Replace changes nothing and the plant info
            // does not appear.
            this.pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitlee", "Impianto: [IMPIANTO]").Replace("[IMPIANTO]", ImpiantoInfo);

            this.Content.Children.Add(LoadLista());
        }
    }
}
