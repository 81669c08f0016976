/*
 * Shows stored notifications as swipeable full-screen cards in a carousel, each card with Open and
 * Close buttons. When the constructor is given a message id, it speaks the title aloud and saves
 * the incoming message to the local notification store. It then reads back every stored
 * notification and adds one card page per item, built by LoadContentPage. Open deletes the stored
 * item and launches the notification's intent. Close deletes it, finishes the splash activity, and
 * then either hides this page or runs the default back action, depending on whether the
 * constructor saved a new notification.
 */
using Xamarin.Forms;

using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;

namespace RenbeRex.GaltaZa.Pages
{
    public partial class Page_NotificationSplash : CarouselPage, IPage, IPageModal
    {

        /// <summary>
        /// Raw notification string of the incoming message; it is set only when the constructor
        /// gets a non-empty message id.
        /// </summary>
        string NotificationString;
        /// <summary>
        /// Notification saved by the constructor; it stays null when no message id was given, and
        /// the Close handler uses that to choose between hiding the page and going back.
        /// </summary>
        Notifica notify;

        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// Costruttore a 4 parametri per la gestione delle pagine di tipo modal/notifica a comparsa.
        /// </summary>    
        public Page_NotificationSplash(string notificationString, string IDMESSAGE, string TITLE, string MESSAGE)
        {

            // With a null or empty IDMESSAGE nothing is spoken or saved, and the carousel only
            // shows notifications already in the store.
            if (!string.IsNullOrEmpty(IDMESSAGE))
            {

                this.NotificationString = notificationString;

                // The title is spoken aloud through the text-to-speech plugin while the page is
                // still being constructed.
                Plugin.TextToSpeech.CrossTextToSpeech.Current.Speak(TITLE);

                notify = new Notifica();
                notify.Data = System.DateTime.Now;
                notify.Title = TITLE;
                notify.Text = MESSAGE;
                notify.NotificationString = this.NotificationString;

                // Saved before the list is read below, so the new notification appears as one of
                // the carousel pages.
                App.BL.DataContext.Notify.SaveItem(notify);
            }

            var ListaNotifiche = App.BL.DataContext.Notify.Get_Elenco_Notifiche();

            // All three platform values are 0, so the top padding is zero on every platform.
            var Padding = new Thickness { Left = 0, Top = Device.OnPlatform(0, 0, 0), Right = 0, Bottom = 0 };

            // One carousel page per stored notification; an empty store leaves the carousel with
            // no pages.
            foreach (var item in ListaNotifiche)
            {

                var page = new ContentPage
                {
                    Padding = Padding,

                    Content = new StackLayout
                    {
                        Children =
                        {
                            LoadContentPage(item)
                        }
                    }
                };

                this.Children.Add(page);
            }
            
        }

        /// <summary>
        /// Metodo per la creazione del layout con la gestione degli eventi per le azioni Chiudi/Apri i dettagli della Notifica e la relativa pagina corrispondente.
        /// </summary>
        public View LoadContentPage(Notifica item)
        {
            // A RelativeLayout lets every piece below be placed and sized as fractions of the
            // layout's own width and height.
            var ScreenLayout = new RelativeLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };

            var Immmg = new Image
            {
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Source = App.FileImageSource(@"Overlay.png")
            };

            var LogoIMG = new Image
            {
                Source = App.FileImageSource(@"logo_notifiche.png"),
                Aspect = Aspect.AspectFit,
                IsOpaque = true,
                InputTransparent = true
            };

            var MaploneImg = new Image
            {
                Source = App.FileImageSource(@"maplense.png"),
                Aspect = Aspect.AspectFit,
                IsOpaque = true,
                InputTransparent = true
            };

            // Title and body text come straight from the stored item, and the font family varies
            // by platform through Device.OnPlatform.
            var TitleLbl = new Label
            {
                Text = item.Title,
                FontSize = 20,
                TextColor = Color.FromHex("#FF6600"),
                FontFamily = Device.OnPlatform("HelveticaNeue-Medium", "", ""),
            };

            var GroupLbl = new Label
            {
                Text = item.Title,
                FontSize = 15,
                TextColor = Color.FromHex("#B7A19B"),
                FontFamily = Device.OnPlatform("HelveticaNeue-CondensedBlack", "sans-serif-condensed", ""),
            };

            var DescriptionLbl = new Label
            {
                Text = item.Text,
                FontSize = 20,
                TextColor = Color.Black,
                FontFamily = Device.OnPlatform("HelveticaNeue", "sans-serif", ""),
            };

