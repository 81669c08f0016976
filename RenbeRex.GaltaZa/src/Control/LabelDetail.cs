/*
 * Provides a plain text control: a transparent vertical stack with 1 unit of bottom padding
 * holding a single label at a given font size, weight and alignment. The constructors differ only
 * in the text colour. One uses a fixed hex colour, the other a caller-chosen colour. The
 * three-argument form defaults to size 14, no font attributes and start alignment.
 */
using Xamarin.Forms;


namespace RenbeRex.GaltaZa.Control
{
    public class LabelDetail : ContentView
    {
      

        /// <summary>
        /// Leaves Content unset, so the view shows nothing until a caller assigns it.
        /// </summary>
        public LabelDetail()
        {
        }

        public LabelDetail(string Text, int ValueFontSize, FontAttributes valueFontAttribute, LayoutOptions layoutOptions)
        {
            StackLayout stackLayout = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Spacing = 0.0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = layoutOptions ,
                Padding = new Thickness(0.0, 0.0, 0.0, 1.0)
            };
            Label label = new Label()
            {
                Text = Text,
                FontAttributes = valueFontAttribute,
                TextColor = Color.FromHex("#0f4288"),
                FontSize = (double)ValueFontSize
            };
            // A null or empty Text leaves the stack empty instead of adding a blank label, so the
            // view keeps only its 1-unit padding.
            if (!string.IsNullOrEmpty(Text))
                stackLayout.Children.Add((View)label);
            this.Content = (View)stackLayout;
        }

        /// <summary>
        /// Forwards to the four-argument constructor with LayoutOptions.Start, so new
        /// LabelDetail("Total") gives a size-14, non-bold label aligned to the start.
        /// </summary>
        public LabelDetail(string Text, int ValueFontSize = 14, FontAttributes valueFontAttribute = FontAttributes.None) : this(Text, ValueFontSize, valueFontAttribute, LayoutOptions.Start) { }

        public LabelDetail(string Text, int ValueFontSize, FontAttributes valueFontAttribute, Color fontColor, LayoutOptions layoutOptions)
        {
            StackLayout stackLayout = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Spacing = 0.0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = layoutOptions,
                Padding = new Thickness(0.0, 0.0, 0.0, 1.0)
            };
            Label label = new Label()
            {
                Text = Text,
                FontAttributes = valueFontAttribute,
                TextColor = fontColor,
                FontSize = (double)ValueFontSize
            };
            if (!string.IsNullOrEmpty(Text))
                stackLayout.Children.Add((View)label);
            this.Content = (View)stackLayout;
        }

        public string Source { get; internal set; }
    }
}
