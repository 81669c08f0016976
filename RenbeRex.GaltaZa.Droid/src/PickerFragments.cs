using System;
using Android.App;
using Android.OS;
using Android.Widget;

namespace RenbeRex.GaltaZa.Droid
{
    /// <summary>
    /// Android's date picker, opened on today; the chosen date goes to the given action.
    /// </summary>
    public class DatePickerFragment : DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        public const string TAG = "X:DatePickerFragment";
        Action<DateTime> _dateSelectedHandler = delegate { };

        public static DatePickerFragment NewInstance(Action<DateTime> onDateSelected)
        {
            return new DatePickerFragment() { _dateSelectedHandler = onDateSelected };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            DateTime now = DateTime.Now;
            // The month of the Android picker counts from 0.
            return new DatePickerDialog(Activity, this, now.Year, now.Month - 1, now.Day);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            _dateSelectedHandler(new DateTime(year, monthOfYear + 1, dayOfMonth));
        }
    }

    /// <summary>
    /// Android's time picker (24 hours), opened on the current time; the chosen time goes to the
    /// given action.
    /// </summary>
    public class TimePickerFragment : DialogFragment, TimePickerDialog.IOnTimeSetListener
    {
        public const string TAG = "X:TimePickerFragment";
        Action<TimeSpan> _timeSelectedHandler = delegate { };

        public static TimePickerFragment NewInstance(Action<TimeSpan> onTimeSelected)
        {
            return new TimePickerFragment() { _timeSelectedHandler = onTimeSelected };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            DateTime now = DateTime.Now;
            return new TimePickerDialog(Activity, this, now.Hour, now.Minute, true);
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            _timeSelectedHandler(new TimeSpan(hourOfDay, minute, 0));
        }
    }
}
