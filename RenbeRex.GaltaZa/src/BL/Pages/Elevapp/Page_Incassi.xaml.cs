/*
 * Lists encashments for either one customer or one administrator, chosen by Tipo. OnInit sets the
 * style, title and subtitle, then shows a loading placeholder. If the logged user lacks accounting
 * enablement, OnInit shows an alert and returns first. OnLoad fetches the encashment list and
 * rebuilds the top menu (Note and Registrazione). It then shows a totals label and one
 * Control_Incassi_Elenco per customer. Menu taps open either the registration popup or the notes
 * popup. Closing the notes popup calls OnLoad(true), which re-queries both the list and the notes
 * icon.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ElevApp.Model;
using Plugin.TextToSpeech;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_Incassi : ContentPage, IPage, IPageModal
    {
        public Accounting_Encashment_List AccountingEncash { get; set; }
        public ModalPage pageModalBase { get; set; }
        StackLayout detail;
        /// <summary>
        /// Passed to Get_Encashment_List as a filter flag on each reload.
        /// </summary>
        public bool onlyPayment { get; set; }
        /// <summary>
        /// Forced to true at the start of each OnLoad, before the query uses it.
        /// </summary>
        public bool loadExpandAll { get; set; }
        /// <summary>
        /// Selects which keys are sent to the service. Cliente uses Cliente's code and company;
        /// Amministratore uses Amministratore's code and company.
        /// </summary>
        EnIncassi Tipo { get; set; }
        public Amministrator_ListItem Amministratore { get; set; }
        public Customer_Details Cliente { get; set; }


        /// <summary>
        /// Only the object matching tipo is read for queries. Both objects are passed on to the
        /// registration and notes popups.
        /// </summary>
        public Page_Incassi(EnIncassi tipo, Amministrator_ListItem amministratore, Customer_Details cliente)
        {
            InitializeComponent();
            Amministratore = amministratore;
            Tipo = tipo;
            Cliente = cliente;
        }
        public void OnInit()
        {
            this.Style = AppStyle.Incassi_PageStyle;
            Title = App.BL.Get_LabelText(this, "Title", "Registrazione Incassi");
            switch (Tipo)
            {
                case EnIncassi.Cliente:
                    // In customer mode the subtitle is left empty.
                    pageModalBase.subTitlePage = "";
                    break;

                case EnIncassi.Amministratore:
                    pageModalBase.subTitlePage = Amministratore.Code + " - " + Amministratore.Description;
                    break;
            }


            // When accounting is not enabled, the method returns before the placeholder is set, so
            // the scroll content keeps its XAML contents until OnLoad replaces them.
            if (!App.BL.UtenteLoggato.Enable_Accounting)
            {
                App.displayAlert(App.BL.Get_LabelText(this, "LblEnableAccountig_Title", "Informazione"), App.BL.Get_LabelText(this, "LblEnableAccountig", "Informazione. Non è stata rilevata la licenza della funzione di GaltaZa 'Gestione incassi'. La procedura potrà comunque essere utilizzata, ma non si potrà procedere all'invio degli incassi ad QuaneLix."), "Ok");
                return;
            }


            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;
            this.scrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Children = { RootPage.InitLoading() }
            };


        }
        /// <summary>
        /// Always builds the menu from GetControlMenuItems(true), so each call queries the notes
        /// service to pick the Note icon.
        /// </summary>
        public void LoadControlMenu(bool Reload)
        {
            var ControlMenu = new Chiamata_ControlMenu(GetControlMenuItems(true));
            // Removing before adding keeps the handler attached at most once. Clearing ControlBar
            // ensures only the newest menu remains.
            ControlMenu.Tapped -= _ControlMenu_Tapped_;
            ControlMenu.Tapped += _ControlMenu_Tapped_;
            ControlBar.Children.Clear();
            ControlBar.Children.Add(ControlMenu);
        }

        private void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
        {
            string Note = "";
            // Operazione holds the EnMenuIncassi value assigned in GetControlMenuItems, so this
            // cast matches those items.
            switch ((EnMenuIncassi)e.Item.Operazione)
            {
                case EnMenuIncassi.Registrazione:

                    {
                        var page = new Page_incassi_pagamento_inserito(Amministratore, Cliente);
                        // NavigateToPopup returns the modal host, which the popup needs in its
                        // pageModalBase.
                        page.pageModalBase = RootPage.NavigateToPopup(page);

                    }
                    break;
                case EnMenuIncassi.Note:
                    switch (Tipo)
                    {
                        case EnIncassi.Cliente:
                            Note = App.BL.Client.client_Accounting.Get_Accounting_Notes(Convert.ToString(Cliente.Code), "null", Cliente.CompanyCode);
                            break;

                        case EnIncassi.Amministratore:
                            // Administrator notes here are keyed on AccountingEncash.Administrator
                            // and AccountingEncash.CompanyCode. This requires OnLoad to have
                            // filled AccountingEncash with a non-null Administrator.
                            // GetControlMenuItems uses Amministratore instead.
                            Note = App.BL.Client.client_Accounting.Get_Accounting_Notes("null", AccountingEncash.Administrator.Code, AccountingEncash.CompanyCode);
                            break;
                    }

                    var pageNote = new Page_Incassi_Note(Cliente, Amministratore, Note);
                    pageNote.pageModalBase = RootPage.NavigateToPopup(pageNote, false);
                    // Any close of the notes popup triggers a full reload, which also refreshes
                    // the Note icon.
                    pageNote.pageModalBase.OnClose += PageModalBase_OnClose;
                    break;
            }
        }
        public void OnLoad(bool reload)
        {
            loadExpandAll = true;
            if (reload)
            {
                switch (Tipo)
                {
                    case EnIncassi.Cliente:
                        // "null" stands for the absent side, and the two middle arguments are sent
                        // empty. Amministratore mode mirrors this with the customer side set to
                        // "null".
                        AccountingEncash = App.BL.Client.client_Accounting.Get_Encashment_List(Convert.ToString(Cliente.Code), "null", "", "", onlyPayment, loadExpandAll, Cliente.CompanyCode);
                        break;
                    case EnIncassi.Amministratore:
                        AccountingEncash = App.BL.Client.client_Accounting.Get_Encashment_List("null", Amministratore.Code, "", "", onlyPayment, loadExpandAll, Amministratore.CompanyCode);
                        break;
                }
                LoadControlMenu(true);
            }
            else
            {
                LoadControlMenu(false);
            }
            // Shows the total due and the total of the selected items in one line, built from the
            // two formatted strings on AccountingEncash.
            Label total = new Label()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                Text = App.BL.Get_LabelText(this, "lblToTDov", "Totale dovuto: ") + AccountingEncash.Total_Amount_toString + App.BL.Get_LabelText(this, "lblTotPart", " Totale partite selezionate : ") + AccountingEncash.Total_Pay_toString
            };
            total.Style = AppStyle.Incassi_titolo2;
            detail = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };
            foreach (Accounting_Encashment_Customer ac in AccountingEncash.Customers)
            {
                Control_Incassi_Elenco incassi_Elenco = new Control_Incassi_Elenco(ac, AccountingEncash);
                detail.Children.Add(incassi_Elenco);
            }
            // Empties the previous layout's children before the scroll content is replaced.
            if (scrollContent.Content is StackLayout)
            {
                (scrollContent.Content as StackLayout).Children.Clear();
            }
            // The menu is built again here, so the reload path queries notes twice per OnLoad.
            LoadControlMenu(true);

            this.scrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Children = { total, detail }
            };

        }

        /// <summary>
        /// The arguments are ignored. Closing reloads whether or not anything was saved.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            OnLoad(true);
        }

        /// <summary>
        /// The Note item comes first and Registrazione second. With Reload false, Img stays empty
        /// and the Note item has no icon.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems(bool Reload)
        {
            var menu = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            string Note = "";
            string Img = "";
            if (Reload)
            {
                switch (Tipo)
                {
                    case EnIncassi.Cliente:
                        Note = App.BL.Client.client_Accounting.Get_Accounting_Notes(Cliente.Code.ToString(), "null", Cliente.CompanyCode);
                        break;

                    case EnIncassi.Amministratore:
                        Note = App.BL.Client.client_Accounting.Get_Accounting_Notes("null", Amministratore.Code, Amministratore.CompanyCode);
                        break;
                }

                // Any value other than the empty string, including null, selects the notification
                // icon.
                if (Note != "")
                {
                    Img = "Ico_incassi_Notes_Notific.png";
                }
                else
                {
                    Img = "Ico_incassi_Notes.png";
                }
            }
            menu.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem
            {
                BackgroundColor = Color.Transparent,
                IconImage = Img,
                Operazione = EnMenuIncassi.Note,
                Text = App.BL.Get_LabelText(this, EnMenuIncassi.Note.ToString(), "Note"),
            });
            menu.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem
            {
                BackgroundColor = Color.Transparent,
                IconImage = "Ico_Incassi_registrazione.png",
                Operazione = EnMenuIncassi.Registrazione,
                Text = App.BL.Get_LabelText(this, EnMenuIncassi.Registrazione.ToString(), "Registrazione Incassi"),
            });
            return menu;
        }

        /// <summary>
        /// The parameterless form always reloads from the service.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }
    }
}
