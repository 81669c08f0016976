/*
 * Shows a bold title label inside a horizontal stack, in a fixed hex colour and at a font size
 * chosen at construction. Setting TitleText rebuilds the content through Refresh.
 */
namespace RenbeRex.GaltaZa.Control
{
   
    using MasterDetail;
    using Xamarin.Forms;


    public class LabelDetail_Title : ContentView
    {
        public Label titleLabel { get; set; }
        int ValueFontSize { get; set; }
        public string TitleText {
            get { return titleLabel.Text; }
            set
            {
                titleLabel.Text = value;
                this.Refresh();

            }

        }
        /// <summary>
        /// titleLabel must exist before TitleText is set, and ValueFontSize must be stored first.
        /// The setter reads the label and calls Refresh, which applies the stored size.
        /// </summary>
        public LabelDetail_Title(string Title, string Name, ContentPage page,int FontSize)
        {
            titleLabel = new Label();
            ValueFontSize = FontSize;
            this.TitleText = Title;
            
                // Get_LabelText receives the page, the label, Name and the default title. The
                // Refresh that follows reapplies colour, weight and size but keeps whatever text
                // the label then holds.
                App.BL.Get_LabelText(page, titleLabel, Name, Title);
            this.Refresh();
        }

        /// <summary>
        /// Safe to call repeatedly: each call moves the same label into a freshly created
        /// horizontal stack.
        /// </summary>
        public void Refresh()
        {
            titleLabel.TextColor = Color.FromHex("#2F66AD");

            titleLabel.FontAttributes = FontAttributes.Bold;
            titleLabel.FontSize = ValueFontSize;
            titleLabel.Text = TitleText;
            var stackX = new StackLayout();
            stackX.Children.Add(titleLabel);
            Content = stackX;

            StackLayout stack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };

            stack.Children.Add(titleLabel);
            Content = stack;
        }

        private void TapFrmPreventivi_Tapped(object sender, System.EventArgs e)
        {
        }
    }
}
