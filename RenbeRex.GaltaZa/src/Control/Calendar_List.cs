/*
 * Builds a card for one time entry: a white column with a bold heading above labels for the Tipo,
 * Stato, data, Lavoro, Commessa and Impianto strings. The column sits in an outer layout whose
 * 5-unit left padding shows that layout's background as a coloured stripe. The EnTipoTempi value
 * chooses both the stripe colour and the heading text. Any other value leaves the heading empty
 * and the stripe uncoloured. The card is a shadowed frame with a black outline and no padding.
 */
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
    public class Calendar_List : Frame
    {
        public Calendar_List(
            EnTipoTempi Tipotempi,

            string Tipo,
            string Stato,
            string data,
            string Lavoro,
            string Commessa,
            string Impianto)
        {
            // The left padding of 5 is what leaves this layout's background visible as a stripe
            // beside the white inner column.
            var mainLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0,
                Padding = new Thickness(5, 0, 0, 0)
            };

            // A vertical StackLayout that holds the heading and the six text labels in the order
            // they are added below.
            var Grid = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };

            // Heading label; its text is set only by the switch below, larger and bolder than the
            // detail labels.
            var Linea = new Label()
            {
                FontSize = 18,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.Black
            };

            var tipo = new Label()
            {
                Text = Tipo,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.Black
            };

            var stato = new Label()
            {
                Text = Stato,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.Black
            };

            var datt = new Label()
            {
                Text = data,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.Black
            };

            var Lav = new Label()
            {
                Text = Lavoro,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.Black
            };

            var Com = new Label()
            {
                Text = Commessa,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.Black
            };

            var Impi = new Label()
            {
                Text = Impianto,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.Black
            };

            // Each known EnTipoTempi value sets the stripe colour and the heading together, e.g.
            // Riparazione gives a lime stripe headed "Riparazione"; the default branch changes
            // nothing.
            switch (Tipotempi)
            {
                case EnTipoTempi.Riparazione:
                    mainLayout.BackgroundColor = Color.Lime;
                    Linea.Text = "Riparazione";
                    break;
                case EnTipoTempi.Prova:
                    mainLayout.BackgroundColor = Color.Red;
                    Linea.Text = "Pippo";
                    break;
                case EnTipoTempi.Superprova:
                    mainLayout.BackgroundColor = Color.Yellow;
                    Linea.Text = "Caio";
                    break;
                default:
                    break;
            }

            // Labels stack from top to bottom in this order, heading first, then the six strings
            // in constructor parameter order.
            Grid.Children.Add(Linea);
            Grid.Children.Add(tipo);
            Grid.Children.Add(stato);
            Grid.Children.Add(datt);
            Grid.Children.Add(Lav);
            Grid.Children.Add(Com);
            Grid.Children.Add(Impi);

            mainLayout.Children.Add(Grid);
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            OutlineColor = Color.Black;
            Padding = new Thickness(0);
            HasShadow = true;

            Content = mainLayout;
        }
    }
}
