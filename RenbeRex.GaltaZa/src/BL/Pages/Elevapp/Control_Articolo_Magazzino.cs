/*
 * Builds a tappable card that shows a code, a description, an optional sub-description and an
 * optional quantity. The constructor stores its arguments and calls Refresh once, which builds the
 * layout and attaches one tap recognizer to both the control and its inner stack. On tap, the
 * Tapped event is raised a moment later through a one-shot timer, carrying the source object given
 * to the constructor.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
	public class Control_Articolo_Magazzino : StackLayout
	{

		private int BorderSize { get; set; }
		/// <summary>
		/// Opaque object handed back unchanged in the Tapped event arguments; the control never
		/// reads it itself.
		/// </summary>
		private object Source { get; set; }
		private StackLayout StackItem { get; set; }
		private string Codice { get; set; }
		private string Quantita { get; set; }
		private string Descrizione { get; set; }
		private string SubDescription { get; set; }

		public Control_Articolo_Magazzino(int borderSize, object source, string _Code,string _Desc,string subDescription,string _Quanti)
		{
			this.Source = source;
			this.BorderSize = borderSize;
			this.Codice = _Code;
			this.Descrizione = _Desc;
			this.Quantita = _Quanti;
			this.SubDescription = subDescription;
			Refresh();
		}

		private StackLayout Border;
		private Label LblQuantita;

		private void Refresh()
		{
			Border = new StackLayout
			{
				BackgroundColor = Color.Black,
				Spacing = 2,
				Padding = BorderSize,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

            var bgAbs = new AbsoluteLayout
            {
                BackgroundColor = Color.Green,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            AbsoluteLayout.SetLayoutFlags(bgAbs, AbsoluteLayoutFlags.All);

            Label lblCodice = new Label
			{
				BackgroundColor = Color.Transparent,
				Text = Codice,
				FontSize = 15,
				FontAttributes = FontAttributes.Bold,
				TextColor = Color.FromHex("#538552")
			};

			Label lblDescr = new Label
			{
				Text = Descrizione,
				BackgroundColor = Color.Transparent,
				TextColor = Color.FromHex("#538552")
			};

            Label lblSubDescr = new Label
            {
                Text = SubDescription,
                BackgroundColor = Color.Transparent,
                TextColor = Color.FromHex("#538552")
            };


            // The quantity label is created only for non-blank text, so LblQuantita stays null
            // when Quantita is null, empty or whitespace; the same test guards adding it below, so
            // the two checks must stay identical.
            if (!String.IsNullOrWhiteSpace(Quantita))
			{
				LblQuantita = new Label
				{
					BackgroundColor = Color.Transparent,
					Text = Quantita,
					TextColor = Color.FromHex("#538552")
                };
			}


			StackItem = new StackLayout
			{
				BackgroundColor = Color.White,
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children =
				{
                    lblCodice,
                    lblDescr

                }
			};

            // This check uses IsNullOrEmpty, so a whitespace-only sub-description still gets its
            // own row, unlike the quantity.
            if (!string.IsNullOrEmpty(SubDescription))
            {
                StackItem.Children.Add(lblSubDescr);
            }

            if (!String.IsNullOrWhiteSpace(Quantita))
			{
				StackItem.Children.Add(LblQuantita);
			}

			

			Border.Padding = new Thickness(2, 2);

			Border.Children.Add(StackItem);

			this.Spacing = 15;
			this.Children.Add(Border);

			var tap = new TapGestureRecognizer();
			tap.Tapped += (s, e) =>
			{
				// The delegate is copied when the tap happens, so a subscriber removed before the
				// timer fires still receives this invocation.
				var handler = Tapped;
				if (handler != null)
				{
					bool isLoading = false;

					// The invocation is delayed by 0.1 seconds through the device timer; every
					// branch returns false, so the timer fires once per tap.
					Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
					{

						// isLoading is local to this tap, so it only guards this one timer
						// callback; a second tap schedules its own invocation.
						if (!isLoading)
						{
							isLoading = true;
							// Exceptions thrown by subscribers are caught and dropped here, and
							// the timer still stops.
							try
							{
								handler(this, new Control_Articolo_MagazzinoArgs(this, this.Source));
								return false;
							}
							catch (Exception ex)
							{
								return false;
							}

						}
						else
						{
							return false;
						}
					});
				}

			};
			

			this.GestureRecognizers.Add(tap);
			// The same recognizer is added to the inner stack too, so taps landing on it raise the
			// event as well; StackItem was just set above, so the null check always passes here.
			if (this.StackItem != null) this.StackItem.GestureRecognizers.Add(tap);


		}
		public event EventHandler<Control_Articolo_MagazzinoArgs> Tapped;





	}
}
