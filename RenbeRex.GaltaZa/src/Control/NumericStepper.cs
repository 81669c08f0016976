/*
 * A ContentView that keeps a numeric range, a current value and a background colour given at
 * construction. The constructor stores these four values and assigns no Content.
 */
using System;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
	public class NumericStepper : ContentView
	{
		Stepper txtQuantitàStepper;
		TextBox txtQuantità;
		LabelValue_Detail lblQuantità;

		/// <summary>
		/// Hides the inherited BackgroundColor with a privately set property, so the colour passed
		/// to the constructor is kept here and not applied to the base view's bindable
		/// BackgroundColor.
		/// </summary>
		new public Color BackgroundColor { get; private set; }
		public double Value { get; set; }
		public double Min { get; set; }
		public double Max { get; set; }
		public TabContent mainContent { get; set; }

		public NumericStepper(double min, double max, double value, Color bgcolor)
        {			
			Min = min;
			Value = value;
            Max = max;
			BackgroundColor = bgcolor;	
		}

        public void Refresh()
        {
            
        }

        void TxtQuantità_TextChange(string value)
		{
			try
			{
				txtQuantitàStepper.Value = Convert.ToDouble(value);
				Quantità_ValueChange();
			}
			catch
			{
			}
		}

		void Quantità_ValueChange()
		{
			var val = Value;			
		}
	}
}
