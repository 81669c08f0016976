/*
 * Draws one calendar day as a framed cell with the day number and, when a data source is given, a
 * total shown as hours and minutes. A tap is passed to Tapped subscribers on a short timer. After
 * that the cell turns orange, and the static oldControl field, shared by every cell, moves the
 * highlight from the last selected cell to this one. Today's cell starts highlighted and is stored
 * in oldControl, so the first tap on another cell clears it.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
    public class Calendar_Cel_Day : Frame
    {
        /// <summary>
        /// Last highlighted cell across all instances; a tap turns it white before highlighting the
        /// tapped cell.
        /// </summary>
        public static Calendar_Cel_Day oldControl { get; set; }

        public event EventHandler<Control_Cel_DayEventArgs> Tapped;

        public object DataSource { get; set; }
        public Calendar_Cel_Day(DateTime day, DayOfWeek _dayofWeek, Calendar_DataSource dataSource, int TotaleDay)
        {
            this.DataSource = dataSource;

            var _mainLayout = new StackLayout();
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;
            _mainLayout.Children.Add(new Label { Text = day.Day.ToString(), TextColor = Color.Black, FontAttributes = FontAttributes.Bold });
            _mainLayout.BackgroundColor = Color.White;


            var _mainLayout1 = new StackLayout() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(1, 1, 1, 1), BackgroundColor = Color.Transparent };
            if (dataSource != null)
            {
                // TotaleOre is read as minutes: "135" becomes 2 h 15 min and prints "02:15", while
                // hh shows only the hours within a day, so "1500" prints "01:00".
                var timept = TimeSpan.FromMinutes(Convert.ToDouble(dataSource.TotaleOre));
                var time = timept.ToString(@"hh\:mm");

                _mainLayout.Children.Add(new Label { Text = time, TextColor = Color.Blue, FontAttributes = FontAttributes.None, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.End });
            }
            // These later assignments override the options set above, so the frame ends up
            // StartAndExpand vertically.
            VerticalOptions = LayoutOptions.StartAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            if (day.Date == DateTime.Now.Date)
            {
                BackgroundColor = Color.FromHex("#FFA500");
                oldControl = this;
            }
            HeightRequest = 50;
            HasShadow = true;
            var _tap = new TapGestureRecognizer();
            _tap.Tapped += (s, e) =>
            {
                EventHandler<Control_Cel_DayEventArgs> handler = Tapped;
                if (handler != null)
                {
                    bool isLoading = false;
                    // The handler runs from a 0.1 s timer whose callback returns false on every
                    // path, so it fires once; if the handler throws, the highlight stays where it
                    // was.
                    Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
                    {
                        if (!isLoading)
                        {
                            isLoading = true;
                            try
                            {
                                // Subscribers are called before the highlight moves, so oldControl
                                // still holds the previous selection while they run.
                                handler(this, new Control_Cel_DayEventArgs(day));

                                if (oldControl != null && oldControl != this)
                                {
                                    oldControl.BackgroundColor = Color.White;
                                }

                                this.BackgroundColor = Color.FromHex("#FFA500");
                                oldControl = this;
                                return false;
                            }
                            catch (Exception ex)
                            {
                                return false;
                            }

                        }
                        return false;

                    });
                }
            };

            // The recognizer sits on the inner layout, which fills the frame apart from its 2-unit
            // padding.
            _mainLayout.GestureRecognizers.Add(_tap);
            this.Padding = 2;
            _mainLayout1.Children.Add(_mainLayout);
            this.Content = _mainLayout;
        }

       
        private void Control_Cel_Day_Unfocused(object sender, FocusEventArgs e)
        {
            this.BackgroundColor = Color.White;
        }

        private void Control_Cel_Day_Focused(object sender, FocusEventArgs e)
        {
       
        }



    }
}
