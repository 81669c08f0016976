/*
 * A titled text field drawn as a bordered box: a bold title with a colon, then either a multi-line
 * Editor or a single-line Entry inside a padded StackLayout whose background shows as the border
 * colour, all above a thin gray bottom line. The Multiline flag chosen at construction decides
 * which of the two controls is created, and Text and KeyBoardType act on that one. Each text
 * change is forwarded to TextChange with the new text. The string-valued overloads chain to the
 * full constructor with multiline set to true. The constructor that takes a double only stores its
 * arguments and builds no controls.
 */
using RenbeRex.GaltaZa.Base;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
    public class TextBox : ContentView
	{
		Label titleLabel;

		public event OnChange TextChange;

		string v1;
		string v2;
		double value;
		Editor valueTxt;
		Entry valueTxtEntry;
		bool Multiline;
		public TextBox(string v1, double value, string v2, Color white)
		{
			this.v1 = v1;
			this.value = value;
			this.v2 = v2;
			this.white = white;
		}

		public Keyboard KeyBoardType
		{
			get => Multiline ? this.valueTxt.Keyboard : this.valueTxtEntry.Keyboard;
			set { if (Multiline) this.valueTxt.Keyboard = value; else this.valueTxtEntry.Keyboard = value; }
		}
		Color white;

		public TextBox(string Title, string Value, string Placeholder, Color BorderColor)
			: this(Title, Value, Placeholder, BorderColor, null, null, null)
		{
		}
		public TextBox(string Title, string Value, string Placeholder, Color BorderColor, int? height)
			: this(Title, Value, Placeholder, BorderColor, height, null)
		{
		}
		public TextBox(string Title, string Value, string Placeholder, Color BorderColor, int? height, int? width)
			: this(Title, Value, Placeholder, BorderColor, height, width, null)
		{
		}
		public TextBox(string Title, string Value, string Placeholder, Color BorderColor, int? height, int? width, double? fontSize)
			: this(Title, Value, Placeholder, BorderColor, height, width, fontSize, true)
		{
		}

		public TextBox(string Title, string Value, string Placeholder, Color BorderColor, int? height, int? width, double? fontSize, bool multiline)
		{
			Multiline = multiline;
			// Bordo's one-unit bottom padding over a #d7d7d7 background draws a thin gray line
			// under the whole control.
			StackLayout Bordo = new StackLayout() { Padding = new Thickness(0, 0, 0, 1), BackgroundColor = Color.FromHex("#d7d7d7") };


			titleLabel = new Label();
			// An empty title gets no colon and is left out of the layout below. A null title is
			// not equal to "" and becomes ":".
			if (Title != "")
				titleLabel.Text = Title + ":";
			else
				titleLabel.Text = "";

			titleLabel.FontAttributes = FontAttributes.Bold;

			titleLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Entry));

			titleLabel.TextColor = Color.Black;
			titleLabel.HorizontalTextAlignment = TextAlignment.Start;
			titleLabel.VerticalOptions = LayoutOptions.Center;

			StackLayout LayetBor = new StackLayout();
			LayetBor.Children.Add(titleLabel);

			// The one-unit padding lets BorderColor show around the input, which forms its border.
			StackLayout MyBorder = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = (Thickness)1,
				BackgroundColor = BorderColor
			};

			LayetBor.Children.Add(MyBorder);

			StackLayout MyPrincipale = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Vertical,
				VerticalOptions = LayoutOptions.Center,
				BackgroundColor = Color.White
			};

			if (Multiline)
			{
				valueTxt = new Editor()
				{
					Style = AppStyle.EditorStyle,
				};
				if (!fontSize.HasValue)
				{
					valueTxt.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
				}
				else
				{
					valueTxt.FontSize = fontSize.Value;
				}

				valueTxt.HorizontalOptions = LayoutOptions.FillAndExpand;
				valueTxt.Text = Value;
				// Removing the handler before adding it guarantees a single subscription to
				// ValueTxt_TextChanged.
				valueTxt.TextChanged -= ValueTxt_TextChanged;
				valueTxt.TextChanged += ValueTxt_TextChanged;

				MyBorder.Children.Add(valueTxt);
				// This keyboard is replaced if KeyBoardType is assigned later.
				valueTxt.Keyboard = Keyboard.Create(KeyboardFlags.All);
				valueTxt.VerticalOptions = LayoutOptions.Center;

				// Height is only a minimum for the Editor. The Entry branch ignores height, width
				// and fontSize.
				if (height.HasValue)
					valueTxt.MinimumHeightRequest = height.Value;

				valueTxt.HorizontalOptions = LayoutOptions.FillAndExpand;
				// This style replaces AppStyle.EditorStyle set at creation. Values assigned
				// locally, such as FontSize, still take precedence over it.
				valueTxt.Style = AppStyle.TextLoginStyle;
			}
			else
			{
				valueTxtEntry = new Entry();

				valueTxtEntry.Style = AppStyle.TextLoginStyle;
				valueTxtEntry.Text = Value;
				valueTxtEntry.TextChanged -= ValueTxt_TextChanged;
				valueTxtEntry.TextChanged += ValueTxt_TextChanged;
				MyBorder.Children.Add(valueTxtEntry);
			}

			titleLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
			titleLabel.LineBreakMode = LineBreakMode.NoWrap;

			// Any width turns the layout into a horizontal row with the title at the start and the
			// box beside it. The width itself is applied only to the Editor.
			if (width.HasValue)
			{
				titleLabel.HorizontalOptions = LayoutOptions.Start;
				MyPrincipale.Orientation = StackOrientation.Horizontal;

				if (Multiline)
				{
					valueTxt.WidthRequest = width.Value;
				}
			}

			if (Title != "")
				MyPrincipale.Children.Add(titleLabel);

			MyPrincipale.Children.Add(MyBorder);
			Bordo.Children.Add(MyPrincipale);
			this.Content = Bordo;
		}

		/// <summary>
		/// Forwards the new text for typing and for changes made through the Text setter alike, and
		/// does nothing when there is no subscriber.
		/// </summary>
		private void ValueTxt_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (TextChange != null)
				TextChange(e.NewTextValue);
		}

		public string Text
		{
			get
			{
				if (Multiline)
					return valueTxt.Text;
				else
					return valueTxtEntry.Text;
			}
			set
			{
				if (Multiline)
					valueTxt.Text = value;
				else
					valueTxtEntry.Text = value;
			}
		}
	}
}
