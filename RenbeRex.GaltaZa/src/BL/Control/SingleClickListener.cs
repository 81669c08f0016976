/*
 * Wraps a click action so the button is disabled while it runs: OnClick disables the button and
 * schedules the action on a one-shot timer, which re-enables the button whether the action returns
 * or throws.
 */
using System;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Control
{
    public class SingleClickListener
    {
        public Button _button;
        private bool hasClicked;

        private Action<object, EventArgs> _setOnClick;

        /// <summary>
        /// The button is disabled before the action runs and re-enabled after it finishes.
        /// </summary>
        public SingleClickListener(Action<object, EventArgs> setOnClick
            , Button button)
        {
            _button = button;
            _setOnClick = setOnClick;
        }

        public void OnClick(object v , EventArgs e)
        {
            _button.IsEnabled = false;

            if (!hasClicked)
            {
                bool isLoading = false;
                // Returning false from the callback stops the timer, so the action runs once per
                // click, 0.1 s later, after OnClick has returned.
                Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
                {
                    if (!isLoading)
                    {
                        isLoading = true;
                        try
                        {
                            _setOnClick.Invoke(v, e);
                            _button.IsEnabled = true;
                            return false;
                        }
                        catch (Exception ex)
                        {
                            // The exception is written to debug output and not rethrown.
                            System.Diagnostics.Debug.WriteLine(ex);
                            _button.IsEnabled = true;
                            return false;
                        }
                    }
                    return false;
                });
            }
        }
    }
}
