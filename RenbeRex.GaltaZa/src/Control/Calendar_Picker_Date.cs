/*
 * Shows a month and year between previous and next buttons, and raises date_ with the first day of
 * the new month each time a button moves it. The two labels are the only stored state. Each click
 * parses their text, moves one month with a year wrap, writes the new values back and then builds
 * the date. The month appears without a leading zero and the year in full, with a backslash label
 * between them.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
    public class Calendar_Picker_Date : Frame
    {


        /// <summary>
        /// These labels hold the displayed month and year as text; the click handlers read them
        /// back with Convert.ToInt32, so they must stay numeric.
        /// </summary>
        private Label lblMese;
        private Label lblAnno;
        private StackLayout stc;
        public Calendar_Picker_Date(DateTime date)
        {
            var _mainLayout = this;
            stc = new StackLayout() { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };

            var buttonNext = new Button { Image = (FileImageSource)"ico_calendar_succ.png", BackgroundColor = Color.Transparent, InputTransparent = false };
            var buttonPrevious = new Button { Image = (FileImageSource)"ico_calendar_Precedente.png", BackgroundColor = Color.Transparent, InputTransparent = false };

            buttonNext.Clicked += ButtonAvanti_Clicked1;
            buttonPrevious.Clicked += ButtonIndietro_Clicked1;

            var Riddato = new List<int>();
            int AnnoMinimo = 2000;
            while (AnnoMinimo <= DateTime.Now.Year)
            {
                Riddato.Add(AnnoMinimo);
                AnnoMinimo++;
            }


            lblMese = new Label();
            lblAnno = new Label();
            lblAnno.FontAttributes = FontAttributes.Bold;
            lblMese.FontAttributes = FontAttributes.Bold;
            lblAnno.HorizontalOptions = LayoutOptions.Center;
            lblMese.HorizontalOptions = LayoutOptions.Center;
            lblAnno.VerticalOptions = LayoutOptions.Center;
            lblMese.VerticalOptions = LayoutOptions.Center;
            lblMese.FontSize = 15;
            lblAnno.FontSize = 15;
            lblMese.TextColor = Color.Black;
            lblAnno.TextColor = Color.Black;
            // Only the month and year of the constructor date are kept; its day is dropped.
            lblMese.Text = date.Month.ToString();
            lblAnno.Text = date.Year.ToString();

            stc.Children.Add(buttonPrevious);
            stc.Children.Add(lblMese);

            Label lblBarra = new Label()
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.Black,
                Text = " \\ "

            };
            stc.Children.Add(lblBarra);
            stc.Children.Add(lblAnno);
            stc.Children.Add(buttonNext);
            _mainLayout.HorizontalOptions = LayoutOptions.Fill;
            _mainLayout.VerticalOptions = LayoutOptions.Fill;
            _mainLayout.HasShadow = true;
            _mainLayout.OutlineColor = Color.Black;
            this.Padding = 0;
            _mainLayout.Content = stc;
        }

        /// <summary>
        /// Steps back one month; January wraps to December of the previous year, so 1 \ Y becomes
        /// 12 \ Y-1, and the labels are updated before the event is raised.
        /// </summary>
        private void ButtonIndietro_Clicked1(object sender, EventArgs e)
        {
            int anno = Convert.ToInt32(lblAnno.Text);
            int mese = Convert.ToInt32(lblMese.Text);
            if (mese != 1)
            {
                mese = mese - 1;
            }
            else
            {
                mese = 12;
                anno--;
            }
            lblAnno.Text = anno.ToString();
            lblMese.Text = mese.ToString();
            CreatedDateTime(anno, mese);
        }

        /// <summary>
        /// Steps forward one month; December wraps to January of the next year, so 12 \ Y becomes 1
        /// \ Y+1.
        /// </summary>
        private void ButtonAvanti_Clicked1(object sender, EventArgs e)
        {
            int anno = Convert.ToInt32(lblAnno.Text);
            int mese = Convert.ToInt32(lblMese.Text);
            if (mese != 12)
            {
                mese = mese + 1;
            }
            else
            {
                anno = anno + 1;
                mese = 1;
            }
            lblAnno.Text = anno.ToString();
            lblMese.Text = mese.ToString();
            CreatedDateTime(anno, mese);
        }

        /// <summary>
        /// The date is always day 1 of the shown month; the DateTime constructor throws if the year
        /// leaves the range 1 to 9999, and the event is raised only when it has subscribers.
        /// </summary>
        private void CreatedDateTime(int anno, int mese)
        {
            DateTime newDate = new DateTime(anno, mese, 1);
            if (date_ != null)
                this.date_(newDate);
        }

        /// <summary>
        /// Same backward step and January wrap as ButtonIndietro_Clicked1, written with compound
        /// assignment.
        /// </summary>
        private void ButtonIndietro_Clicked(object sender, EventArgs e)
        {
            int anno = Convert.ToInt32(lblAnno.Text);
            int mese = Convert.ToInt32(lblMese.Text);

            if (mese != 1)
            {
                mese -= 1;
            }
            else
            {
                mese = 12;
                anno -= 1;
            }
            lblAnno.Text = anno.ToString();
            lblMese.Text = mese.ToString();
            CreatedDateTime(anno, mese);
        }

        /// <summary>
        /// Same forward step and December wrap as ButtonAvanti_Clicked1, written with compound
        /// assignment.
        /// </summary>
        private void ButtonAvanti_Clicked(object sender, EventArgs e)
        {
            int anno = Convert.ToInt32(lblAnno.Text);
            int mese = Convert.ToInt32(lblMese.Text);

            if (mese != 12)
            {
                mese += 1;
            }
            else
            {
                anno += 1;
                mese = 1;
            }
            lblAnno.Text = anno.ToString();
            lblMese.Text = mese.ToString();
            CreatedDateTime(anno, mese);
        }


        /// <summary>
        /// Raised by CreatedDateTime with the first day of the month now shown.
        /// </summary>
        public event dateChanged date_;
    }
}
