/*
 * Month calendar built on a Frame: a date picker sits above a grid with one cell per day of the
 * chosen month, laid out Monday to Sunday. Each reload builds a new Grid from DataSource, matching
 * entries to days by Giorno and passing any TotaleOre total into the cell. When the picker raises
 * date_, ChangedMonth fires first and then the grid is rebuilt for that date. Tapping a day cell
 * raises SelectedDay with that day's date.
 */
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
	public class Calendar: Frame
	{
		private Picker PickAnno;
		private Picker PickMese;
		private Grid Grid;
		private StackLayout StackSettingCalendar;
		private StackLayout StackCalendar;
        private StackLayout StackListTempi;
		Calendar_Picker_Date calendaDate;

		/// <summary>
		/// DataSource is assigned first because ReloadCalendar reads it below; a null list would
		/// throw at DataSource.Count.
		/// </summary>
		public Calendar(List<Calendar_DataSource> datasource)
		{
			this.DataSource = datasource;
			this.StackSettingCalendar = new StackLayout {HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.StartAndExpand };
			
			this.StackCalendar = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.StartAndExpand}; 

			this.StackListTempi = new StackLayout { HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.StartAndExpand };

			StackLayout Stack = new StackLayout { BackgroundColor = Color.Silver, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.StartAndExpand };


			// The picker and the first grid both start from the current date.
			this.calendaDate = new Calendar_Picker_Date(DateTime.Now);
			calendaDate.BackgroundColor = Color.White;
			this.StackSettingCalendar.Children.Add(calendaDate);

			this.ReloadCalendar(DateTime.Now);

			
			// ReloadCalendar has already filled StackCalendar, so adding it now shows the first
			// month immediately.
			this.StackSettingCalendar.Children.Add(StackCalendar);
			this.Content = StackSettingCalendar;
			// Subscribed only after the first build, so the initial grid does not raise
			// ChangedMonth.
			this.calendaDate.date_ += new dateChanged(CalendaDate_date_);


			this.HorizontalOptions = LayoutOptions.CenterAndExpand;
			this.VerticalOptions = LayoutOptions.CenterAndExpand;

			this.HasShadow = true;
			this.OutlineColor = Color.Black;
			this.Padding = new Thickness(1, 0, 1, 0);
		}

		public List<Calendar_DataSource> DataSource {get;set;}

		/// <summary>
		/// ChangedMonth is raised only when someone has subscribed to it. It runs before the
		/// reload, so a subscriber can replace DataSource and the grid is redrawn with the new
		/// data.
		/// </summary>
		private void CalendaDate_date_(DateTime day)
		{
			this.ChangedMonth?.Invoke(day, DataSource);
			this.ReloadCalendar(day);
		}

		public event SelectedDay SelectedDay;
		public event ChangedMonthevent ChangedMonth;

		private void ReloadCalendar(DateTime day)
		{
			Calendar_Cel_Day day_item = null;

			// A fresh Grid is built on every reload; the previous one is removed when
			// StackCalendar is cleared at the end.
			this.Grid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
			this.Grid.ColumnSpacing = 0;

			int anno = day.Year;
			int mese = day.Month;

			var data_mese = new DateTime(anno, mese, Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(anno, mese)));

			CultureInfo ourCultureinfo = CultureInfo.InvariantCulture;
			var giorno_corrente = ourCultureinfo.Calendar.GetDayOfMonth(data_mese);

			int GiorniMeseTotale = ourCultureinfo.Calendar.GetDaysInMonth(anno, mese);

			this.Grid.Padding = 0;
			this.Grid.RowSpacing = 0;

			// Row 0 holds the weekday headings, so day cells start at row 1.
			int riga = 1;

			for (int i = 1; i < GiorniMeseTotale + 1; i++)
			{
				var new_date = new DateTime(anno, mese, i);

				DayOfWeek giorno_della_settimana = ourCultureinfo.Calendar.GetDayOfWeek(new_date);

                if (DataSource.Count > 0)
                {

					// Compares whole DateTime values against a midnight date, so an entry whose
					// Giorno carries a time of day matches no cell. Only the first match is used.
					Calendar_DataSource dataID = DataSource.Where(M => M.Giorno == new_date.Date).FirstOrDefault();

					int totaleTempo = 0;
                    if (dataID != null && !string.IsNullOrEmpty(dataID.TotaleOre))
                    {
                        // TotaleOre must be a whole-number string; other text makes
                        // Convert.ToInt32 throw a FormatException. A missing entry or empty text
                        // leaves the total at 0.
                        totaleTempo = Convert.ToInt32(dataID.TotaleOre);

                    }

					day_item = new Calendar_Cel_Day(new_date, giorno_della_settimana, DataSource.Where(M => M.Giorno == new_date.Date).FirstOrDefault(), totaleTempo);

				} else {

						// With an empty DataSource, every cell gets no entry and a zero total.
						day_item = new Calendar_Cel_Day(new_date, giorno_della_settimana, null,0);
				
				}


				// Each heading text comes from App.BL.Get_LabelText with a key and a fallback
				// text.
				this.Grid.Children.Add(new Label { Text = App.BL.Get_LabelText(this, "Calendar_lunedi", "Lunedi"), TextColor = Color.Black, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center }, 0, 0 );
				this.Grid.Children.Add(new Label { Text = App.BL.Get_LabelText(this,"Calendar_Martedi", "Martedi"), TextColor = Color.Black, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center }, 1, 0);
				this.Grid.Children.Add(new Label { Text = App.BL.Get_LabelText(this, "Calendar_Mercoledi", "Mercoledi"), TextColor = Color.Black, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center }, 2, 0);
				this.Grid.Children.Add(new Label { Text = App.BL.Get_LabelText(this, "Calendar_Giovedi", "Giovedi"), TextColor = Color.Black, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center }, 3, 0);
				this.Grid.Children.Add(new Label { Text = App.BL.Get_LabelText(this, "Calendar_Venerdi", "Venerdi"), TextColor = Color.Black, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center }, 4, 0);
				this.Grid.Children.Add(new Label { Text = App.BL.Get_LabelText(this, "Calendar_Sabato","Sabato"), TextColor = Color.Black, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center }, 5, 0);
				this.Grid.Children.Add(new Label { Text = App.BL.Get_LabelText(this, "Calendar_Domenica", "Domenica"), TextColor = Color.Black, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center }, 6, 0);

				// The column comes from the weekday, and the row advances after each Sunday.
				// Example: if the 1st falls on a Wednesday, day 1 goes to column 2, row 1; day 5
				// (Sunday) to column 6, row 1; day 6 (Monday) to column 0, row 2.
				this.Grid.Children.Add(day_item, this.GetColum(giorno_della_settimana), riga);

				if (giorno_della_settimana == DayOfWeek.Sunday)
					riga++;

				// Removing the handler before adding it keeps it attached only once per cell.
				day_item.Tapped -= Day_Tapped;

				day_item.Tapped += Day_Tapped;

			}

			this.StackCalendar.Children.Clear();
			this.StackCalendar.Children.Add(this.Grid);
		}

		void Day_Tapped(object sender, Control_Cel_DayEventArgs e)
		{
			this.StackListTempi.Children.Clear();

			// Raised only when there is a subscriber; e.Item is the tapped day's date.
			if (this.SelectedDay != null)
			{
				this.SelectedDay(e.Item);
			}
		}

		/// <summary>
		/// Maps weekdays to Monday-first columns 0 to 6; the local named riga holds the column. Any
		/// value outside the seven named days returns 0.
		/// </summary>
		public int GetColum(DayOfWeek Week)
		{
			int riga = 0;
			switch (Week)
			{
				case DayOfWeek.Monday:

					riga = 0;

					break;
				case DayOfWeek.Tuesday:

					riga = 1;

					break;
				case DayOfWeek.Wednesday:

					riga = 2;

					break;
				case DayOfWeek.Thursday:

					riga = 3;

					break;
				case DayOfWeek.Friday:

					riga = 4;

					break;
				case DayOfWeek.Saturday:

					riga = 5;

					break;
				case DayOfWeek.Sunday:

					riga = 6;

					break;
			}

			return riga;
		}
	}


	/// <summary>
	/// Carries the tapped date in Item. The constructor sets only Item, so Item2 stays null and
	/// OldControl stays false unless the sender assigns them.
	/// </summary>
	public class Control_Cel_DayEventArgs : EventArgs
	{
		public DateTime Item { get; set; }
		public string Item2 { get; set; }
		public bool OldControl { get; set; }

		public Control_Cel_DayEventArgs(DateTime item)
		{
			this.Item = item;
		}
	}
}
