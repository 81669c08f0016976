/*
 * Builds the app's master-detail shell: a side menu, a toolbar, and a detail area whose pages are
 * wrapped in CustomPage inside a fresh NavigationPage each time the user navigates. Popups and a
 * loading page are pushed onto the modal stack. Static fields hold the menu, the last selected
 * menu item, the loading overlay and the loading page, and the static helpers reach the live shell
 * by casting Application.Current.MainPage. refresh gives the shell either the default look or the
 * supervision look, chosen by App.BL.UtenteSupervisionato, and then rebuilds the menu and the
 * toolbar. Start_Supervisione and Stop_Supervisione change that state and re-open the last menu
 * page. A nested helper draws a badge icon with NGraphics, and ScanBarcode wraps a single scanner
 * read.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Xml.Linq;



using Plugin.Media.Abstractions;
using System.Linq;

using RenbeRex.GaltaZa.BL.Dependency;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Base;
using ImageCircle.Forms.Plugin.Abstractions;

using NGraphics;

using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.AppMag.Model;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using Color = Xamarin.Forms.Color;
using Rect = NGraphics.Rect;

namespace RenbeRex.GaltaZa.MasterDetail
{
    /// <summary>
    /// Most members are static and cast Application.Current.MainPage to MasterDetailPage, so they
    /// act on whichever MasterDetailPage is currently the main page, not on a particular instance.
    /// </summary>
    public class RootPage : MasterDetailPage
    {
        /// <summary>
        /// Set by GetMenu each time a RootPage is built; the navigation helpers clear its
        /// SelectedItem, so they depend on GetMenu having run.
        /// </summary>
        public static MenuPage menuPage;
        /// <summary>
        /// Holds the ModalPage returned when the notification item is tapped; it is null until
        /// then, or after NavigateToPopup fails.
        /// </summary>
        public static ModalPage PopupPage_NotificationList = null;
        /// <summary>
        /// Shared by the StartLoading overloads and StopLoading: StartLoading(callback) always
        /// replaces it, StartLoading() reuses it when set, and StopLoading stops it and resets it
        /// to null.
        /// </summary>
        public static LoadingPage loadingPage;
        /// <summary>
        /// Set in Menu_ItemSelected; Start_Supervisione and Stop_Supervisione open a new instance
        /// of its TargetType so the same screen reappears in the new state.
        /// </summary>
        public static MenuItem LastMenuSelected { get; set; }
        /// <summary>
        /// When page is null, the detail shows Page_Home, but refresh still receives null and has
        /// to look up the current page itself.
        /// </summary>
        public RootPage(Page page)
        {
            // GetMenu also stores the menu in the static menuPage, which the navigation helpers
            // use to clear the menu selection.
            Master = GetMenu();
            Master.Title = "GaltaZa";
            Master.Icon = (FileImageSource)"menu.png";

            if (page == null)
                Detail = new NavigationPage(new CustomPage(new Pages.Elevamobile.Page_Home()));
            else
                Detail = new NavigationPage(new CustomPage(page));

            // Builds this instance's toolbar before refresh styles the new NavigationPage; refresh
            // ends by calling ToolBar on the main page as well.
            ToolBar(this);
            refresh((NavigationPage)Detail, page);

        }
        
        /// <summary>
        /// The alert task is not awaited, so this returns at once rather than when the alert is
        /// dismissed.
        /// </summary>
        public static void DisplayAlert(string title, string message, string cancel)
        {
            Application.Current.MainPage.DisplayAlert(title, message, cancel);
        }
       
        /// <summary>
        /// Each call creates a new MenuPage; removing the handler before adding it means at most
        /// one Menu_ItemSelected subscription from this instance.
        /// </summary>
        public MenuPage GetMenu()
        {
            menuPage = new MenuPage();
            menuPage.Menu.ItemSelected -= Menu_ItemSelected;
            menuPage.Menu.ItemSelected += Menu_ItemSelected;
            menuPage.BackgroundColor = AppStyle.MenuBG_color;
            return menuPage;
        }

        /// <summary>
        /// Searches a newly built MenuListData for an exact TargetType match. For example,
        /// GetMenuListItem&lt;Page_Home&gt;() returns that entry if the list contains one, and null
        /// otherwise.
        /// </summary>
        public static MenuItem GetMenuListItem<T>()
        {
            return new MenuListData().Where(M => M.TargetType == typeof(T)).FirstOrDefault();
        }

        /// <summary>
        /// NavigateTo resets SelectedItem to null, which raises this event a second time with a
        /// null item; the null check ignores that second call.
        /// </summary>
        void Menu_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            IsPresented = false;
            if (e.SelectedItem != null)
            {
                LastMenuSelected = (MenuItem)e.SelectedItem;
                NavigateTo(LastMenuSelected);
            }
        }

        void Page_Tecnici_OnClose(Object param, bool saved, Action callback)
        {
        }
        //***************************************************************************************************
        //Action Class
        //***************************************************************************************************
        public delegate void Action();

        //***************************************************************************************************
        //Icon Loading
        //***************************************************************************************************
        public static StackLayout icoLoading { get; set; }
        /// <summary>
        /// Clears the toolbar and rebuilds it, so the handlers below are attached to new items on
        /// every call. The notification item is the only primary item added; info, settings, user
        /// and the supervision-dependent items go into the secondary list in that order.
        /// </summary>
        private static void ToolBar(MasterDetailPage pageMaster)
        {
            pageMaster.ToolbarItems.Clear();
            ToolbarItem tbNotify = new ToolbarItem();

            App.BL.Get_LabelText(pageMaster, tbNotify, "tbNotify", "Notifiche");
            // The icon variant is chosen from the current total of notifications at the moment the
            // toolbar is built; it is refreshed only when ToolBar runs again.
            int totNotify = App.BL.Client.client_Notifiche.Get_TotalNotify();
            string icon = "ico_notifica.png";
            // Zero or a negative total keeps the plain icon, totals 1 to 9 use the numbered icon,
            // and anything above 9 uses the "10" icon, so a total of 12 gives ico_notifica_10.png.
            if (totNotify > 0)
            {
                if (totNotify > 9)
                    icon = "ico_notifica_10.png";
                else
                {
                    switch (totNotify)
                    {
                        case 1:
                            icon = "ico_notifica_1.png";
                            break;
                        case 2:
                            icon = "ico_notifica_2.png";
                            break;
                        case 3:
                            icon = "ico_notifica_3.png";
                            break;
                        case 4:
                            icon = "ico_notifica_4.png";
                            break;
                        case 5:
                            icon = "ico_notifica_5.png";
                            break;
                        case 6:
                            icon = "ico_notifica_6.png";
                            break;
                        case 7:
                            icon = "ico_notifica_7.png";
                            break;
                        case 8:
                            icon = "ico_notifica_8.png";
                            break;
                        case 9:
                            icon = "ico_notifica_9.png";
                            break;
                    }
                }
            }

            // This item's icon comes from App.FileImageSource, while the other items cast the file
            // name directly to FileImageSource.
            tbNotify.Icon = App.FileImageSource(icon);

            tbNotify.Order = ToolbarItemOrder.Primary;
            tbNotify.Clicked += (a, b) =>
           {
               // NavigateToPopup(page, false) passes through the overloads to showHeader false,
               // collapse false and loading true.
               PopupPage_NotificationList = NavigateToPopup(new Pages.Page_NotificationList(), false);
           };

            ToolbarItem tbOnOffLine = new ToolbarItem();
            if (App.VerificaConnessioneAttiva())
                tbOnOffLine.Icon = App.FileImageSource("ico_online.png");
            else
                tbOnOffLine.Icon = App.FileImageSource("ico_offline.png");
            tbOnOffLine.Order = ToolbarItemOrder.Default;

            // Added first, so the notification item is the first item in the toolbar.
            pageMaster.ToolbarItems.Add(tbNotify);

            ToolbarItem tbInfo = new ToolbarItem();


            App.BL.Get_LabelText(pageMaster, tbInfo, "tbInfo", "Info");
            tbInfo.Icon = (FileImageSource)"plus.png";
            tbInfo.Order = ToolbarItemOrder.Secondary;
            // Removing before adding ensures exactly one TbInfo_Clicked subscription, even though
            // the item is new.
            tbInfo.Clicked -= TbInfo_Clicked;
            tbInfo.Clicked += TbInfo_Clicked;
            pageMaster.ToolbarItems.Add(tbInfo);


            ToolbarItem tbSettings = new ToolbarItem();
            App.BL.Get_LabelText(pageMaster, tbSettings, "tbSettings", "Impostazioni");
            tbSettings.Icon = (FileImageSource)"settings.png";
            tbSettings.Order = ToolbarItemOrder.Secondary;
            tbSettings.Clicked -= TbSettings_Clicked;
            tbSettings.Clicked += TbSettings_Clicked;
            pageMaster.ToolbarItems.Add(tbSettings);


            // This item has no icon set and is shown by its label only.
            ToolbarItem tbUtente = new ToolbarItem();

            tbUtente.Order = ToolbarItemOrder.Secondary;
            tbUtente.Clicked -= TbrUtente_Clicked;
            tbUtente.Clicked += TbrUtente_Clicked;
            App.BL.Get_LabelText(pageMaster, tbUtente, "tbUtente", "Utente");
            pageMaster.ToolbarItems.Add(tbUtente);

            // Appended last, so the supervision, logout and exit items always come after the user
            // item.
            ToolBarSuperVisore(pageMaster);
        }

        private static void TbrUtente_Clicked(object sender, EventArgs e)
        {
            // Goes through the static NavigateTo(Page), which silently does nothing unless the
            // page is a ContentPage.
            NavigateTo(new Pages.Page_Utente());
        }

        private static void TbLogout_Clicked(object sender, EventArgs e)
        {
            // Replaces the whole shell with the login page; static fields such as menuPage and
            // LastMenuSelected keep their values until a new RootPage is created.
            Application.Current.MainPage = new LoginPage();
        }

        /// <summary>
        /// Adds a primary item to the current main page's toolbar. Any later ToolBar call (from
        /// refresh or ShowSuperVisore) clears it, and whatever the name, tapping it opens
        /// Page_ElencoChiamate.
        /// </summary>
        public static void AddBackButton(string name)
        {
            ToolbarItem tbBack = new ToolbarItem();
            tbBack.Text = name;

            tbBack.Order = ToolbarItemOrder.Primary;
            tbBack.Clicked -= Tb_Clicked;
            tbBack.Clicked += Tb_Clicked;
            ((MasterDetailPage)Application.Current.MainPage).ToolbarItems.Add(tbBack);

        }

        private static void Tb_Clicked(object sender, EventArgs e)
        {
            NavigateTo(new Page_ElencoChiamate());
        }

        /// <summary>
        /// Always builds a new layout and stores it in icoLoading. If an earlier layout exists, its
        /// first child is used as the indicator in place of the argument, and a new indicator is
        /// created only when neither gives one.
        /// </summary>
        public static StackLayout InitLoading(ActivityIndicator indicator)
        {
            Label lb = new Label();
            lb.Text = App.BL.Get_LabelText(lb, "Title", "Caricamento in corso");
            lb.TextColor = AppStyle.loadingColor;
            lb.HorizontalOptions = new LayoutOptions(LayoutAlignment.Center, false);
            lb.VerticalOptions = new LayoutOptions(LayoutAlignment.Center, false);

            if (icoLoading != null)
            {
                try
                {
                    // Layouts built in this class add the indicator as their first child; the
                    // empty catch leaves the argument in place if the children are empty or of
                    // another type.
                    indicator = (ActivityIndicator)icoLoading.Children[0];
                }
                catch { }
            }
            if (indicator == null)
            {

                indicator = new ActivityIndicator
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Color = AppStyle.loadingColor,
                    IsEnabled = true,
                    IsVisible = true,
                    IsRunning = true
                };
            }
            // The indicator and the label are stacked horizontally, indicator first, and the
            // layout fills the available height.
            StackLayout ico = new StackLayout();
            ico.BackgroundColor = AppStyle.PageBG_color;
            ico.VerticalOptions = LayoutOptions.FillAndExpand;
            ico.HorizontalOptions = LayoutOptions.Center;
            ico.Orientation = StackOrientation.Horizontal;
            ico.Children.Add(indicator);
            ico.Children.Add(lb);
            icoLoading = ico;
            return icoLoading;

        }
        /// <summary>
        /// Creates a label and an indicator on every call but uses them only when no overlay exists
        /// yet; otherwise the existing icoLoading is shown again and returned, so callers share one
        /// layout.
        /// </summary>
        public static StackLayout InitLoading()
        {
            Label lb = new Label();
            lb.Text = App.BL.Get_LabelText(lb, "Title", "Caricamento in corso");
            lb.TextColor = AppStyle.loadingColor;
            lb.HorizontalOptions = new LayoutOptions(LayoutAlignment.Center, false);
            lb.VerticalOptions = new LayoutOptions(LayoutAlignment.Center, false);
            ActivityIndicator indicator = new ActivityIndicator
            {
                Color = AppStyle.loadingColor,
                BackgroundColor = AppStyle.PageBG_color,
                IsEnabled = true,
                IsVisible = true,
                IsRunning = true,
                HorizontalOptions = LayoutOptions.Center
            };
            if (icoLoading == null)
            {

                StackLayout ico = new StackLayout();
                ico.BackgroundColor = AppStyle.PageBG_color;
                ico.VerticalOptions = LayoutOptions.FillAndExpand;
                ico.HorizontalOptions = LayoutOptions.Center;
                ico.Orientation = StackOrientation.Horizontal;
                ico.Children.Add(indicator);
                ico.Children.Add(lb);
                icoLoading = ico;
            }
            // Re-enabling the layout undoes what EndLoading did, so a layout hidden earlier
            // reappears.
            icoLoading.IsEnabled = true;
            icoLoading.IsVisible = true;

            return icoLoading;

        }
        /// <summary>
        /// Only hides the overlay and keeps it in icoLoading so InitLoading() can show it again; it
        /// does nothing when icoLoading is null.
        /// </summary>
        public static void EndLoading()
        {
            if (icoLoading != null)
            {
                icoLoading.IsEnabled = false;
                icoLoading.IsVisible = false;
            }
        }

        /// <summary>
        /// Unlike the other overload, this one has no null check on icoLoading, and it also removes
        /// the modal loading page through CloseLoadingPage.
        /// </summary>
        public static void EndLoading(bool closePopup)
        {
            icoLoading.IsEnabled = false;
            icoLoading.IsVisible = false;
            CloseLoadingPage();
        }

        /// <summary>
        /// Starts two one-shot timers: after 0.1 s a new LoadingPage is pushed, and after 1 s the
        /// callback runs. Each timer returns false, so each fires only once, and the callback
        /// starts about 0.9 s after the push is requested.
        /// </summary>
        public static void StartLoading(Action callback)
        {

            // The flags are captured by the timer closures. Because each timer stops after its
            // first tick, they only guard that first run.
            bool isLoading = false;
            bool isCalling = false;
            Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
            {

                if (!isLoading)
                {
                    
                    isLoading = true;
                    try
                    {
                        // Replaces the shared loadingPage, so StopLoading and the error log below
                        // work on this new instance.
                        loadingPage = new LoadingPage();
                        // PushModalAsync is not awaited, so the catch sees only exceptions thrown
                        // before the task is returned.
                        Application.Current.MainPage.Navigation.PushModalAsync(loadingPage, false);


                        return false;
                    }
                    catch
                    {
                     
                        return false;

                    }
                }
                else
                    return false;
            });

            // The callback runs once. If it throws, the error is logged and the loading page is
            // closed; otherwise closing it is up to the callback.
            Device.StartTimer(TimeSpan.FromSeconds(1.0), () =>
            {
                if (!isCalling)
                {
                   
                    isCalling = true;
                    try
                    {
                        callback.Invoke();
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            // The inner try keeps a logging failure, such as loadingPage being
                            // null, from skipping the close step below.
                            App.InsertLog(loadingPage.ToString(), "", e);
                        }
                        catch { }
                        // Closes only when a LoadingPage is actually on the modal stack. This
                        // matters because CloseLoadingPage otherwise pops whatever modal is on
                        // top.
                        if (Application.Current.MainPage.Navigation.ModalStack.Any(M => M is LoadingPage))
                            CloseLoadingPage();
                  
                        return false;
                    }
                }
               return false;
            });
        }

        /// <summary>
        /// Reuses the existing loadingPage if there is one and pushes it after 0.1 s; a single
        /// timer tick does the work.
        /// </summary>
        public static void StartLoading()
        {

            bool isLoading = false;
            Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
            {

                if (!isLoading)
                {
                    isLoading = true;
                    try
                    {
                        if (loadingPage == null)
                        {
                            loadingPage = new LoadingPage();
                        }
                        Application.Current.MainPage.Navigation.PushModalAsync(loadingPage, false);
                        // The page is made visible again after the push because an instance reused
                        // from an earlier run may have been hidden.
                        loadingPage.IsVisible = true;


                        return false;
                    }
                    catch
                    {
                      
                        return false;

                    }
                }
                return false;
            });
        }

        /// <summary>
        /// After 0.1 s, calls Stop on the shared page and resets the field to null, so the next
        /// StartLoading() creates a new LoadingPage.
        /// </summary>
        public static void StopLoading()
        {

            bool isLoading = false;
            Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
            {

                if (!isLoading)
                {
                    isLoading = true;
                    try
                    {
                        if (loadingPage != null)
                        {
                            loadingPage.Stop();
                            loadingPage = null;
                        }
                        return false;
                    }
                    catch { }
                }
                return false;
            });
        }

        /// <summary>
        /// Removes the first LoadingPage found on the modal stack. If RemovePage throws, the page's
        /// own Back method is used instead.
        /// </summary>
        public static void CloseLoadingPage()
        {
            var LoadingPage = Application.Current.MainPage.Navigation.ModalStack.Where(M => M is LoadingPage).FirstOrDefault();
            if (LoadingPage != null)
            {
                try
                {
                    Application.Current.MainPage.Navigation.RemovePage(LoadingPage);
                }
                catch
                {
                    ((LoadingPage)LoadingPage).Back();
                }

            }
            else
            {
                try
                {
                    // With no LoadingPage on the stack, this pops whatever modal is on top, for
                    // example an open ModalPage popup; the pop is not awaited.
                    Application.Current.MainPage.Navigation.PopModalAsync();
                }
                catch { }
            }
        }
        //***************************************************************************************************
        //TB_INFO
        //***************************************************************************************************
        static void TbInfo_Clicked(object sender, EventArgs e)
        {
            // Opens Page_Info through the static NavigateTo, which requires a ContentPage.
            NavigateTo(new Page_Info());
        }
        static void TbUtentiSupervisore_Clicked(object sender, EventArgs e)
        {

        }
        static void TbSettings_Clicked(object sender, EventArgs e)
        {
            // Settings opens only while a connection is active; when offline, the tap does
            // nothing.
            if (App.VerificaConnessioneAttiva())
                NavigateTo(new Page_Settings());

        }

        static void ToolBarSuperVisore(MasterDetailPage pageMaster)
        {

            // While supervising, the close-supervision item is added before the logout and exit
            // items; the supervisor-resources item is built but not added.
            if (App.BL.UtenteSupervisionato == null)
            {
                ToolbarItem tbUtenti = new ToolbarItem();
                App.BL.Get_LabelText(pageMaster, tbUtenti, "tbUtentiSupervisore", "Risorse Supervisore");
                tbUtenti.Icon = (FileImageSource)"users.png";

                tbUtenti.Order = ToolbarItemOrder.Secondary;
                tbUtenti.Clicked -= TbUtentiSupervisore_Clicked;
                tbUtenti.Clicked += TbUtentiSupervisore_Clicked;
            }
            else
            {
                ToolbarItem tbNotifyICO = new ToolbarItem();
                App.BL.Get_LabelText(pageMaster, tbNotifyICO, "tbi", "Chiudi supervisione");
                tbNotifyICO.Icon = (FileImageSource)"plus.png";
                tbNotifyICO.Order = ToolbarItemOrder.Secondary;
                tbNotifyICO.Clicked -= Tbi_Clicked;
                tbNotifyICO.Clicked += Tbi_Clicked;
                pageMaster.ToolbarItems.Add(tbNotifyICO);
            }
            // The logout and exit items are added in both supervision states, always at the end of
            // the toolbar.
            ToolbarItem tbinfo = new ToolbarItem();
            App.BL.Get_LabelText(pageMaster, tbinfo, "tbDisconetti", "Disconetti");

            tbinfo.Order = ToolbarItemOrder.Secondary;
            tbinfo.Clicked -= TbLogout_Clicked;
            tbinfo.Clicked += TbLogout_Clicked;
            pageMaster.ToolbarItems.Add(tbinfo);

            ToolbarItem tbesci = new ToolbarItem();
            App.BL.Get_LabelText(pageMaster, tbesci, "tbExit", "Esci");

            tbesci.Order = ToolbarItemOrder.Secondary;
            tbesci.Clicked -= TbEsci_Clicked;
            tbesci.Clicked += TbEsci_Clicked;
            pageMaster.ToolbarItems.Add(tbesci);
        }
        private static void TbEsci_Clicked(object sender, EventArgs e)
        {
            // Exiting is delegated to the platform utility exposed by App.BL.
            App.BL.SystemUtility.ExitApp();
        }

        /// <summary>
        /// Sets both the current and the last supervised user, restyles the shell and rebuilds the
        /// toolbar. It then re-opens LastMenuSelected as a new instance, unless that entry is the
        /// supervised-technicians page (compared by full type name). LastMenuSelected must already
        /// be set, because its TargetType is read unconditionally.
        /// </summary>
        public static void Start_Supervisione(Lista_Risorse_Supervisore user)
        {
            App.BL.UtenteSupervisionato = user;
            App.BL.UltimoUtenteSupervisionato = user;

            ShowSuperVisore();

            if (LastMenuSelected.TargetType.FullName != "RenbeRex.GaltaZa.Pages.Elevamobile.Page_TecniciSupervisionati")
            {
                NavigateToMenu(LastMenuSelected);
            }
        }
        /// <summary>
        /// Creates the target through its parameterless constructor. Any failure, such as a type
        /// without that constructor or one that is not a ContentPage, is swallowed, leaving the
        /// current detail in place.
        /// </summary>
        public static void NavigateToMenu(MenuItem menu)
        {
            if (menu == null || menu.TargetType == null)
            {
                return;
            }
            try
            {
                NavigateTo((Page)Activator.CreateInstance(menu.TargetType));
            }
            catch { }
        }
 

        /// <summary>
        /// When temporaneo is true, UltimoUtenteSupervisionato keeps the user so supervision can be
        /// resumed; when it is false, both the current and the last supervised user are cleared.
        /// </summary>
        public static void Stop_Supervisione(bool temporaneo)
        {
            App.BL.UtenteSupervisionato = null;
            if (!temporaneo)
            {
                App.BL.UltimoUtenteSupervisionato = null;
            }
            ShowSuperVisore();
            NavigateToMenu(LastMenuSelected);
        }

        private static void Tbi_Clicked(object sender, EventArgs e)
        {
            // The toolbar's close-supervision item always ends supervision fully, clearing the
            // last supervised user too.
            Stop_Supervisione(false);
        }
        /// <summary>
        /// refresh is passed a null page. It ends with its own ToolBar call, so the toolbar is
        /// built twice; each build clears the items first, so no duplicates appear.
        /// </summary>
        public static void ShowSuperVisore()
        {

            refresh((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail, null);
            ToolBar((MasterDetailPage)Application.Current.MainPage);

        }
        //***************************************************************************************************
        //Main Navigator
        //***************************************************************************************************
        public Page NavigateToMenuType(Type menu, bool onload, bool onapparing)
        {
            // Returns null, via NavigateTo, when the type has no entry in MenuListData.
            var m = new MenuListData().Where(M => M.TargetType == menu).FirstOrDefault();
            return NavigateTo(m, onload, onapparing);

        }
        /// <summary>
        /// This is the path used when an item is picked in the menu: onload is true and onapparing
        /// is false.
        /// </summary>
        public Page NavigateTo(MenuItem menu)
        {
            return NavigateTo(menu, true, false);
        }
        /// <summary>
        /// First tries to wrap the target as a ContentPage with the menu's AutoCloseLoading and the
        /// two flags. It then falls back to the single-argument CustomPage for other page types. If
        /// both attempts fail, a plain empty Page stays in CustomPage.
        /// </summary>
        public Page NavigateTo(MenuItem menu, bool onload, bool onapparing)
        {
            if (menu == null || menu.TargetType == null)
            {
                return null;
            }
            Page CustomPage = new Page();

            try
            {
                CustomPage = new CustomPage((ContentPage)Activator.CreateInstance(menu.TargetType), menu.AutoCloseLoading, onload, onapparing); ;
            }
            catch
            {
                try
                {
                    CustomPage = new CustomPage((Page)Activator.CreateInstance(menu.TargetType));
                }
                catch { }

            }
            try
            {
                // The new NavigationPage is recorded in LastPageDetail so that refresh(null, …)
                // can find it later.
                this.Detail = new NavigationPage(CustomPage);

                LastPageDetail = (NavigationPage)Detail;
                refresh(((NavigationPage)Detail), (ContentPage)CustomPage);

                // Clearing the selection lets a later tap on the same menu item raise ItemSelected
                // again, since ListView raises it only when the selection changes.
                menuPage.Menu.SelectedItem = null;

                this.IsPresented = false;

                menu.Selected = true;

            }
            catch { }

            // Callers get back the instance created from TargetType, not the wrapper, whenever
            // wrapping succeeded.
            if (CustomPage is CustomPage)
                return ((CustomPage)CustomPage).Page;
            else
                return ((Page)CustomPage);
        }
        /// <summary>
        /// Created lazily. The code here only appends to it: the static NavigateTo(Page) and
        /// NavigateCloseAllPopup each add their CustomPage wrapper.
        /// </summary>
        public static List<Page> NavigationStack { get; set; }

        /// <summary>
        /// In this class it is assigned only by the instance NavigateTo(MenuItem, …); the static
        /// NavigateTo(Page) leaves it unchanged.
        /// </summary>
        public static NavigationPage LastPageDetail { get; set; }

        /// <summary>
        /// page must be a ContentPage and the main page a MasterDetailPage; otherwise a cast throws
        /// and the whole call silently does nothing.
        /// </summary>
        public static void NavigateTo(Page page)
        {
            try
            {

                var CustomPage = new CustomPage((ContentPage)page);

                ((MasterDetailPage)Application.Current.MainPage).Detail = new NavigationPage(CustomPage);
                // refresh gets the unwrapped page, so that page is the one restyled and, while
                // supervising, the one whose title gets the user's name.
                refresh(((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail), (ContentPage)page);

                menuPage.Menu.SelectedItem = null;
                ((MasterDetailPage)Application.Current.MainPage).IsPresented = false;
                if (NavigationStack == null)
                    NavigationStack = new List<Page>();

                NavigationStack.Add(CustomPage);

            }
            catch { }

        }

        //***************************************************************************************************
        //Popup Navigator
        //***************************************************************************************************
        public static ModalPage NavigateToPopup(Page page)
        {
            // The shortest overload; its defaults are showHeader true, collapse false and loading
            // true.
            return NavigateToPopup(page, true);
        }
        public static ModalPage NavigateToPopup(Page page, bool showHeader, bool collapse)
        {
            return NavigateToPopup(page, showHeader, collapse, true);
        }
        public static ModalPage NavigateToPopup(Page page, bool showHeader)
        {
            return NavigateToPopup(page, showHeader, false);
        }
        /// <summary>
        /// page must be a ContentPage that implements IPageModal. The page receives its ModalPage
        /// and runs OnInit before the ModalPage's Init, and both run before the push. On any
        /// exception nothing is pushed and null is returned.
        /// </summary>
        public static ModalPage NavigateToPopup(Page page, bool showHeader, bool collapse, bool loading)
        {
            try
            {
                var pageModalBase = new ModalPage(showHeader, collapse);
                pageModalBase.Loading = loading;
                pageModalBase.ContentModalPage = (ContentPage)page;

                ((IPageModal)page).pageModalBase = pageModalBase;
                ((IPageModal)page).OnInit();

                pageModalBase.Init();

                // The push is not awaited, so the ModalPage is returned before it is shown.
                Application.Current.MainPage.Navigation.PushModalAsync(pageModalBase, false);

                return pageModalBase;
            }
            catch { }
            return null;

        }

        /// <summary>
        /// Pops the top modal without checking its type, so it can also close a LoadingPage.
        /// </summary>
        public static void NavigateClosePopup()
        {
            try
            {
                Application.Current.MainPage.Navigation.PopModalAsync();


            }
            catch { }

        }

        /// <summary>
        /// Clears the menu selection, closes the drawer, then removes every ModalPage from the
        /// modal stack. If RemovePage throws, the popup's Close is used instead; modal pages of
        /// other types are left in place.
        /// </summary>
        public static void CloseAllPopup()
        {
            try
            {

                menuPage.Menu.SelectedItem = null;

                ((MasterDetailPage)Application.Current.MainPage).IsPresented = false;

                if (NavigationStack == null)
                    NavigationStack = new List<Page>();

                // ToList takes a snapshot, so removing pages does not change the sequence being
                // iterated.
                var PopupPages = Application.Current.MainPage.Navigation.ModalStack.Where(M => M is ModalPage).ToList();
                if (PopupPages != null)
                {
                    foreach (Page pageModal in PopupPages)
                    {
                        try
                        {
                            Application.Current.MainPage.Navigation.RemovePage(pageModal);
                        }
                        catch
                        {
                            ((ModalPage)pageModal).Close();
                        }

                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Switches the detail the same way as the static NavigateTo, removes all ModalPage popups
        /// (falling back to CloseNoLoading), then opens PagePopupTo with the default popup options.
        /// It returns that popup, or null on any failure.
        /// </summary>
        public static ModalPage NavigateCloseAllPopup(Page MainPageNavigateTo, Page PagePopupTo)
        {
            try
            {


                var CustomPage = new CustomPage((ContentPage)MainPageNavigateTo);

                ((MasterDetailPage)Application.Current.MainPage).Detail = new NavigationPage(CustomPage);
                refresh(((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail), (ContentPage)MainPageNavigateTo);
                menuPage.Menu.SelectedItem = null;
                ((MasterDetailPage)Application.Current.MainPage).IsPresented = false;
                if (NavigationStack == null)
                    NavigationStack = new List<Page>();

                NavigationStack.Add(CustomPage);



                var PopupPages = Application.Current.MainPage.Navigation.ModalStack.Where(M => M is ModalPage).ToList();
                if (PopupPages != null)
                {
                    foreach (Page pageModal in PopupPages)
                    {
                        try
                        {
                            Application.Current.MainPage.Navigation.RemovePage(pageModal);
                        }
                        catch
                        {
                            ((ModalPage)pageModal).CloseNoLoading();
                        }

                    }
                }
                return NavigateToPopup(PagePopupTo);

            }
            catch { }
            return null;
        }

        /// <summary>
        /// With both arguments null, refresh finds the page and the NavigationPage on its own.
        /// </summary>
        public static void refresh()
        {
            refresh(null, null);
        }
        /// <summary>
        /// Without a supervised user, a null page is looked up from the current detail and a null
        /// navPage is taken from LastPageDetail, then the default colors and theme are applied.
        /// With a supervised user, only the arguments as given are styled: a fixed color set, the
        /// supervision style, and the user's name appended to the title. Both branches finish by
        /// refreshing the menu and rebuilding the toolbar.
        /// </summary>
        public static void refresh(NavigationPage navPage, Page page)
        {
            if (App.BL.UtenteSupervisionato == null)
            {

                if (page == null)
                {
                    try
                    {
                        page = (MasterDetailPage)Application.Current.MainPage;
                        // Walks from the main page's Master to its parent RootPage and takes the
                        // CurrentPage of its Detail. If this line throws, page keeps the
                        // MasterDetailPage assigned above; if the line above throws, page stays
                        // null.
                        page = ((NavigationPage)((RootPage)((Element)((RootPage)page).Master).Parent).Detail).CurrentPage;
                    }
                    catch { }
                }
                if (Application.Current.MainPage is MasterDetailPage)
                {
                    var Master = ((MasterDetailPage)Application.Current.MainPage).Master;
                    ((MasterDetailPage)Application.Current.MainPage).Master.BackgroundColor = AppStyle.PageBG_color;
                    if (navPage == null)
                    {
                        try
                        {
                            navPage = (NavigationPage)RootPage.LastPageDetail;
                        }
                        catch
                        {

                        }
                    }
                }
                if (navPage != null)
                {
                    // The default bar colors are fixed hex values, not AppStyle settings; only the
                    // page backgrounds use AppStyle.
                    navPage.BarBackgroundColor = Color.FromHex("#da4336");
                    navPage.BarTextColor = Color.FromHex("#ffffff");

                    
                    navPage.BackgroundColor = AppStyle.PageBG_color;
                }
                if (page != null)
                {
                    page.BackgroundColor = AppStyle.PageBG_color;
                }
                App.BL.SystemUtility.Set_Theme_Default();
            }
            else
            {
                if (navPage != null)
                {
                    // In supervision mode the bar, the navigation background and the menu
                    // background all use the same fixed color.
                    navPage.BarBackgroundColor = Color.FromHex("#feb70e");
                    navPage.BarTextColor = Color.FromHex("#000000");
                    navPage.BackgroundColor = Color.FromHex("#feb70e");
                }
                if (Application.Current.MainPage is MasterDetailPage)
                {
                    ((MasterDetailPage)Application.Current.MainPage).Master.BackgroundColor = Color.FromHex("#feb70e");
                }

                App.BL.SystemUtility.Set_Theme_Supervisore();

                if (page != null)
                {
                    page.Style = AppStyle.PageSupervisioneStyle;
                    // The name is appended without a space. For example, a title "Home" with
                    // NomeCompleto "Anna B" becomes "Home(Anna B)".
                    page.Title = page.Title + "(" + App.BL.UtenteSupervisionato.NomeCompleto + ")";
                }
            }
            // The cast expects Master to be a MenuPage, which is what GetMenu installs.
            if (Application.Current.MainPage is MasterDetailPage)
            {
                ((MenuPage)((MasterDetailPage)Application.Current.MainPage).Master).Refresh();
            }
            if (Application.Current.MainPage != null)
            {
                try
                {
                    // Every refresh rebuilds the toolbar; the catch covers a main page that is not
                    // a MasterDetailPage, such as the login page.
                    ToolBar((MasterDetailPage)Application.Current.MainPage);

                }
                catch
                { }
            }
        }

        //***************************************************************************************************
        //CartIconHelper Class
        //***************************************************************************************************
        public class CartIconHelper
        {
            public const string ResourcePath = "ToolBarAndroidBadge.Resources.cartIcon.svg";

            /// <summary>
            /// A single 30x30 graphic shared by all calls; DrawCartIcon changes its ViewBox on each
            /// call.
            /// </summary>
            static Graphic _svgGraphic = new Graphic(new NGraphics.Size(30));
            /// <summary>
            /// Builds a closed rounded-rectangle path clockwise from the top edge. For rect
            /// (0,0,20,10) and radius 3 it moves to (3,0), then lines to (17,0), arcs to (20,3),
            /// lines to (20,7), arcs to (17,10), lines to (3,10), arcs to (0,7), lines to (0,3) and
            /// arcs back to (3,0).
            /// </summary>
            static PathOp[] RoundRect(Rect rect, double radius)
            {
                return new PathOp[]
                {
                    new MoveTo(rect.X + radius, rect.Y),
                    new LineTo(rect.X + rect.Width - radius, rect.Y),
                    new ArcTo(new NGraphics.Size(radius, radius), true, false, new NGraphics.Point(rect.X + rect.Width, rect.Y + radius)),
                    new LineTo(rect.X + rect.Width, rect.Y + rect.Height - radius),
                    new ArcTo(new NGraphics.Size(radius, radius), true, false, new NGraphics.Point(rect.X + rect.Width - radius, rect.Y + rect.Height)),
                    new LineTo(rect.X + radius, rect.Y + rect.Height),
                    new ArcTo(new NGraphics.Size(radius, radius), true, false, new NGraphics.Point(rect.X, rect.Y + rect.Height - radius)),
                    new LineTo(rect.X, rect.Y + radius),
                    new ArcTo(new NGraphics.Size(radius, radius), true, false, new NGraphics.Point(rect.X + radius, rect.Y)),
                    new ClosePath(),
                };
            }
            /// <summary>
            /// Gets a canvas from the platform ISystemUtility service, draws the shared graphic,
            /// and adds a badge when count is positive. It then saves the canvas image and returns
            /// whatever that service's GetImage gives back.
            /// </summary>
            public static string DrawCartIcon(int count, string path, double iconSize = 30, double scale = 2,
                                            string fontName = "Arial", double fontSize = 12, double textSpacing = 4)
            {
                var Save = DependencyService.Get<ISystemUtility>();
                var canvas = Save.GetCanvas();

                // Fits the graphic into the canvas with a margin. For a 60x60 canvas the scale is
                // min(2, 2) / 1.15 ≈ 1.739, so the view box becomes about 17.25 by 17.25, starting
                // at y = -14.
                var scaleFactor = Math.Min(canvas.Size.Width / _svgGraphic.Size.Width, canvas.Size.Height / _svgGraphic.Size.Height) / 1.15;
                var width = _svgGraphic.Size.Width / scaleFactor;
                var height = _svgGraphic.Size.Height / scaleFactor;
                _svgGraphic.ViewBox = new Rect(0, -14, width, height);
                _svgGraphic.Draw(canvas);

                if (count > 0)
                {
                    // Counts above 99 are capped in the label: 150 shows "99+", while 42 shows
                    // "42".
                    var text = count > 99 ? "99+" : count.ToString();
                    var font = new NGraphics.Font(fontName, fontSize);
                    var arialMetrics = canvas.MeasureText(text, font);
                    // The text box sits against the right edge of the canvas, inset by textSpacing
                    // from the right and from the top.
                    var textSize = new Rect(canvas.Size.Width - arialMetrics.Width - textSpacing, textSpacing,
                                            arialMetrics.Width, arialMetrics.Size.Height);
                    // Single-digit counts get a circle badge; the larger of the text width and
                    // height sets its size. For example, text 7 wide and 14 high with spacing 4
                    // gives a 22x22 ellipse whose left edge is 22 from the right of the canvas.
                    if (count < 10)
                    {
                        var circleRadius = Math.Max(arialMetrics.Width, arialMetrics.Size.Height);
                        var roundRect = new Rect(canvas.Size.Width - circleRadius - 2 * textSpacing, 0,
                                                circleRadius + 2 * textSpacing,
                                                circleRadius + 2 * textSpacing);

                        canvas.DrawEllipse(roundRect, new Pen { Color = new NGraphics.Color { Value = 22 } }, null);
                        textSize -= new NGraphics.Point((circleRadius - arialMetrics.Width) / 2, (circleRadius - arialMetrics.Size.Height) / 2);
                    }
                    else
                    {
                        // Counts of 10 and above get a rounded rectangle padded by textSpacing on
                        // every side, with a corner radius of 6.
                        var roundRect = new Rect(textSize.Left - textSpacing, textSize.Top - textSpacing,
                                                textSize.Width + 2 * textSpacing, arialMetrics.Size.Height + 2 * textSpacing);
                        canvas.DrawPath(RoundRect(roundRect, 6), new Pen { Color = new NGraphics.Color { Value = 222 } }, null);
                    }

                    var New_Rect = new Rect(20, 12, 0, 0);
                    canvas.DrawText(text, New_Rect, font, NGraphics.TextAlignment.Left, new Pen { Color = new NGraphics.Color { Value = 555 } }, null);
                }

                // The image is saved through the platform service before GetImage is called, so
                // the returned string depends on that save.
                Save.SaveImage(canvas.GetImage());
                return Save.GetImage();
            }
        }

        /// <summary>
        /// Reads one barcode with the device scanner and passes it to onResult; a failed read
        /// calls nothing.
        /// </summary>
        public static async System.Threading.Tasks.Task ScanBarcode(string title, string message, bool flag, Action<IList<ScanResult>> onResult)
        {
            // The list passed to onResult always holds exactly one item, whose OriginalValue is
            // the scanned code.
            var result = await Acr.BarCodes.BarCodes.Instance.Read();
            if (result.Success)
                onResult(new List<ScanResult> { new ScanResult { OriginalValue = result.Code } });
        }

        /// <summary>
        /// Only OriginalValue is filled, and only from the scanner's code.
        /// </summary>
        public class ScanResult { public string OriginalValue { get; set; } }
    }
}
