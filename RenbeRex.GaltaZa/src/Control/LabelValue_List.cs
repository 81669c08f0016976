/*
 * Builds one row of two small labels, title on the left and value on the right. Every constructor
 * funnels into the six-argument one, and the shorter overloads fill in TailTruncation for the
 * value and Transparent for the highlight colour. The value label alone carries the highlight and
 * the chosen line-break mode. Content is set twice: the final horizontal stack is what the image
 * overload later edits.
 */
namespace RenbeRex.GaltaZa.Control
{
   
    using Xamarin.Forms;


    /// <summary>
    /// Title/value pair; the value is either bound to a property of the BindingContext or set to
    /// fixed text.
    /// </summary>
    public class LabelValue_List : ContentView
    {
        /// <summary>
        /// Passing Color.Transparent here gives the same result as the four-argument overload, so
        /// the default highlight is used when Evidenziato is true.
        /// </summary>
        public LabelValue_List(string NameNameProperty, string Title, string Value, bool Evidenziato, Color ColorEvidenziato)
            : this(NameNameProperty, Title, Value, Evidenziato, LineBreakMode.TailTruncation, ColorEvidenziato)
        {
        }

        public LabelValue_List(string NameNameProperty, string Title, string Value, bool Evidenziato)
            : this(NameNameProperty, Title, Value, Evidenziato, LineBreakMode.TailTruncation, Color.Transparent)
        {
        }

        public LabelValue_List(string NameNameProperty, string Title, string Value, LineBreakMode lineBreakMode)
            : this(NameNameProperty, Title, Value, false, lineBreakMode, Color.Transparent)
        {
        }

        public LabelValue_List(string NameNameProperty, string Title, string Value)
            : this(NameNameProperty, Title, Value, false, LineBreakMode.TailTruncation, Color.Transparent)
        {
        }

        /// <summary>
        /// No property name is passed, so value is always shown as fixed text.
        /// </summary>
        public LabelValue_List(string label, string value, Image ctrlImg, LineBreakMode lineBreakMode = LineBreakMode.TailTruncation)
            : this(null, label, value, false, lineBreakMode, Color.Transparent)
        {
            // The cast holds because the main constructor leaves Content as the horizontal
            // StackLayout; index 0 puts the image before the title.
            if (ctrlImg != null)
                ((StackLayout)this.Content).Children.Insert(0, ctrlImg);
        }

        public LabelValue_List(string NameNameProperty, string Title, string Value, bool Evidenziato, LineBreakMode lineBreakMode, Color ColorEvidenziato)
        {
            Label label1 = new Label() { Text = Title };
            Label label2 = new Label();
            label2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            label2.TextColor = AppStyle.List_LabelValue_Font_Color;
            
            label1.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            label1.TextColor = AppStyle.List_LabelTitle_Font_Color;
            // Transparent means no highlight colour was given, so the app's default highlight
            // colour is used.
            if (Evidenziato && ColorEvidenziato == Color.Transparent)
                label2.BackgroundColor = AppStyle.RigaEvidenziata;
            // For example, true with Color.Red gives a red value background, while false ignores
            // any colour given and leaves the background unset.
            if (Evidenziato && ColorEvidenziato != Color.Transparent)
                label2.BackgroundColor = ColorEvidenziato;

            // Once a property name is given, Value is ignored and the text comes from binding to
            // that name.
            if (!string.IsNullOrEmpty(NameNameProperty))
                label2.SetBinding(Label.TextProperty, NameNameProperty);
            else
                label2.Text = Value;
            // Replaced below by the horizontal stack, which takes both labels.
            StackLayout stackLayout = new StackLayout();
            stackLayout.Children.Add((View)label1);
            stackLayout.Children.Add((View)label2);
            this.Content = (View)stackLayout;
            label1.HorizontalOptions = LayoutOptions.StartAndExpand;
            label2.HorizontalOptions = LayoutOptions.End;
            // The title may wrap onto several lines, while the value follows lineBreakMode.
            label1.LineBreakMode = LineBreakMode.WordWrap;
            label2.LineBreakMode = lineBreakMode;
            StackLayout Stack = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Stack.Children.Add((View)label1);
            Stack.Children.Add((View)label2);
            this.Content = (View)Stack;
        }
    }
}
