/*
 * Displays a title/value pair on one horizontal line, optionally with a picture between them and
 * an edit icon after the value, and raises Tapped when the edit icon is touched. Every constructor
 * funnels into the seven-argument one. It creates the labels and optional images before the text
 * setters run, because each setter calls Refresh and Refresh reads all of them. Refresh rebuilds
 * Content and resets colours, alignment and wrapping, so outside changes to those do not last.
 * Font sizes are never touched, so sizes set by the NamedSize constructor survive later refreshes.
 */
namespace RenbeRex.GaltaZa.Control
{
   
    using BL.Control;
    using MasterDetail;
    using Xamarin.Forms;


    public class LabelValue_Detail : ContentView
    {
        /// <summary>
        /// Raised with no arguments, so the tap's data source is not forwarded to subscribers.
        /// </summary>
        public event ImageTapped_delegated Tapped;

        public Label titleLabel { get; set; }
        internal Image Immagine { private get; set; }
        public Label valueLabel { get; set; }
        private bool Edit { get; set; }
        public string ValueText
        {
            get { return this.valueLabel.Text; }
            set
            {

                this.valueLabel.Text = value;
                this.Refresh();

            }

        }
        public string TitleText
        {
            get { return this.titleLabel.Text; }
            set
            {
                this.titleLabel.Text = value;
                this.Refresh();

            }

        }

        public TappedImageIcon ImageEdit;
        public object Value { get; internal set; }
        /// <summary>
        /// The shortcut constructors forward a transparent bgColor, which the main constructor
        /// reads as "keep the value label's default background". All of them except the image
        /// variant also pass an empty image string, so no picture is added.
        /// </summary>
        public LabelValue_Detail(string Title, string Value, string Name, ContentPage page, bool Edit) : this(Title, Value, Name, page, Color.Transparent, Edit,"")
        {

        }
        public LabelValue_Detail(string Title, string Value, string Name, ContentPage page,string Image) : this(Title, Value, Name, page, Color.Transparent, false, Image)
        {

        }

        public LabelValue_Detail(string Title, string Value, string Name = null, ContentPage page = null) : this(Title, Value, Name, page, Color.Transparent, false,"")
        {

        }

        /// <summary>
        /// These sizes are applied after the chained constructor has already refreshed. They
        /// persist because Refresh never sets FontSize.
        /// </summary>
        public LabelValue_Detail(string Title, string Value, string Name, ContentPage page, NamedSize namedSizeTitle, NamedSize namedSizeValue) : this(Title, Value, Name, page, Color.Transparent, false,"")
        {
            this.titleLabel.FontSize = Device.GetNamedSize(namedSizeTitle, typeof(Label));
            this.valueLabel.FontSize = Device.GetNamedSize(namedSizeValue, typeof(Label));
        }

        public LabelValue_Detail(string Title, string Value, string Name, ContentPage page, Color bgColor) : this(Title, Value, Name, page, bgColor, false,"")
        {

        }

        public LabelValue_Detail(string Title, string Value, string Name, ContentPage page, Color bgColor, bool edit,string Image)
        {

            this.Edit = edit;
            this.titleLabel = new Label();
            this.valueLabel = new Label();
            // The edit icon must exist before the first Refresh, which appends it to the row
            // whenever Edit is true.
            if (this.Edit)
            {
                this.ImageEdit = new TappedImageIcon();
                this.ImageEdit.Source = "ico_edit.png";
                this.ImageEdit.OnTapped += new TappedStackLayout_delegate(this.Image_OnTapped);

            }
            this.Immagine = null;
            if (!string.IsNullOrEmpty(Image))
                this.Immagine = new Xamarin.Forms.Image() { Source = Image };

            // ValueText is set before TitleText, so the first Refresh runs while the title label
            // is still empty. The second setter call fills it in.
            this.ValueText = Value;
            this.TitleText = Title;
            if (page != null)
            {
                // Runs only when a page is given, with the original Title as the last argument.
                // Anything written to titleLabel here is kept by the following Refresh, which
                // copies the label's own text back onto it.
                App.BL.Get_LabelText(page, this.titleLabel, Name, Title);
            }
            if (bgColor != Color.Transparent)
            {
                this.valueLabel.BackgroundColor = bgColor;
            }
            this.Refresh();

        }

        private void Image_OnTapped(object dataSource)
        {
            if (this.Tapped != null)
                Tapped();
        }

        /// <summary>
        /// Row order on screen is: title (expanding, no wrap), optional picture, value
        /// (end-aligned, word-wrapped), then the optional edit icon.
        /// </summary>
        public void Refresh()
        {
            this.titleLabel.TextColor = AppStyle.List_LabelTitle_Font_Color;
            this.titleLabel.Text = this.TitleText;
            this.valueLabel.TextColor = AppStyle.List_LabelValue_Font_Color;
            this.valueLabel.Text = this.ValueText;
            StackLayout stackLayout = new StackLayout();
            stackLayout.Children.Add((View)this.titleLabel);
            stackLayout.Children.Add((View)this.valueLabel);
            this.Content = (View)stackLayout;
            this.titleLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            this.valueLabel.HorizontalOptions = LayoutOptions.End;
            this.valueLabel.VerticalTextAlignment = TextAlignment.Center;
            this.titleLabel.LineBreakMode = LineBreakMode.NoWrap;
            this.valueLabel.LineBreakMode = LineBreakMode.WordWrap;
            StackLayout Stack = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Stack.Children.Add(this.titleLabel);
            if (this.Immagine != null)
                Stack.Children.Add((View)this.Immagine);
            Stack.Children.Add((View)this.valueLabel);
            if (this.Edit)
                Stack.Children.Add((View)this.ImageEdit);
            this.Content = (View)Stack;
        }

        public delegate void ImageTapped_delegated();
    }
}
