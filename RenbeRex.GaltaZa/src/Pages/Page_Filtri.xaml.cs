/*
 * A modal filter page in which the caller fills ControlMenutFiltri, the host runs OnInit and then
 * OnLoad, and the user edits filter values that are handed back when the modal closes. OnInit
 * (through Init) subscribes to the modal's close event and shows a loading placeholder. OnLoad
 * builds one control per filter entry according to its TipoFiltro, adds a typing-search switch,
 * swaps in the scroll content and rebuilds the bottom menu. Each control's change handler finds
 * its filter entry by Id and writes the chosen value into it. On close, ClosedFilter receives that
 * same mutated list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Control;
using Xamarin.Forms;
using RenbeRex.ElevApp.Model;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL;

namespace RenbeRex.GaltaZa.Pages
{
    public partial class Page_Filtri : ContentPage, IPage, IPageModal
    {
        


        /// <summary>
        /// Signature of the close notification; the list passed is ControlMenutFiltri itself,
        /// carrying the values selected in this page.
        /// </summary>
        public delegate void ClosedFilter_event(List<ControlMenu_Filtri> sourceFilter);
        /// <summary>
        /// Signature the owner implements to return list items for the text typed into a
        /// TextBoxSearchWithBinding control.
        /// </summary>
        public delegate List<PageSearch_ListItem> DataBound(string text);

        /// <summary>
        /// Filter definitions supplied by the caller before OnLoad; handlers change SelectValue on
        /// these entries in place rather than copying them.
        /// </summary>
        public List<ControlMenu_Filtri> ControlMenutFiltri;
        /// <summary>
        /// Set only by the typing-search switch handler, so it stays false until that switch is
        /// toggled here, even when the stored parameter is already on.
        /// </summary>
        public bool SearchTextChanged { get; private set; }
        Page Page { get; set; }
        Xamarin.Forms.StackLayout detail;
        /// <summary>
        /// Overwritten for each Switch_Info filter, so it ends up holding only the last one built;
        /// the handlers locate entries by Id instead.
        /// </summary>
        private Switch_Info switchInfo;

        public event ClosedFilter_event ClosedFilter;
        /// <summary>
        /// Must be assigned before Init runs, because Init subscribes to its OnClose and sets its
        /// Title.
        /// </summary>
        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// Raised for TextBoxSearchWithBinding lookups; with no subscriber those lookups get null.
        /// </summary>
        public event DataBound Binding;

        public Page_Filtri(string title)
        {
            Title = title;
            // The list is created before InitializeComponent so callers can add filters right
            // after construction without a null check.
            this.ControlMenutFiltri = new List<ControlMenu_Filtri>();
            InitializeComponent();
        }

        /// <summary>
        /// Both menu operations only close the modal, which raises ClosedFilter through
        /// PageModalBase_OnClose; values were already stored by the change handlers, so search and
        /// close return the same selections.
        /// </summary>
        public void LoadControlMenu()
        {
            Chiamata_ControlMenu control = new Chiamata_ControlMenu(GetControlMenuItems());


            control.Tapped += (sender, e) =>
            {
                // Operazione is cast to EnFiltri, and any value other than Ricerca or Chiudi is
                // ignored.
                switch ((EnFiltri)e.Item.Operazione)
                {
                    case EnFiltri.Ricerca:
                        this.pageModalBase.Close();
                        break;

                    case EnFiltri.Chiudi:
                        this.pageModalBase.Close();
                        break;
                    default:
                        break;
                }

            };

            // Clearing first keeps repeated OnLoad calls from stacking several menus in
            // ControlBar.
            ControlBar.Children.Clear();
            ControlBar.Children.Add(control);
        }

        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            // Button captions are looked up through Get_LabelText with the enum name as key,
            // falling back to the given literal when no label exists.
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> items = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
            {
                 new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { IconImage = "ico_search.png", Text = App.BL.Get_LabelText(this, EnFiltri.Ricerca.ToString(), "Ricerca"), Operazione=EnFiltri.Ricerca, BackgroundColor=Color.Transparent},
                 new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { IconImage = "ico_chiudi.png", Text = App.BL.Get_LabelText(this, EnFiltri.Chiudi.ToString(), "Chiudi"), Operazione=EnFiltri.Chiudi, BackgroundColor=Color.Transparent}
            };


            return items;
        }

        /// <summary>
        /// Order matters: pageModalBase has to exist before the subscription and title, and the
        /// page content is replaced by a loading placeholder until OnLoad fills the scroll view.
        /// </summary>
        public void Init()
        {
            this.Style = Control.AppStyle.PageStyle;
            this.pageModalBase.OnClose += PageModalBase_OnClose;
            this.pageModalBase.Title = this.Title;

            this.Content.BackgroundColor = Control.AppStyle.PageBG_color;

            this.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    RootPage.InitLoading()
                }
            };

        }

        /// <summary>
        /// The close parameters are ignored; every close, whichever button caused it, raises
        /// ClosedFilter, which must have a subscriber by then.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            // Chiamato quando viene chiuso il pop up
            this.ClosedFilter(this.ControlMenutFiltri);


        }


        /// <summary>
        /// The reload flag is not read; every call rebuilds detail from scratch with the current
        /// SelectValue of each entry.
        /// </summary>
        public void OnLoad(bool reload)
        {

            // Carica i controlli specifici per la pagina

            detail = new StackLayout()
            {
                VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand
            };

            // Each entry yields at most one control, and entries with an unhandled TipoFiltro add
            // nothing.
            foreach (var item in this.ControlMenutFiltri)
            {
                switch (item.TipoFiltro)
                {

                    case EnOperazioneFiltri.Switch_info:

                        // A null SelectValue means off; otherwise Convert.ToBoolean decides, so
                        // both true and the string "True" turn the switch on.
                        bool isOn = true;
                        if (item.SelectValue != null)
                        {
                            isOn = Convert.ToBoolean(item.SelectValue);
                        }
                        else
                        {
                            isOn = false;
                        }
                        // The entry's Id is passed in so SwitchInfo_changedvalue can find the
                        // matching filter entry later.
                        switchInfo = new Switch_Info(null, item.Descrizione, item.Text, isOn, item.Id);
                        switchInfo.changedvalue += new Switch_Info.changedvalue_delegated(this.SwitchInfo_changedvalue);
                        this.detail.Children.Add(switchInfo);

                        break;


                    case EnOperazioneFiltri.LabelValueLists_Detail:

                        this.detail.Children.Add(new LabelValue_Detail(item.Descrizione, item.Text));

                        break;

                    case EnOperazioneFiltri.TextBoxSearch:

                        // The label key joins a fixed prefix with the trimmed text, e.g.
                        // Descrizione "Cliente " gives key "TextboxSerach_Descrizione_Cliente",
                        // while the untrimmed text serves as fallback.
                        string Descr = App.BL.Get_LabelText(item.Pagina, "TextboxSerach_Descrizione_" + item.Descrizione.Trim(), item.Descrizione);
                        string Text = App.BL.Get_LabelText(item.Pagina, "TextboxSerach_Text_" + item.Text.Trim(), item.Text);

                        TextBoxSearch txtSearch = new TextBoxSearch(true, Descr, Text, item.Id, "", true, item.ListValue);
                        txtSearch.selectedItem += this.TxtSearch_selectedItem;

                        // This cast and the Text read need SelectValue to be a non-null
                        // PageSearch_ListItem for search filters; anything else throws here.
                        PageSearch_ListItem currentItem = (PageSearch_ListItem)item.SelectValue;
                        txtSearch.SelectedValue = currentItem;
                        txtSearch.Text = currentItem.Text;


                        this.detail.Children.Add(txtSearch);
                        break;


                    // Same construction as TextBoxSearch, except that text typed into this box is
                    // forwarded to the Binding event to obtain its list.
                    case EnOperazioneFiltri.TextBoxSearchWithBinding:

                        string DescrBinding = App.BL.Get_LabelText(item.Pagina, "TextboxSerach_Descrizione_" + item.Descrizione.Trim(), item.Descrizione);
                        string TextBinding = App.BL.Get_LabelText(item.Pagina, "TextboxSerach_Text_" + item.Text.Trim(), item.Text);

                        TextBoxSearch txtSearchBint = new TextBoxSearch(true, DescrBinding, TextBinding, item.Id, "", true, item.ListValue);

                        txtSearchBint.selectedItem += this.TxtSearchWithBinding_selectedItem;

                        PageSearch_ListItem currentItemBind = (PageSearch_ListItem)item.SelectValue;
                        txtSearchBint.SelectedValue = currentItemBind;
                        txtSearchBint.Text = currentItemBind.Text;

                        // The binding handler is attached only after the initial value and text
                        // have been set.
                        txtSearchBint.binding += this.TxtSearchWithBinding_binding;

                        this.detail.Children.Add(txtSearchBint);
                        break;

                    default:
                        break;
                }
            }

            // The stored device parameter counts as on only when it equals "1"; "0", any other
            // value or a missing value reads as off.
            bool ricercaPerDigitazione = Convert.ToBoolean(App.BL.Get_DeviceParameter(EnDeviceParameter.Scanner, EnDeviceParameterFuncion.Scanner_RicercaPerDigitazione) == "1");
            // Unlike the filter switches, this one gets the page and no Id, because its handler
            // saves a device parameter instead of a filter entry.
            Switch_Info switchRicerca = new Switch_Info(this, "Ricerca per digitazione", "Info", ricercaPerDigitazione);
            switchRicerca.changedvalue += new Switch_Info.changedvalue_delegated(this.RicercaPerDigitazione_changedvalue);

            StackLayout ctrSeggestionRicDigit = new StackLayout()
            {
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                VerticalOptions = Xamarin.Forms.LayoutOptions.End,
                BackgroundColor = Color.Blue,
                Children =
               {

                   new StackLayout()
                   {
                       BackgroundColor = Color.White,
                        HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                        VerticalOptions = Xamarin.Forms.LayoutOptions.End,
                        Padding = new Thickness(2,2,2,2),
                        Children =
                        {
                            switchRicerca
                        }
                   }

               }
            };

            detail.BackgroundColor = Color.White;
            detail.Children.Add(ctrSeggestionRicDigit);

            // When the scroll view already holds a StackLayout, its children are cleared to detach
            // the previous detail; if that throws, a fresh stack is built, and either way the
            // content is replaced below.
            if (this.scrollContent.Content is StackLayout)
            {
                try
                {
                    //Errore Riutilizzo ScrollViewer
                    ((StackLayout)this.scrollContent.Content).Children.Clear();
                }
                catch
                {
                    //Ricrea lo scroll
                    this.scrollContent.Content = new StackLayout()
                    {
                        BackgroundColor = Color.Transparent,
                        Orientation = StackOrientation.Vertical,
                        VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                        HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                        Padding = new Thickness(5, 0, 5, 0),
                        Children = { detail }
                    };
                }
            }

            // The final scroll content always wraps the newly built detail, so earlier content
            // never survives a reload.
            this.scrollContent.Content = new StackLayout()
            {
                Children =
                   {
                      this.detail
                   },
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0)
            };

            this.LoadControlMenu();

        }

        /// <summary>
        /// Forwards the typed text to the owner and returns null when nobody handles Binding.
        /// </summary>
        private List<PageSearch_ListItem> TxtSearchWithBinding_binding(string text)
        {
            if (this.Binding != null)
                return this.Binding(text);
            return null;
        }

        private void TxtSearchWithBinding_selectedItem(PageSearch_ListItem item, object source)
        {
            // item.IdControl must match an entry's Id; FirstOrDefault gives null otherwise and the
            // assignment throws.
            this.ControlMenutFiltri.Where(M => M.Id == item.IdControl).FirstOrDefault().SelectValue = item;
            
            // Every search box whose IdPopup equals the selected item's control Id shows the new
            // text and value, so what is displayed matches what is stored.
            foreach (var c in this.detail.Children)
            {
                if (c is TextBoxSearch)
                {
                    TextBoxSearch tb = (TextBoxSearch)c;
                    if (tb.IdPopup == item.IdControl)
                    {
                        tb.Text = item.Text;
                        tb.SelectedValue = item;
                    }
                }
            }

        }

        /// <summary>
        /// Stores the new switch state on the entry with the same Id; the loop below assigns that
        /// same value again for a matching switch.
        /// </summary>
        private void SwitchInfo_changedvalue(bool ResultSwitch, string ControlId)
        {
            ControlMenu_Filtri filter = this.ControlMenutFiltri.Where(M => M.Id == ControlId).FirstOrDefault();
            filter.SelectValue = ResultSwitch;

            foreach (Xamarin.Forms.View item in this.detail.Children)
            {
                if (item is Switch_Info && (((Switch_Info)item).IdControl == ControlId.ToString()))
                    filter.SelectValue = ResultSwitch;
            }

        }

        private void RicercaPerDigitazione_changedvalue(bool ResultSwitch, string ControlID)
        {
            // The encoding matches the read in OnLoad: true is saved as "1" and false as "0",
            // written at once rather than when the modal closes.
            string ricPerDigit = ResultSwitch == true ? "1" : "0";
            App.BL.Set_DeviceParameter(EnDeviceParameter.Scanner, ricPerDigit, EnDeviceParameterFuncion.Scanner_RicercaPerDigitazione);
            SearchTextChanged = ResultSwitch; // variabile presente in questa page
            
        }

        private void TxtSearch_selectedItem(PageSearch_ListItem item, object source)
        {
            // Works like the binding variant: the entry found by IdControl must exist, and
            // matching search boxes are updated to the selection.
            ControlMenu_Filtri filter = this.ControlMenutFiltri.Where(M => M.Id == item.IdControl).FirstOrDefault();
            filter.SelectValue = item;

            foreach (Xamarin.Forms.View c in this.detail.Children)
            {
                if (c is TextBoxSearch)
                {
                    TextBoxSearch tb = (TextBoxSearch)c;
                    if (tb.IdPopup == item.IdControl)
                    {
                        tb.Text = item.Text;
                        tb.SelectedValue = item;
                    }
                }
            }
        }

    #region Implementazione IPage

        /// <summary>
        /// IPage entry point, which builds the page with reload set to false.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(false);
        }

        /// <summary>
        /// IPage entry point that runs Init, so pageModalBase must already be assigned.
        /// </summary>
        public void OnInit()
        {
            this.Init();
        }

        #endregion
    }


}
