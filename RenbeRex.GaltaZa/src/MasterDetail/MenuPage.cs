/*
 * Builds the side-menu page: a header for the logged user, an optional end-of-shift banner, then
 * the menu list. Refresh rebuilds the layout and replaces Content on each call, and the
 * constructor calls it once.
 */
using RenbeRex.GaltaZa.Control;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.MasterDetail {

    public class MenuPage : ContentPage {
        public ListView Menu {
            get;
            set;
        }

        public MenuPage() {
            Icon = "settings.png";
            Title = "menu";
            BackgroundColor = Color.FromHex("333333");

            //
            // Creo il menu
            Refresh();
        }

        /// <summary>
        /// Reload Menu
        /// </summary>
        public void Refresh() {
            // The menu list is created only on the first call; later calls reuse it, so its
            // entries are not rebuilt.
            if (Menu == null) {
                Menu = new MenuListView();
            }

            var menuLabel = new ContentView {
                Padding = new Thickness(10, 36, 0, 5),
                Content = new Label {
                    TextColor = Color.FromHex("AAAAAA"),
                    Text = "MENU"
                }
            };

            var layout = new StackLayout {
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // A new header is built on every call, so it reflects the current user and supervision
            // state in App.BL.
            layout.Children.Add(new MenuUserInfo().GetMenuUserInfo());


            var labelAlert = new ImageLabelDetail("ico_Attention.png", "Attenzione. Ricordarsi di terminare il turno.", 30, 14, FontAttributes.None, Color.White, LayoutOptions.FillAndExpand);
            var termina_turno_layout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            termina_turno_layout.BackgroundColor = Color.FromHex("#3c8dbc");
            termina_turno_layout.Opacity = 0.7;
            termina_turno_layout.Children.Add(labelAlert);
            //-[2018-11-14] Mostro la barra se il turno è sicuramento iniziato.
            var tempo = App.BL.Client.client_TempiRisorsa.Get_UltimaTimbraturaInserita(App.BL.UtenteSelezionato);
            // The banner shows only when a last clock-in record exists and its TurnoIniziato is
            // true; a missing record, a null value or false all hide it.
            if (tempo != null)
            {
                if (tempo.TurnoIniziato != null)
                {
                    if (tempo.TurnoIniziato.Value)
                    {
                        layout.Children.Add(termina_turno_layout);
                    }
                }
            }
            layout.Children.Add(Menu);

            Content = layout;
        }
    }
}
