/*
 * Builds a one-line field with a bold title, a text Entry and a search icon, and exposes the
 * Entry's content through Text. The title, initial value and placeholder come from the
 * constructor.
 */
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages;
using System.Net.Http;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
    public class DropDowList : ContentView
    {



        Label titleLabel;
        Entry valueTxt;
        Image imgAction;

        /// <summary>
        /// Reads and writes the Entry directly, so it always reflects what the user has typed.
        /// </summary>
        public string Text { get { return valueTxt.Text; } set { valueTxt.Text = value; } }

        public DropDowList(string Title, string Value, string Placeholder, Color BorderColor)
        {
            imgAction = new Image() { HeightRequest = 30, Source = "ico_search.png" };

            // A bottom padding of 1 over the grey background shows as a one-unit line beneath the
            // white row.
            StackLayout masterStack = new StackLayout()
            {
                Padding = new Thickness(0, 0, 0, 1),
                BackgroundColor = Color.FromHex("#d7d7d7")
            };
            // A colon is appended to the title, so "Name" becomes "Name:".
            titleLabel = new Label()
            {
                Text = Title + ":"
            };

            valueTxt = new Entry();

            titleLabel.FontAttributes = FontAttributes.Bold;
            valueTxt.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));


            valueTxt.TextColor = Color.Black;
            titleLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Entry));
            titleLabel.TextColor = Color.Black;

            TapGestureRecognizer TapGestureRecognizer = new TapGestureRecognizer();
            TapGestureRecognizer.Tapped += (s, e) =>
            {
            };

            imgAction.GestureRecognizers.Add(TapGestureRecognizer);

            titleLabel.VerticalOptions = LayoutOptions.Center;

            valueTxt.Placeholder = Placeholder;
            // Prefills the Entry; an empty or null Value leaves the placeholder visible.
            valueTxt.Text = Value;
            valueTxt.HorizontalOptions = LayoutOptions.FillAndExpand;
            valueTxt.VerticalOptions = LayoutOptions.Center;

            StackLayout absLayout = new StackLayout();
            absLayout.Children.Add(titleLabel);

            StackLayout imgLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = 2
            };
            imgLayout.Children.Add(valueTxt);
            absLayout.Children.Add(imgLayout);
            // Horizontal row: title on the left, Entry expanding to fill the middle, icon on the
            // right.
            StackLayout absLayout2 = new StackLayout
            {


                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White
            };
            absLayout2.Children.Add(titleLabel);
            absLayout2.Children.Add(imgLayout);
            absLayout2.Children.Add(imgAction);
            masterStack.Children.Add(absLayout2);
            this.Content = masterStack;

        }

    }
}
