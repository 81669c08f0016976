/*
 * A labelled switch row with an optional info icon: a bold label, a Switch inside a gray border,
 * and an info image that shows only when info text is given. Every constructor overload chains to
 * the five-argument one, which stores the page, info text and id and then builds the layout.
 * Toggling the switch raises changedvalue with the new state and IdControl. Tapping the info icon
 * shows the info text in an alert on the stored page and then raises OpenInfo.
 */
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.MasterDetail;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
    public class Switch_Info : ContentView
	{
		public delegate void OpenInfo_delegated();


		bool BoolSwitch { get; set; }
		string TxtInfo;

		Page Page;
		Label lblTesto;
		StackLayout StackBorder;
		StackLayout StackPrincipale;
		Switch Switch_;

		public bool IsToggled
		{
			get => Switch_.IsToggled;
			set
			{
				Switch_.IsToggled = value;
			}
		}

        public bool IsEnable
        {
			get => Switch_.IsEnabled; 
			set { Switch_.IsEnabled = value; }
		}

		public string IdControl { get; set; }


		public delegate void changedvalue_delegated(bool ResultSwitch, string ControlID);
		public Switch_Info(Page Mod,
						   string TextLabel,
						   string IdControl) : this(Mod, TextLabel, null, false, IdControl)
		{

		}

		public Switch_Info(Page Mod,
						   string TextLabel,
						   bool BoolxSwitch) : this(Mod, TextLabel, null, BoolxSwitch, null)
		{

		}
		public Switch_Info(Page Mod,
						   string TextLabel,
						   string TextInfo,
						   bool BoolxSwitch) : this(Mod, TextLabel, TextInfo, BoolxSwitch, null)
		{


		}


		public Switch_Info(Page Mod,
						   string TextLabel,
						   string TextInfo,
						   bool BoolxSwitch,
						   string idControl)
		{
			TxtInfo = TextInfo;
			Page = Mod;
			this.IdControl = idControl;
			BoolSwitch = BoolxSwitch;
			// A null id becomes "", so a newly built control reports "" rather than null as its
			// ControlID; for example, the (page, label, bool) overload passes null.
			if (IdControl == null)
			{
				IdControl = "";
			}

			StackPrincipale = new StackLayout()
			{
				BackgroundColor = Color.Transparent,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0, 0, 0, 1)
			};

			// The one-unit gray padding around the switch is what draws its border.
			StackBorder = new StackLayout()
			{
				BackgroundColor = Color.Gray,
				Spacing = 0,
				Padding = new Thickness(1, 1, 1, 1)
			};

			var StackSwInfo = new StackLayout()
			{

				Spacing = 0,
				Padding = new Thickness(1, 1, 1, 1)
			};

			lblTesto = new Label
			{
				Text = TextLabel,
				FontAttributes = FontAttributes.Bold,
				TextColor = Color.Black,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				FontSize = 15
			};

			StackPrincipale.Children.Add(lblTesto);

			TappedImageIcon Image = new TappedImageIcon()
			{
				HorizontalOptions = LayoutOptions.End,
				Source = "Ico_Info.png"
			};

			Image.OnTapped += Image_OnTapped;

			Switch_ = new Switch
			{
				HorizontalOptions = LayoutOptions.End
			};

			StackBorder.Children.Add(Switch_);

			StackPrincipale.Children.Add(StackBorder);

			// The initial state is set before the Toggled handler is attached, so building the
			// control does not raise changedvalue.
			Switch_.IsToggled = BoolSwitch;
			Switch_.Toggled += Switch__Toggled;

			StackSwInfo.Padding = new Thickness(6, 0, 6, 0);
			StackSwInfo.Children.Add(Image);

			StackPrincipale.Children.Add(StackSwInfo);

			// The icon is hidden by default and shown below only for non-empty TextInfo, because
			// the alert it opens would otherwise have no message.
			Image.IsVisible = false;

			try
			{
				Switch_.BackgroundColor = Color.White;
			}
			catch
			{
				try
				{
					Switch_.BackgroundColor = Color.White;
				}
				catch
				{
				}
			}

			if (!string.IsNullOrEmpty(TextInfo))
			{
				Image.IsVisible = true;
			}

			this.Content = StackPrincipale;

		}

		public event changedvalue_delegated changedvalue;
		private void Switch__Toggled(object sender, ToggledEventArgs e)
		{
			if (changedvalue != null)
				changedvalue(Switch_.IsToggled, this.IdControl);
		}


		private void Switch__PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (changedvalue != null)
			{
				changedvalue(Switch_.IsToggled, this.IdControl);
			}
		}


		public event OpenInfo_delegated OpenInfo;
		/// <summary>
		/// The alert's title and button text come from App.BL.Get_LabelText, keyed by page and
		/// label name. DisplayAlert is not awaited, so OpenInfo is raised as soon as the alert is
		/// requested, not after it is dismissed.
		/// </summary>
		private void Image_OnTapped(object dataSource)
		{
			Page.DisplayAlert(App.BL.Get_LabelText(Page, "Message_Info", "Info"),
							  TxtInfo,
							  App.BL.Get_LabelText(Page, "Message_Info_Cancel", "Cancel"));
			if (OpenInfo != null)
				OpenInfo();
		}
	}
}
