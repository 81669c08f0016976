/*
 * Wraps a content page in a page whose content is a vertical stack with a shared loading view
 * above the wrapped page's content. On the first appearance a half-second timer calls the wrapped
 * page's OnLoad, removes the loading view and can end the loading state. Each appearance also
 * closes the tracking entry opened in the constructor and may run the wrapped page's own appearing
 * handler. At the navigation root the back button needs a quick second press to offer an exit, and
 * leaving the page disposes the detail root's list page.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class CustomPage : ContentPage
    {
        /// <summary>
        /// Set on the first OnAppearing so the delayed load runs once per instance; setting it back
        /// to false makes the next appearance load again.
        /// </summary>
        public bool Loaded { get; set; } = false;
        public ContentPage Page { get; set; }
        protected bool _AutoCloseLoading = true;
        public bool AutoCloseLoading { get => _AutoCloseLoading;set => _AutoCloseLoading = value; }
        /// <summary>
        /// Chains to the ContentPage constructor for the layout, then sets the flags; onload false
        /// skips only the first OnLoad, because the timer callback sets it back to true.
        /// </summary>
        public CustomPage(ContentPage page,bool autoCloseLoading, bool onload, bool onAppearing) : this(page)
        {
            DateLastExitClick = null;
            Onload = onload;
            Onappearing = onAppearing;
            AutoCloseLoading = autoCloseLoading;

        }
        /// <summary>
        /// Identifier returned by TrackPage in the ContentPage constructor and passed to
        /// TrackPage_End on each appearance.
        /// </summary>
        string idTrack = "";
        public CustomPage(ContentPage page)
        {
            InitializeComponent();
            Page = page;
            this.Title = Page.Title;
            this.Icon = Page.Icon;
            this.Style = AppStyle.PageStyle;

            var lblErrPermission = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Color = Color.Black,
                IsVisible = true,
            };
            // The loading view has to stay at index 0, because OnAppearing removes child 0 only
            // while the page content is still there beside it.
            StackLayout a = new StackLayout()
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    RootPage.InitLoading(null),
                    Page.Content
                }
            };
            this.Content = a;

            idTrack = App.BL.Client.client_System.TrackPage(page.ToString());
        }
        public bool Onload = true;
        public bool Onappearing = true;
        protected override void OnAppearing()
        {
            try
            {
                if (!Loaded)
                {
                    Loaded = true;
                    bool isLoading = false;
                    // The callback returns false, so the timer fires once, half a second after the
                    // first appearance; isLoading keeps a second entry from repeating the load.
                    Device.StartTimer(TimeSpan.FromSeconds(0.5), () =>
                    {
                        if (!isLoading)
                        {
                            isLoading = true;
                            try
                            {
                                if (Onload)
                                {
                                    ((IPage)Page).OnLoad();
                                }
                                Onload = true;
                                // A popup opened by OnLoad (an NFC tag, a notification) takes the
                                // shared loading view with it, leaving only the page's content.
                                if (((StackLayout)this.Content).Children.Count > 1)
                                    ((StackLayout)this.Content).Children.RemoveAt(0);
                                if (AutoCloseLoading)
                                {
                                    MasterDetail.RootPage.EndLoading();
                                }
                            }
                            catch (Exception ex)
                            {
                                MasterDetail.App.InsertLog(Page != null ? Page.ToString():"", "", ex);
                            }

                        }
                        return false;
                    });
                }
            }
            catch (Exception ex)
            {
                App.InsertLog(Page.ToString(), ex.ToString(), null);

            }
            base.OnAppearing();
            App.BL.Client.client_System.TrackPage_End(idTrack);
            // Runs on every appearance, unlike OnLoad, unless the four-argument constructor turned
            // it off.
            if ( Onappearing && Page is IPageApp)
            {
               
                    App.BL.Execute_timerActivity(((IPageApp)Page).OnAppearing);
            }
        }
        DateTime? DateLastExitClick = null;
        int timerDobleClickClose = 0;
        protected override bool OnBackButtonPressed()
        {

            // On a page pushed above the navigation root the base handler pops it. Otherwise the
            // first press only records its time. A later press within one second asks to leave
            // the app; a slower one goes to the base handler. Returning true reports the
            // press as handled.
            if (Navigation != null && Navigation.NavigationStack.Count > 1)
            {
                return base.OnBackButtonPressed();
            }
            if (DateLastExitClick != null)
            {
                App.BL.SystemUtility.LoadingDialog("", true, null, null);

                // For example, presses at 10.0 s and 10.6 s give 0.6 s and open the exit prompt;
                // presses at 10.0 s and 11.5 s go to the base handler instead.
                TimeSpan? dd = DateTime.Now - (DateTime)DateLastExitClick;
               if(dd.Value.TotalSeconds < 1)
                {
                    Device.BeginInvokeOnMainThread(async () => {
                        var answer = await this.DisplayAlert("Uscita dall'app", "Sei sicuro di voler uscire?", "Si", "No");
                        if (answer)
                        {
                            App.BL.SystemUtility.ExitApp();
                        }
                    });
                }
                else
                {
                    base.OnBackButtonPressed();
                }
            }
            // Recorded on every press at the root, so each press starts a new one-second window
            // from itself.
            DateLastExitClick = DateTime.Now;
            return true;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // Assumes the main page is a MasterDetailPage whose detail is a NavigationPage
                // rooted at a CustomPage; any other shape throws, and the empty catch ignores it.
                ContentPage a = ((CustomPage)((NavigationPage)((MasterDetailPage)App.Current.MainPage).Detail).RootPage).Page;
                if (a is IListPage)
                {
                    ((IListPage)a).Dispose();
                }
            }
            catch { }

            var a1 = this.BindingContext;
        }

        /// <summary>
        /// Accepts any Page. When it is not a ContentPage, Page is null, OnLoad is turned off and
        /// the stack holds only the loading view. This constructor sets no style and opens no
        /// tracking entry.
        /// </summary>
        public CustomPage(Page page)
        {
            InitializeComponent();
            Page = page as ContentPage;
            Onload = Page != null;
            this.Title = page.Title;
            this.Icon = page.Icon;
            StackLayout a = new StackLayout()
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Fill,
                Children =
                {
                    RootPage.InitLoading(null)
                }

            };
            if (Page != null)
            {
                a.Children.Add(Page.Content);
            }
            this.Content = a;
        }

    }
}
