/*
 * Renders a tappable tile: an icon with a hidden spinner over it, a bold caption taken from the
 * item, and optional title and value labels, stacked vertically. Refresh rebuilds the whole visual
 * tree and replaces Content. It runs at construction and on every TitleText or ValueText change,
 * so iconImage is a new object after each call. In check mode, Checked swaps the icon between the
 * item's on and off images and copies the state into Item. When a tap has subscribers, the tile is
 * disabled and the spinner shown, then the handlers run from a one-shot timer and the tile is
 * restored whether they succeed or throw.
 */
using System;
using RenbeRex.GaltaZa.MasterDetail;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Control
{
    public class ImageButton : ContentView
    {
        public ImageButtonItem Item;
        public event EventHandler<ImageButtonEventArgs> Tapped;

        public Object DataSource { get; set; }
		public Object DataSource2 { get; set; }
		public Object DataSource3 { get; set; }
		public Label titleLabel { get; set; }
        public Label valueLabel { get; set; }
        public Image iconImage { get; set; }
        /// <summary>
        /// This is the backing value for Checked, but writing it directly skips the icon swap and
        /// leaves Item.Checked unchanged.
        /// </summary>
        public bool _checked { get; set; }

        /// <summary>
        /// Setting the text rebuilds the view, and the label is only placed in it when the text is
        /// non-empty.
        /// </summary>
        public string ValueText
        {
            get { return valueLabel.Text; }
            set
            {
                valueLabel.Text = value;
                Refresh();
            }
        }
        public string TitleText
        {
            get { return titleLabel.Text; }
            set
            {
                titleLabel.Text = value;
                Refresh();
            }
        }
        /// <summary>
        /// When IsCheckedBotton is false, the assigned value is ignored and the icon always shows
        /// Item.IconImage.
        /// </summary>
        public bool Checked
        {
            get { return _checked; }
            set
            {
				if (IsCheckedBotton)
				{
					_checked = value;
					Item.Checked = value;
					if (_checked)
						iconImage.Source = App.FileImageSource(Item.IconImage);
					else
						iconImage.Source = App.FileImageSource(Item.IconImageOff);
				}
				else
				{
					iconImage.Source = App.FileImageSource(Item.IconImage);
				}
            }
        }

        public ImageButton(ImageButtonItem item)
            : this(item, false)
        { }

        /// <summary>
        /// The flag and Item are set before Refresh because Refresh reads Item and the Checked
        /// setter reads IsCheckedBotton. Both labels must exist before Refresh reads their Text.
        /// </summary>
        public ImageButton(ImageButtonItem item, bool isCheckedBotton)
        {
            IsCheckedBotton = isCheckedBotton;
            Item = item;
            valueLabel = new Label();
            titleLabel = new Label();
			Refresh();
        }
        public bool IsCheckedBotton { get; set; }
        /// <summary>
        /// Each call builds a new layout with a new tap recognizer, so only the newest tree
        /// responds to taps.
        /// </summary>
        public void Refresh()
        {
            var itemContentMenu = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Vertical,
                Padding = 0.0,
                VerticalOptions = LayoutOptions.StartAndExpand,
            };

			ActivityIndicator LoadingIndicator = new ActivityIndicator
			{
				IsEnabled = false,
				IsRunning = false,
				IsVisible = false,
				Color = Color.Red,
				BackgroundColor = Color.Gray,
				Opacity = 0.6,
			};

            AbsoluteLayout iconLayout = new AbsoluteLayout();

            iconImage = new Image
            {
                Aspect = Aspect.Fill,
                BackgroundColor = Item.BackgroundColor,
                HeightRequest = 40,
                WidthRequest = 40,
                HorizontalOptions = LayoutOptions.Center
            };
            // This must follow creation of iconImage, because the Checked setter writes
            // iconImage.Source.
            Checked = Item.Checked;
			LoadingIndicator.HorizontalOptions =  LayoutOptions.CenterAndExpand;
			LoadingIndicator.VerticalOptions = LayoutOptions.CenterAndExpand;
			LoadingIndicator.HeightRequest = 40;
			LoadingIndicator.WidthRequest = 40;

			iconLayout.Children.Add(iconImage);
			iconLayout.Children.Add(LoadingIndicator);
            // Forces the stack to lay out again whenever the icon's size changes.
            iconImage.SizeChanged += (sender, e) =>
            {
                itemContentMenu.ForceLayout();
            };


            Label mainLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = Item.Text,
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                WidthRequest = 200,
                FontFamily = Device.OnPlatform("AvenirNextCondensed-Bold", "sans-serif-condensed", null),
            };


			StackLayout stack = new StackLayout(){ HorizontalOptions = LayoutOptions.Center};
			stack.Children.Add (iconLayout);
			itemContentMenu.Children.Add(stack);
			itemContentMenu.Children.Add(mainLabel);
			// For example, an empty TitleText leaves titleLabel out of the rebuilt stack.
			if (!string.IsNullOrEmpty(titleLabel.Text))
				itemContentMenu.Children.Add(titleLabel);
			if (!string.IsNullOrEmpty(valueLabel.Text))
				itemContentMenu.Children.Add(valueLabel);



            var singleTapGesture = new TapGestureRecognizer();
            singleTapGesture.Tapped += (s, e) =>
                {
                    // The subscriber list is copied once, so changes after the tap don't affect
                    // this call. With no subscribers, the tile is not disabled.
                    var handler = Tapped;
                    if (handler != null)
                    {
						  itemContentMenu.IsEnabled = false;
						  LoadingIndicator.IsEnabled = true;
						  LoadingIndicator.IsRunning = true;
						  LoadingIndicator.IsVisible = true;
						
						// Guards the timer callback so the handlers run at most once per tap.
						bool isLoading = false;
						// Running the handlers 0.1 seconds later gives the spinner a chance to
						// appear first.
						Device.StartTimer (TimeSpan.FromSeconds (0.1), () => { 
							if(!isLoading)
							{
								isLoading = true;
								try
								{
									handler(this , new ImageButtonEventArgs(Item));
									itemContentMenu.IsEnabled = true;
									LoadingIndicator.IsEnabled = false;
									LoadingIndicator.IsRunning = false;
									LoadingIndicator.IsVisible = false;
									// Returning false stops the timer after this single run.
									return false;
								}
								catch (Exception)
								{
									itemContentMenu.IsEnabled = true;
									LoadingIndicator.IsEnabled = false;
									LoadingIndicator.IsRunning = false;
									LoadingIndicator.IsVisible = false;
									return false;
								}
							}
							return false;
						});
                    }
                };
            itemContentMenu.GestureRecognizers.Add(singleTapGesture);

            Content = itemContentMenu;
        }
    }
}