            //botton "OPEN"
            var btApri = new StackLayout
            {
                BackgroundColor = Color.FromHex("E6A93D"),
                HeightRequest = 30,
                Padding = new Thickness(2, 10),
                Children =
                {
                    new Label {
                        // Button captions are looked up by label key, with the text shown here as
                        // the fallback.
                        Text = App.BL.Get_LabelText(this, "lblApri", "Apri:"),
                        FontSize = 22,
                        FontAttributes = FontAttributes.Bold,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }
                }
            };

            var tapSHOW = new TapGestureRecognizer();
            // The item is removed from the store before the intent opens, so it will not appear
            // again the next time the carousel is built.
            tapSHOW.Tapped += (a, b) =>
            {
                App.BL.DataContext.Notify.DeleteItem(item.ID);
                App.BL.SystemUtility.NewIntentNotification(item.NotificationString);
            };
            btApri.GestureRecognizers.Add(tapSHOW);


            //botton "CLOSE"
            var btChiudi = new StackLayout
            {
                BackgroundColor = Color.FromHex("999995"),
                HeightRequest = 30,
                Padding = new Thickness(2, 10),
                Children =
                {
                    new Label {
                        Text = App.BL.Get_LabelText(this, "lblChiudi", "Chiudi:"),
                        FontSize = 22,
                        FontAttributes = FontAttributes.Bold,
                        TextColor = Color.White,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }
                }
            };

            var tapHIDE = new TapGestureRecognizer();

            //al click del tasto chiudi elimina la notifica dallo splash screen
            tapHIDE.Tapped += (a, b) =>
            {
                App.BL.DataContext.Notify.DeleteItem(item.ID);
                // Each Close tap finishes the splash activity first; the page-level step after it
                // runs inside a try whose exceptions are swallowed.
                App.BL.SystemUtility.FinishActivity(BL.Dependency.EnTypeActivity.NotificationSplah);
                try
                {
                    // A notification saved in the constructor means this splash came from a fresh
                    // message, so the page is only hidden; otherwise the default back-button
                    // behaviour runs.
                    if (notify != null)
                    {
                        this.IsVisible = false;
                    }
                    else
                    {
                        base.OnBackButtonPressed();
                    }
                }
                catch { }
            };
            btChiudi.GestureRecognizers.Add(tapHIDE);

            var StckMessage = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children =
                {
                    TitleLbl,GroupLbl,
                    DescriptionLbl,
                    btApri,
                    btChiudi
                }
            };

            var StckContainer = new StackLayout
            {
                Padding = new Thickness(50, 1),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children =
                {
                    StckMessage
                }
            };

            // The logo spans the full width, starts at 7% of the height and is 10% tall; on a
            // parent 1000 units tall that gives y 70 and height 100.
            ScreenLayout.Children.Add(LogoIMG,
                                       Constraint.Constant(0),
                                       Constraint.RelativeToParent((parent) =>
                                        {
                                            return parent.Height * .07;
                                        }),
                                       Constraint.RelativeToParent((parent) =>
                                       {
                                           return parent.Width;
                                       }),
                                       Constraint.RelativeToParent((parent) =>
                                       {
                                           return parent.Height * .1;
                                       }));
            // The message block starts at 20% of the height, just below the logo's bottom edge at
            // 17%, and is given the full parent height.
            ScreenLayout.Children.Add(StckContainer,
                                       Constraint.Constant(0),
                                       Constraint.RelativeToParent((parent) =>
                                       {
                                           return parent.Height * .2;
                                       }),
                                       Constraint.RelativeToParent((parent) =>
                                       {
                                           return parent.Width;
                                       }),
                                       Constraint.RelativeToParent((parent) =>
                                       {
                                           return parent.Height;
                                       }));

            // The overlay is pinned to the top-left corner with full width and 90% of the height;
            // because it is added last, it sits above the logo and the message in the layout's
            // drawing order.
            ScreenLayout.Children.Add(Immmg,
                                       Constraint.Constant(0),
                                       Constraint.Constant(0),
                                       Constraint.RelativeToParent((parent) =>
                                       {
                                           return parent.Width;
                                       }),
                                       Constraint.RelativeToParent((parent) =>
                                       {
                                           return parent.Height * .9;
                                       }));

            ScreenLayout.BackgroundColor = Color.White;

            return ScreenLayout;
        }

        public void OnLoad()
        {
            // Load has an empty body, so OnLoad changes nothing on this page.
            Load();
        }

        public void Load()
        {
        }

        public void Init()
        {
            // Title and style are set here rather than in OnInit, whose body is empty.
            this.Title = App.BL.Get_LabelText(this, "Title", "GaltaZa Notifica");

            this.Style = AppStyle.PageStyle;
        }

        public void OnInit()
        {
        }
    }
}
