/*
 * Shows a tappable title/value pair on one horizontal line and reports taps through onClick with
 * the DataSource object supplied at construction. Both labels share one TapGestureRecognizer, so
 * touching either raises the same callback. The text setters call Refresh, which rebuilds Content
 * and restyles both labels. It gives them a small font and a transparent background, keeps the
 * value blue and sets the title to the list title colour.
 */
namespace RenbeRex.GaltaZa.Control
{
  
    using MasterDetail;
    using Xamarin.Forms;


    public class LabelValue_Detail_link : ContentView
    {
        /// <summary>
        /// Invoked with DataSource rather than with this control. Nothing is raised when no handler
        /// is attached.
        /// </summary>
        public event callbackLink onClick;

        public object DataSource { get; set; }
        public Label titleLabel { get; set; }

        public Label valueLabel { get; set; }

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
        public Xamarin.Forms.LineBreakMode LabelLineBreakMode { get; set; }
        public LabelValue_Detail_link LblLink { get; private set; }
        /// <summary>
        /// Defaults the value label to tail truncation, so a long value is cut off at its end
        /// instead of wrapping.
        /// </summary>
        public LabelValue_Detail_link(string Title, string Value, string Name, ContentPage page, object dataSource) : this(Title, Value, Name, page, dataSource, LineBreakMode.TailTruncation)
        {

        }
        public LabelValue_Detail_link(string Title, string Value, string Name, ContentPage page, object dataSource, Xamarin.Forms.LineBreakMode LabelBreakMode)
        {
            // Stored first because the text setters below trigger Refresh, which applies
            // LabelLineBreakMode to the value label.
            this.LabelLineBreakMode = LabelBreakMode;
            this.titleLabel = new Label();
            this.valueLabel = new Label();
            this.ValueText = Value;
            this.TitleText = Title;
            // DataSource is read when the tap fires, not captured here, so assigning the property
            // later changes what onClick receives.
            this.DataSource = dataSource;
            if (page != null)
            {
                App.BL.Get_LabelText(page, titleLabel, Name, Title);
            }

            var myTapGestureRecognizer = new TapGestureRecognizer();
            myTapGestureRecognizer.Tapped += (s, e) =>
            {
                if (onClick != null)
                    onClick(this.DataSource);
            };
            // Recognizers are attached once here and stay in place across Refresh, which only
            // moves the labels into new layouts.
            this.titleLabel.GestureRecognizers.Add(myTapGestureRecognizer);
            this.valueLabel.GestureRecognizers.Add(myTapGestureRecognizer);
            this.Refresh();
        }

        public void Refresh()
        {
            valueLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            valueLabel.TextColor = Color.Blue;
            this.valueLabel.Text = this.ValueText;
            titleLabel.TextColor = Color.Blue;
            titleLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            titleLabel.BackgroundColor = Color.Transparent;
            valueLabel.BackgroundColor = Color.Transparent;
            // Overrides the blue set just above, so only the value label stays blue.
            this.titleLabel.TextColor = AppStyle.List_LabelTitle_Font_Color;
            StackLayout stackLayout = new StackLayout();
            stackLayout.Children.Add((View)this.titleLabel);
            stackLayout.Children.Add((View)this.valueLabel);
            this.Content = (View)stackLayout;
            this.titleLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            this.valueLabel.HorizontalOptions = LayoutOptions.End;
            this.titleLabel.LineBreakMode = LineBreakMode.WordWrap;
            this.valueLabel.LineBreakMode = this.LabelLineBreakMode;
            StackLayout Stack = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Stack.Children.Add(this.titleLabel);
            Stack.Children.Add((View)this.valueLabel);
            this.Content = (View)Stack;
        }
    }
}
