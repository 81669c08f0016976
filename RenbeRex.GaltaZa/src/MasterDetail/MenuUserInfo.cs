/*
 * Builds the menu header as an AbsoluteLayout wrapped in a StackLayout. A black header holds a
 * bottom overlay, a tinted full-size image, and the logged user's circular photo with name and
 * company labels. When App.BL has a last supervised user, it also holds a smaller photo with that
 * user's name. Tapping the large photo calls RootPage.Stop_Supervisione, and tapping the small one
 * calls RootPage.Start_Supervisione. Each GetMenuUserInfo call builds new views and stores the
 * result in StackLayoutContent.
 */
using RenbeRex.ZenteniaMobile.Model;
using ImageCircle.Forms.Plugin.Abstractions;
using System;
using System.IO;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.MasterDetail {

    public class MenuUserInfo {
        #region Attributi

        public StackLayout StackLayoutContent;
        /// <summary>
        /// Scale factor for sizes and bounds; it stays 1, so every product with it leaves the value
        /// unchanged.
        /// </summary>
        private double aspect = 1;

        #endregion Attributi

        #region Costruttore

        public MenuUserInfo() {
        }

        #endregion Costruttore

        #region GetMenuUserInfo

        public StackLayout GetMenuUserInfo() {
            var LayoutHeader = new AbsoluteLayout();
            // With aspect at 1, the header is 153 units high.
            LayoutHeader.HeightRequest = 153 * aspect;
            LayoutHeader.BackgroundColor = Color.Black;

            var lblNome = new Label {
                Text = App.BL.UtenteLoggato.UserDescription,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                FontFamily = "AvenirNext-DemiBold",
                TextColor = Color.White,
                XAlign = TextAlignment.Start
            };

            var lblAzienda = new Label {
                XAlign = TextAlignment.Start,
                FontSize = 12,
                TextColor = Color.FromHex("#ddd"),
                FontFamily = "AvenirNextCondensed-Medium"
            };

            // The next line appends to whatever text lblAzienda holds after this call:
            // RagioneSociale, a space, then Codice, with no separator after that text.
            App.BL.Get_LabelText("MAIN", lblAzienda, "lblAzienda", "Azienda:");
            lblAzienda.Text = lblAzienda.Text +  App.BL.Ditta.RagioneSociale + " " + App.BL.Ditta.Codice;

            //new color filter
            var img = new Image {
                Aspect = Aspect.AspectFill
            };
            img.BackgroundColor = Color.FromHex("#3c8dbc");
            img.Opacity = 0.7;

            //box overlay
            var boxOverlay = new BoxView { Color = Color.Black.MultiplyAlpha(0.7) };

            //image
            CircleImage s_user_profile = new CircleImage {
                Source = App.FileImageSource("user_profile_blank.png"),
                HeightRequest = 100,
                WidthRequest = 100,
                BorderColor = Color.White,
                BorderThickness = 2,
                Aspect = Aspect.AspectFill
            };

            // The blank image from the initializer is replaced either way. When bytes are present,
            // the lambda reads UtenteLoggato.Image again and wraps it in a new MemoryStream each
            // time the source is opened.
            if (App.BL.UtenteLoggato.Image != null) {
                s_user_profile.Source = ImageSource.FromStream(() => new MemoryStream(App.BL.UtenteLoggato.Image));
            } else {
                s_user_profile.Source = App.FileImageSource("user_profile_blank.png");
            }

            CircleImage img_user = new CircleImage {
                Source = App.FileImageSource("user_profile_blank.png"),
                HeightRequest = 50,
                WidthRequest = 50,
                BorderColor = Color.White,
                BorderThickness = 2,
                Aspect = Aspect.AspectFill
            };

            var ImgUserSupervisoreGestureRecognizer = new TapGestureRecognizer();
            ImgUserSupervisoreGestureRecognizer.Tapped += ImgUserSupervisoreGestureRecognizer_Tapped;
            img_user.GestureRecognizers.Clear();
            img_user.GestureRecognizers.Add(ImgUserSupervisoreGestureRecognizer);

            var ImgUserGestureRecognizer = new TapGestureRecognizer();
            ImgUserGestureRecognizer.Tapped += ImgUserGestureRecognizer_Tapped;
            s_user_profile.GestureRecognizers.Clear();
            s_user_profile.GestureRecognizers.Add(ImgUserGestureRecognizer);

            var lblSupervisore = new Label {
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                FontFamily = "AvenirNext-DemiBold",
                TextColor = Color.White,
                XAlign = TextAlignment.Start
            };

            // Both the supervised user and its Photo must be non-null; otherwise the blank image
            // is used.
            if (App.BL.UltimoUtenteSupervisionato != null && App.BL.UltimoUtenteSupervisionato.Photo != null) {
                img_user.Source = ImageSource.FromStream(() => new MemoryStream(App.BL.UltimoUtenteSupervisionato.Photo));
            } else {
                img_user.Source = App.FileImageSource("user_profile_blank.png");
            }

            AbsoluteLayout.SetLayoutFlags(boxOverlay, AbsoluteLayoutFlags.All);
            // With all flags proportional, the overlay spans the full width and 30% of the height,
            // anchored at the bottom: about 46 of the 153 units.
            AbsoluteLayout.SetLayoutBounds(boxOverlay, new Rectangle(0, 1, 1, 0.3));
            AbsoluteLayout.SetLayoutFlags(img, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(img, new Rectangle(0 * aspect, 0 * aspect, 1 * aspect, 1 * aspect));
            AbsoluteLayout.SetLayoutFlags(s_user_profile, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutFlags(lblNome, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutFlags(lblAzienda, AbsoluteLayoutFlags.PositionProportional);
            LayoutHeader.Children.Add(boxOverlay);
            // Because it is added after the overlay, the full-size tinted image is drawn above it.
            LayoutHeader.Children.Add(img);

            // These points are proportional positions: the photo starts 5% across and 20% down.
            LayoutHeader.Children.Add(s_user_profile, new Point(0.05, 0.20));
            LayoutHeader.Children.Add(lblNome, new Point(0.1, 0.85));
            LayoutHeader.Children.Add(lblAzienda, new Point(0.1, 0.95));
            // The small photo and its label are added only when a supervised user exists, so the
            // start-supervision tap is reachable only then.
            if (App.BL.UltimoUtenteSupervisionato != null) {
                lblSupervisore.Text = App.BL.UltimoUtenteSupervisionato.NomeCompleto;
                // No layout flags are set for img_user or lblSupervisore, so these points are
                // absolute units: x is 200, and y is 0.2 and 50.
                LayoutHeader.Children.Add(img_user, new Point(200, 0.20));
                LayoutHeader.Children.Add(lblSupervisore, new Point(200, 50));
            }

            StackLayoutContent = new StackLayout();
            StackLayoutContent.Children.Add(LayoutHeader);

            return StackLayoutContent;
        }

        private void ImgUserGestureRecognizer_Tapped(object sender, EventArgs e) {
            RootPage.Stop_Supervisione(true);
        }

        /// <summary>
        /// The supervised user is read when the tap happens, not when the header was built.
        /// </summary>
        private void ImgUserSupervisoreGestureRecognizer_Tapped(object sender, EventArgs e) {
            RootPage.Start_Supervisione(App.BL.UltimoUtenteSupervisionato);
        }

        #endregion GetMenuUserInfo
    }
}
