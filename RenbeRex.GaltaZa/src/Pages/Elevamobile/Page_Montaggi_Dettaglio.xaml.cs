/*
 * Displays one mounting order's details and lets the user start work, stop work or close an
 * activity on it. OnLoad(true) fetches the order details through App.BL.Client.client_Mounting
 * using the list item's Code and caches them in MontaggioDetail, while OnLoad(false) only rebuilds
 * the screen from that cache. Each rebuild creates a fresh activity search box, lists the worked
 * hours newest first, and calls LoadControlMenu, whose buttons depend on IsStart. The three menu
 * handlers read the selected activity from the search box and call StartWork or EndWork. They keep
 * the returned details when these carry no validation, then rebuild the page.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ElevApp.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Montaggi_Dettaglio : ContentPage, RenbeRex.GaltaZa.Base.IPageModal, RenbeRex.GaltaZa.Base.IPage
    {
        public Chiamata_Menu menu { get; set; }
        /// <summary>
        /// List entry the page was opened with; its Code is the key OnLoad(true) uses to fetch the
        /// full details.
        /// </summary>
        public MountingOrder_ListItem Montaggio { get; set; }
        /// <summary>
        /// Cached order details. They stay null until the first OnLoad(true) and are replaced by
        /// each StartWork/EndWork result that has no validation. The menu handlers and the activity
        /// binding dereference this, so OnLoad(true) must have run before they do.
        /// </summary>
        private MountingOrder_Details MontaggioDetail { get; set; }
        public ModalPage pageModalBase { get; set; }
        public ModalPage pageConfirmNFC { get; set; }
        /// <summary>
        /// Recreated by every OnLoad that has details. The menu handlers read its SelectedValue,
        /// whose Source is either a MountingOrder_Activity or the empty string standing for the
        /// no-activity entry.
        /// </summary>
        public TextBoxSearch txtSearchAttivita { get; set; }

        /// <summary>
        /// When reload is false, no details are fetched here and the page keeps whatever OnInit put
        /// in place until OnLoad is called.
        /// </summary>
        public Page_Montaggi_Dettaglio(MountingOrder_ListItem montaggio, bool reload)
        {
            InitializeComponent();
            try
            {
                this.Montaggio = montaggio;
            }
            catch (Exception)
            {
                
            }

            if (reload)
            {
                this.OnLoad(true);
            }
        }

        /// <summary>
        /// Applies the page style and localized title, then fills the scroll area with a loading
        /// indicator that OnLoad later replaces with the real content.
        /// </summary>
        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;
            this.Title = App.BL.Get_LabelText(this, "Title", "Dettaglio impianto");

            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;
            this.scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    RootPage.InitLoading()
                }
            };
        }

        /// <summary>
        /// Builds all three possible buttons, each tagged with its EnOperazioniMontaggio value in
        /// Operazione; LoadControlMenu uses that tag both to pick which buttons to show and to
        /// dispatch taps.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> list_item = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
            {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { BackgroundColor = Color.Transparent, IconImage = "ico_menu_inizia.png", Operazione = EnOperazioniMontaggio.IniziaLavoro, Text = App.BL.Get_LabelText(this, EnOperazioniMontaggio.IniziaLavoro.ToString(), "Inizia") },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { BackgroundColor = Color.Transparent, IconImage = "ico_menu_termina.png", Operazione = EnOperazioniMontaggio.TerminaAttività, Text = App.BL.Get_LabelText(this, EnOperazioniMontaggio.TerminaAttività.ToString(), "Termina") },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { BackgroundColor = Color.Transparent, IconImage = "ico_termina_attivita.png", Operazione = EnOperazioniMontaggio.FineLavoro, Text = App.BL.Get_LabelText(this, EnOperazioniMontaggio.FineLavoro.ToString(), "Termina attività") }

            };

            return list_item;
        }

        public void LoadControlMenu()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> list_menu = this.GetControlMenuItems();
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> list_ItemSHow = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            // With work started, the user may stop work or close the activity; otherwise only
            // starting is offered. For example, IsStart true yields two buttons in the order
            // TerminaAttività, FineLavoro, and IsStart false yields just IniziaLavoro.
            if (this.MontaggioDetail.IsStart)
            {
                list_ItemSHow.Add(list_menu.Where(M => (EnOperazioniMontaggio)M.Operazione == EnOperazioniMontaggio.TerminaAttività).FirstOrDefault());
                list_ItemSHow.Add(list_menu.Where(M => (EnOperazioniMontaggio)M.Operazione == EnOperazioniMontaggio.FineLavoro).FirstOrDefault());
            }
            else
            {
                list_ItemSHow.Add(list_menu.Where(M => (EnOperazioniMontaggio)M.Operazione == EnOperazioniMontaggio.IniziaLavoro).FirstOrDefault());
            }

            Chiamata_ControlMenu menu = new Chiamata_ControlMenu(list_ItemSHow);
            // Taps are routed by the button's Operazione back to the matching handler on this
            // page.
            menu.Tapped += (object sender, Chiamata_ControlMenuEventArgs e) =>
            {
                switch ((EnOperazioniMontaggio)e.Item.Operazione)
                {
                    case EnOperazioniMontaggio.IniziaLavoro: this.InizioLavoro(); break;
                    case EnOperazioniMontaggio.FineLavoro: this.FineLavoro(); break;
                    case EnOperazioniMontaggio.TerminaAttività: this.TerminaAttività(); break;
                }
            };

            this.ControlBar.Padding = 1;
            // Clearing first keeps repeated OnLoad calls from stacking several menus in the bar.
            this.ControlBar.Children.Clear();
            this.ControlBar.Children.Add(menu);
        }

        /// <summary>
        /// Stops the current work by sending EndWork with the selected activity's code, or an empty
        /// code for the empty entry, and false as the last argument, whereas FineLavoro passes
        /// true. A result without validation becomes the new cached detail; otherwise the first
        /// validation text is shown and the page is redrawn from the existing cache.
        /// </summary>
        private void TerminaAttività()
        {
            MountingOrder_Activity activity = null;
            MountingOrder_Details montaggio = null;

            if (this.txtSearchAttivita.SelectedValue != null)
            {
                // Source is compared to the empty string as an object, that is by reference, which
                // matches the empty-string literal placed in the no-activity entry by OnLoad and
                // by the search binding.
                if (this.txtSearchAttivita.SelectedValue.Source == (object)"")
                {
                    montaggio = App.BL.Client.client_Mounting.EndWork(this.MontaggioDetail.Id, "",false);
                }
                else
                {
                    activity = (MountingOrder_Activity)this.txtSearchAttivita.SelectedValue.Source;
                    montaggio = App.BL.Client.client_Mounting.EndWork(this.MontaggioDetail.Id, activity.Code,false);
                }
            }

            if (montaggio.validation == null)
            {
                this.MontaggioDetail = montaggio;
            }
            else
            {
                App.displayAlert
                    (
                    App.BL.Get_LabelText(this, "InizioLavoro_Errore_title", "Attenzione"),
                    App.BL.Get_LabelText(this, "InizioLavor_Errore_message", montaggio.validation[0].Text),
                    App.BL.Get_LabelText(this, "InizioLavoro_Errore_close", "Chiudi")
                    );
                this.OnLoad(false);
            }

            if (this.MontaggioDetail != null)
            {
                this.OnLoad(false);
            }
        }

        /// <summary>
        /// Starts work on the order for the selected activity, or with an empty code when the empty
        /// entry is selected. An activity whose End flag is set is refused before StartWork is
        /// called: an alert is shown, the page is redrawn from the cache and the method returns.
        /// </summary>
        private void InizioLavoro()
        {
            MountingOrder_Activity activity = null;
            MountingOrder_Details montaggio = null;

            if (this.txtSearchAttivita.SelectedValue != null)
            {
                if (this.txtSearchAttivita.SelectedValue.Source == (object)"")
                {
                    montaggio = App.BL.Client.client_Mounting.StartWork(this.MontaggioDetail.Id, "");
                }
                else
                {
                    activity = (MountingOrder_Activity)this.txtSearchAttivita.SelectedValue.Source;

                    if (activity.End)
                    {
                        App.displayAlert
                        (
                            App.BL.Get_LabelText(this, "InizioLavoro_Validazione_title", "Attenzione"),
                            App.BL.Get_LabelText(this, "InizioLavoro_Validazione_message", "Non è possibile iniziare un lavoro per una attività già chiusa"),
                            App.BL.Get_LabelText(this, "InizioLavoro_Validazione_close", "Chiudi")
                        );

                        this.OnLoad(false);
                        return;
                    }
                    else
                    {
                        montaggio = App.BL.Client.client_Mounting.StartWork(this.MontaggioDetail.Id, activity.Code);
                    }
                }
            }

            if (montaggio.validation == null)
            {
                this.MontaggioDetail = montaggio;
            }
            else
            {
                App.displayAlert
                    (
                    App.BL.Get_LabelText(this, "InizioLavoro_Errore_title", "Attenzione"),
                    App.BL.Get_LabelText(this, "InizioLavor_Errore_message", montaggio.validation[0].Text),
                    App.BL.Get_LabelText(this, "InizioLavoro_Errore_close", "Chiudi")
                    );
                this.OnLoad(false);
            }

            if (this.MontaggioDetail != null)
            {
                this.OnLoad(false);
            }
        }

        /// <summary>
        /// Closes the activity. With the empty entry selected, EndWork is called with true straight
        /// away. With a real activity the user must confirm first, and answering anything but yes
        /// leaves the page untouched. Being async void, the menu's Tapped handler does not wait for
        /// it to finish.
        /// </summary>
        private async void FineLavoro()
        {
            if (this.txtSearchAttivita.SelectedValue != null)
            {
                if (this.txtSearchAttivita.SelectedValue.Source == (object)"")
                {
                    MountingOrder_Details montaggio = App.BL.Client.client_Mounting.EndWork(this.MontaggioDetail.Id, "",true);
                    if (montaggio.validation == null)
                    {
                        this.MontaggioDetail = montaggio;
                    }
                    else
                    {
                        App.displayAlert
                            (
                            App.BL.Get_LabelText(this, "InizioLavoro_Errore_title", "Attenzione"),
                            App.BL.Get_LabelText(this, "InizioLavor_Errore_message", montaggio.validation[0].Text),
                            App.BL.Get_LabelText(this, "InizioLavoro_Errore_close", "Chiudi")
                            );
                    }
                    this.OnLoad(false);
                }
                else
                {
                    MountingOrder_Activity activity = (MountingOrder_Activity)this.txtSearchAttivita.SelectedValue.Source;
                    // The {ATTIVITA.DESCRIZIONE} placeholder in the message is replaced with the
                    // activity description; a description of "Cablaggio" gives "...chiudere
                    // l'attività Cablaggio ?".
                    var _return = await App.displayConfirm
                        (
                            App.BL.Get_LabelText(this, "FineAttività_title", "Chiudi Attività"),
                            App.BL.Get_LabelText(this, "ChiudiAttività_message", "Sei sicuro di voler chiudere l'attività {ATTIVITA.DESCRIZIONE} ? Non sarà più possibile iniziare questa attività.").Replace("{ATTIVITA.DESCRIZIONE}", activity.Description),
                            App.BL.Get_LabelText(this, "ChiudiAttività_si", "SI"),
                            App.BL.Get_LabelText(this, "ChiudiAttività_no", "NO")
                        );
                    // Only a true answer leads to the EndWork call below.
                    if(_return == true)
                    {
                        MountingOrder_Details montaggio = App.BL.Client.client_Mounting.EndWork(this.MontaggioDetail.Id, activity.Code,true);
                        if (montaggio.validation == null)
                        {
                            this.MontaggioDetail = montaggio;
                            // On success a second dialog reports the closure and is awaited, so
                            // the page is redrawn only after the user dismisses it.
                            await App.displayConfirm(
                                App.BL.Get_LabelText(this, "FineAttivitaSuccesso_title", "Attività chiusa"),
                                App.BL.Get_LabelText(this, "FineAttivitaSuccesso_message", "Attività chiusa con successo"),
                                App.BL.Get_LabelText(this, "FineAttivitaSuccesso_close", "Chiudi"));
                        }
                        else
                        {
                            App.displayAlert
                                (
                                App.BL.Get_LabelText(this, "InizioLavoro_Errore_title", "Attenzione"),
                                App.BL.Get_LabelText(this, "InizioLavor_Errore_message", montaggio.validation[0].Text),
                                App.BL.Get_LabelText(this, "InizioLavoro_Errore_close", "Chiudi")
                                );
                        }
                        // The page is redrawn from the cache on both success and error, so the
                        // menu reflects the detail's current IsStart.
                        this.OnLoad(false);
                    }
                }
            }
        }

        public void OnLoad()
        {
            // The parameterless form always fetches fresh details before drawing.
            this.OnLoad(true);
        }

        /// <summary>
        /// reload true fetches MountingOrder_Details by Montaggio.Code and overwrites the cache
        /// even with null; when the cache is null nothing is rebuilt and the previous screen stays.
        /// reload false only redraws from the cache, which is how the menu handlers refresh after
        /// updating it.
        /// </summary>
        public void OnLoad(bool reload)
        {
            if (reload)
            {
                this.MontaggioDetail = App.BL.Client.client_Mounting.MountingOrder_Details(this.Montaggio.Code);
            }

            if (this.MontaggioDetail != null)
            {
                // Customer is dereferenced for five of these fields, so the details must include a
                // customer object.
                StackLayout content = new StackLayout()
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children =
                        {
                            new Control.LabelValue_Detail ("Commessa:",this.MontaggioDetail.OrderCode ,"lblCommessa_Codice",this ),
                            new Control.LabelValue_Detail ("Codice impianto:",this.MontaggioDetail.ElevatorCode ,"lblImpianto_Codice",this ),
                            new Control.LabelValue_Detail ("Indirizzo:",this.MontaggioDetail.Address ,"lblImpianto_Indirizzo",this ),
                            new Control.LabelValue_Detail ("Cliente:",this.MontaggioDetail.Customer.Description ,"lblCliente_Nome",this ),
                            new Control.LabelValue_Detail ("Indirizzo cliente:",this.MontaggioDetail.Customer.Address ,"lblCliente_Indirizzo",this ),
                            new Control.LabelValue_Detail ("Telefono:",this.MontaggioDetail.Customer.Tel ,"lblCliente_Telefono",this ),
                            new Control.LabelValue_Detail ("Fax:",this.MontaggioDetail.Customer.TelFax ,"lblCliente_Fax",this ),
                        }
                };

                string attivita = this.MontaggioDetail.CurrentActivity != null ? this.MontaggioDetail.CurrentActivity.Description :"";
                // Once work has started, the activity cannot be changed, so the box is created
                // disabled and only shows the current activity.
                if (this.MontaggioDetail.IsStart)
                {
                    this.txtSearchAttivita = new Control.TextBoxSearch(true, App.BL.Get_LabelText(this, "txtSearchAttivita", "Attività"), attivita, "SearchPage_Attività", "Attività", false) { IsEnabled = false };
                }
                else
                {
                    this.txtSearchAttivita = new Control.TextBoxSearch(true, App.BL.Get_LabelText(this, "txtSearchAttivita", "Attività"), attivita, "SearchPage_Attività", "Attività", false);
                }
                // Handlers are attached to each new box; the previous box is dropped together with
                // the previous content.
                this.txtSearchAttivita.binding += new BL.Pages.DataBound(txtSearchAttivita_binding);
                this.txtSearchAttivita.selectedItem += new BL.Pages.SelectedItem(txtSearchAttivita_selectedItem);

                // Preselects the current activity, or the empty no-activity entry when there is
                // none. After a rebuild SelectedValue is therefore set, which the menu handlers
                // need in order to reach their server calls.
                if(this.MontaggioDetail.CurrentActivity != null)
                {
                    this.txtSearchAttivita.SelectedValue = new PageSearch_ListItem() { Value = this.MontaggioDetail.CurrentActivity.Code, Text = this.MontaggioDetail.CurrentActivity.Description, Source = this.MontaggioDetail.CurrentActivity };
                }
                if (this.MontaggioDetail.CurrentActivity == null)
                {
                    this.txtSearchAttivita.SelectedValue = new PageSearch_ListItem() { Value = "", Text = "", Source = "" };
                }
                ((StackLayout)content).Children.Add(this.txtSearchAttivita);

                StackLayout stackWorks = new StackLayout();
                stackWorks.Children.Add(new Label() { Text = "Elenco ore lavorate", FontSize = 20, TextColor = Color.Red });
                // Worked-hour entries appear newest first by DateStart, each in a tinted
                // TabContent with the resource and the start–end times. The activity line is added
                // only when ActivityDescription is non-empty, so an entry without one shows two
                // lines.
                foreach(var work in this.MontaggioDetail.ResourcesWorks.OrderByDescending(w=>w.DateStart))
                {
                    TabContent tabWork = new TabContent(Color.FromHex("#def0d6"), Color.FromHex("#5d6358"), 2);
                    StackLayout staWork = new StackLayout();
                    staWork.Children.Add(new Control.LabelValue_Detail("Risorsa: ", work.Resource, "lblAttività_Risorsa", this));
                    staWork.Children.Add(new Control.LabelValue_Detail("", work.DateStart_ToString+" - "+work.DateEnd_ToString, "lblAttività_Tempi", this));

                    if (!String.IsNullOrEmpty(work.ActivityDescription))
                    {
                        staWork.Children.Add(new Control.LabelValue_Detail("Attività: ", work.ActivityDescription, "lblAttività_Descrizione", this));
                    }
                    tabWork.Children.Add(staWork);

                    stackWorks.Children.Add(tabWork);
                }

                ((StackLayout)content).Children.Add(stackWorks);

                content.HorizontalOptions = LayoutOptions.FillAndExpand;

                // Old children are cleared before replacement, and if clearing throws, a blank
                // layout is put in instead. In every case, the scroll content is then replaced by
                // the new layout on the next statement.
                if (this.scrollContent.Content is StackLayout)
                {
                    try
                    {
                        ((StackLayout)this.scrollContent.Content).Children.Clear();
                    }
                    catch
                    {
                        this.scrollContent.Content = new StackLayout()
                        {
                            BackgroundColor = Color.Transparent,
                            Orientation = StackOrientation.Vertical,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Padding = new Thickness(5, 0, 5, 0)
                        };
                    }
                }
                this.scrollContent.Content = new StackLayout() { BackgroundColor = AppStyle.PageBG_color, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5, 0, 5, 0), Children = { content } };
                // The menu is rebuilt last so that its buttons match the IsStart of the details
                // just drawn.
                this.LoadControlMenu();
            }
        }

        #region EventiControlli

        #region TestoLibero_Attività

        /// <summary>
        /// Ignores the typed text and returns the empty no-activity entry first, followed by every
        /// activity of the cached detail. An order with two activities therefore yields three
        /// items.
        /// </summary>
        private List<PageSearch_ListItem> txtSearchAttivita_binding(string text)
        {
            List<PageSearch_ListItem> items = new List<PageSearch_ListItem>();
            items.Add(new PageSearch_ListItem() { Value = "", Text = "", Source = "" });
            foreach(MountingOrder_Activity activity in MontaggioDetail.Activities)
            {
                items.Add(new PageSearch_ListItem() { Value = activity.Code, Text = activity.Description, Source = activity });
            }
            return items;
        }

        /// <summary>
        /// Copies the chosen item's Text into the box; the source argument is not used.
        /// </summary>
        private void txtSearchAttivita_selectedItem(PageSearch_ListItem item, Object source)
        {
            txtSearchAttivita.Text = item.Text;
        }

        #endregion

        #endregion
    }
}
