/*
 * Builds a time-clock screen: a DataOrario view, a row of toggles for a lunch pause and three
 * distance bands, and a pair of start-of-day and end-of-day buttons. Each user action calls a
 * client_TempiRisorsa method and then ValorizzaControlli. That method re-reads the last stamp and
 * the pause state from the client and sets button visibility and the pause check from them. A
 * toggle exists only if Get_EsisteParametriAttivita reported its parameter when the grid was
 * built, so the fields holding toggles may stay null. OnLoad also triggers ValorizzaControlli.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.MasterDetail;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_Timbrature : ContentPage, IPage
    {
        /// <summary>
        /// Created in ValorizzaGrigliaTipoTempi only when Get_EsisteParametriAttivita(null, true,
        /// null) is true. ValorizzaControlli sets its Checked under the same check, so both calls
        /// must give the same answer or the field is used while null.
        /// </summary>
        private RenbeRex.GaltaZa.BL.Control.ImageButton chkpausa;

        /// <summary>
        /// Band toggles for levels 1, 2 and 3, labelled "&lt; 30 km", "30-60 km" and "&gt;60 km".
        /// Each is null when its level check fails, which is why every tap handler null-checks the
        /// other two.
        /// </summary>
        private RenbeRex.GaltaZa.BL.Control.ImageButton chkTraferta_1;

        private RenbeRex.GaltaZa.BL.Control.ImageButton chkTraferta_2;

        private RenbeRex.GaltaZa.BL.Control.ImageButton chkTraferta_3;

        private Button btnInizia;

        private Button btnTermina;

        /// <summary>
        /// Last stamp for the selected user, refreshed on every ValorizzaControlli call; its
        /// TurnoIniziato decides which day button shows.
        /// </summary>
        private ZenteniaMobile.Model.Timbratura Attivita;

        public Page_Timbrature()
        {
            // InitializeComponent runs first; Init then assigns base.Content, so any Content set
            // by the XAML is replaced by the layout built there.
            this.InitializeComponent();
            this.Init();
        }

        public void Init()
        {
            base.Style = RenbeRex.GaltaZa.Control.AppStyle.PageStyle;
            this.Title = App.BL.Get_LabelText(this, "Title", "Timbrature");
            DataOrario dataOrario = new DataOrario();
            dataOrario.HorizontalOptions = LayoutOptions.FillAndExpand;
            dataOrario.VerticalOptions = LayoutOptions.FillAndExpand;
            dataOrario.Padding = new Thickness(5.0);
            // Both day buttons start visible; ValorizzaControlli decides which one shows once
            // OnLoad runs.
            this.btnInizia = new Button
            {
                Text = App.BL.Get_LabelText(this, RenbeRex.GaltaZa.Model.EnOperazioniTempi.Inizia.ToString(), "Inizia giornata"),
                BackgroundColor = Color.Green,
                BorderRadius = 8,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontSize = 19.0
            };
            this.btnInizia.Clicked -= new EventHandler(this.BtnInizia_Clicked);
            this.btnInizia.Clicked += new EventHandler(this.BtnInizia_Clicked);
            this.btnTermina = new Button
            {
                Text = App.BL.Get_LabelText(this, RenbeRex.GaltaZa.Model.EnOperazioniTempi.Termina.ToString(), "Fine giornata"),
                BackgroundColor = Color.Red,
                BorderRadius = 8,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontSize = 19.0
            };
            this.btnTermina.Clicked -= new EventHandler(this.BtnTermina_Clicked);
            this.btnTermina.Clicked += new EventHandler(this.BtnTermina_Clicked);
            // In the bottom row, StartAndExpand and EndAndExpand push Inizia to the left and
            // Termina to the right.
            StackLayout stackLayout = new StackLayout();
            stackLayout.Children.Add(this.btnInizia);
            stackLayout.Children.Add(this.btnTermina);
            stackLayout.Orientation = StackOrientation.Horizontal;
            stackLayout.BackgroundColor = Color.White;
            stackLayout.VerticalOptions = LayoutOptions.End;
            stackLayout.Padding = new Thickness(10.0, 0.0, 10.0, 10.0);
            stackLayout.Spacing = 0.0;
            StackLayout content = stackLayout;
            TastierinoNumerico tastierinoNumerico = new TastierinoNumerico();
            tastierinoNumerico.HorizontalOptions = LayoutOptions.FillAndExpand;
            tastierinoNumerico.VerticalOptions = LayoutOptions.Center;
            tastierinoNumerico.BackgroundColor = Color.White;
            tastierinoNumerico.Padding = 3.0;
            // Stack order from top to bottom: the DataOrario header, the toggle grid, then the
            // button row held in content.
            StackLayout mainLayout = new StackLayout();
            mainLayout.BackgroundColor = Color.White;
            mainLayout.Children.Add(dataOrario);
            mainLayout.Children.Add(this.ValorizzaGrigliaTipoTempi());
            mainLayout.Children.Add(content);
            mainLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            mainLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            mainLayout.Spacing = 0.0;
            StackLayout pageContent = mainLayout;
            base.Content = pageContent;
        }

        /// <summary>
        /// Syncs the page with the server state in two stages: first the day buttons from the last
        /// stamp, then the pause toggle, where an active pause hides both day buttons and overrides
        /// stage one. Trace: with TurnoIniziato true and pause true, stage one shows Termina, then
        /// stage two hides both buttons.
        /// </summary>
        public void ValorizzaControlli()
        {
            this.Attivita = App.BL.Client.client_TempiRisorsa.Get_UltimaTimbraturaInserita(App.BL.UtenteSelezionato);
            // With no stamp yet, only Inizia shows.
            if (this.Attivita != null)
            {
                // When TurnoIniziato has no value, visibility is left as the previous call set it.
                if (this.Attivita.TurnoIniziato.HasValue)
                {
                    if (this.Attivita.TurnoIniziato.Value)
                    {
                        this.btnTermina.IsVisible = true;
                        this.btnInizia.IsVisible = false;
                    }
                    else
                    {
                        this.btnTermina.IsVisible = false;
                        this.btnInizia.IsVisible = true;
                    }
                }
            }
            else
            {
                this.btnTermina.IsVisible = false;
                this.btnInizia.IsVisible = true;
            }
            // This is the same check that decides whether chkpausa is created. Inside this block
            // chkpausa is non-null only if the answer hasn't changed since the grid was built.
            if (App.BL.Client.client_TempiRisorsa.Get_EsisteParametriAttivita(null, true, null))
            {
                bool? statoPausa;
                // A null pause state is handled like "not in pause": the toggle is cleared and the
                // day buttons keep their stage-one visibility.
                if ((statoPausa = App.BL.Client.client_TempiRisorsa.Timbratura_StatoTurnoPausa()).HasValue)
                {
                    if (statoPausa.Value)
                    {
                        // While a pause is active, both day buttons are hidden until the pause
                        // toggle is cleared.
                        this.chkpausa.Checked = true;
                        this.btnInizia.IsVisible = false;
                        this.btnTermina.IsVisible = false;
                        return;
                    }
                    this.chkpausa.Checked = false;
                    return;
                }
                else
                {
                    this.chkpausa.Checked = false;
                }
            }
        }

        /// <summary>
        /// Builds a Grid with 4 columns and 3 rows. Column 0 of row 1 holds the pause toggle and
        /// columns 1 to 3 hold the distance bands. Empty labels fill rows 0 and 2 in every column,
        /// so all four columns exist and each toggle keeps its column even when others are absent.
        /// </summary>
        public View ValorizzaGrigliaTipoTempi()
        {
            if (App.BL.Client.client_TempiRisorsa.Get_EsisteParametriAttivita(null, true, null))
            {
                this.chkpausa = new RenbeRex.GaltaZa.BL.Control.ImageButton(new RenbeRex.GaltaZa.BL.Control.ImageButtonItem
                {
                    IconImageOff = "Ico_Pausa_Pranzo.png",
                    IconImage = "Ico_Pausa_Pranzo_on.png",
                    Text = "pausa"
                }, true);
                this.chkpausa.Tapped += new EventHandler<ImageButtonEventArgs>(this.Chkpausa_Tapped);
            }
            // The band numbers passed here (1, 2, 3) are the same levels the matching tap handler
            // later sends to Timbratura_SegnaTrasferta and Timbratura_EliminaTrasferta.
            if (App.BL.Client.client_TempiRisorsa.Get_EsisteParametriAttivita(1, null, null))
            {
                this.chkTraferta_1 = new RenbeRex.GaltaZa.BL.Control.ImageButton(new RenbeRex.GaltaZa.BL.Control.ImageButtonItem
                {
                    IconImageOff = "Ico_Timbratura_Transferimento.png",
                    IconImage = "Ico_Timbratura_Transferimento_on.png",
                    Text = "< 30 km"
                }, true);
                this.chkTraferta_1.Tapped += new EventHandler<ImageButtonEventArgs>(this.ChkTraferta_1_Tapped);
            }
            if (App.BL.Client.client_TempiRisorsa.Get_EsisteParametriAttivita(2, null, null))
            {
                this.chkTraferta_2 = new RenbeRex.GaltaZa.BL.Control.ImageButton(new RenbeRex.GaltaZa.BL.Control.ImageButtonItem
                {
                    IconImageOff = "Ico_Timbratura_Transferimento.png",
                    IconImage = "Ico_Timbratura_Transferimento_on.png",
                    Text = "30-60 km"
                }, true);
                this.chkTraferta_2.Tapped += new EventHandler<ImageButtonEventArgs>(this.ChkTraferta_2_Tapped);
            }
            if (App.BL.Client.client_TempiRisorsa.Get_EsisteParametriAttivita(3, null, null))
            {
                this.chkTraferta_3 = new RenbeRex.GaltaZa.BL.Control.ImageButton(new RenbeRex.GaltaZa.BL.Control.ImageButtonItem
                {
                    IconImageOff = "Ico_Timbratura_Transferimento.png",
                    IconImage = "Ico_Timbratura_Transferimento_on.png",
                    Text = ">60 km"
                }, true);
                this.chkTraferta_3.Tapped += new EventHandler<ImageButtonEventArgs>(this.ChkTraferta_3_Tapped);
            }
            Grid grid = new Grid();
            grid.Children.Add(new Label
            {
                Text = ""
            }, 0, 0);
            grid.Children.Add(new Label
            {
                Text = ""
            }, 1, 0);
            grid.Children.Add(new Label
            {
                Text = ""
            }, 2, 0);
            grid.Children.Add(new Label
            {
                Text = ""
            }, 3, 0);
            if (this.chkpausa != null)
            {
                grid.Children.Add(this.chkpausa, 0, 1);
            }
            if (this.chkTraferta_1 != null)
            {
                grid.Children.Add(this.chkTraferta_1, 1, 1);
            }
            if (this.chkTraferta_2 != null)
            {
                grid.Children.Add(this.chkTraferta_2, 2, 1);
            }
            if (this.chkTraferta_3 != null)
            {
                grid.Children.Add(this.chkTraferta_3, 3, 1);
            }
            grid.Children.Add(new Label
            {
                Text = ""
            }, 0, 2);
            grid.Children.Add(new Label
            {
                Text = ""
            }, 1, 2);
            grid.Children.Add(new Label
            {
                Text = ""
            }, 2, 2);
            grid.Children.Add(new Label
            {
                Text = ""
            }, 3, 2);
            return grid;
        }

        /// <summary>
        /// Band toggles are mutually exclusive. The tapped one flips and the other two are
        /// unchecked on screen. The tapped level is then marked or removed on the server, and the
        /// other two levels are always removed. Trace: band 1 is on and the user taps band 3,
        /// giving 3 checked, 1 cleared, SegnaTrasferta(3), EliminaTrasferta(1),
        /// EliminaTrasferta(2). Tapping 3 again calls EliminaTrasferta(3), (1) and (2), so no band
        /// remains.
        /// </summary>
        private void ChkTraferta_3_Tapped(object sender, ImageButtonEventArgs e)
        {
            this.chkTraferta_3.Checked = !this.chkTraferta_3.Checked;
            if (this.chkTraferta_2 != null)
            {
                this.chkTraferta_2.Checked = false;
            }
            if (this.chkTraferta_1 != null)
            {
                this.chkTraferta_1.Checked = false;
            }
            if (this.chkTraferta_3.Checked)
            {
                App.BL.Client.client_TempiRisorsa.Timbratura_SegnaTrasferta(3);
            }
            else
            {
                App.BL.Client.client_TempiRisorsa.Timbratura_EliminaTrasferta(3);
            }
            // The other levels are removed even when their toggles were never created, so no
            // second band stays marked from this page.
            App.BL.Client.client_TempiRisorsa.Timbratura_EliminaTrasferta(1);
            App.BL.Client.client_TempiRisorsa.Timbratura_EliminaTrasferta(2);
            // ValorizzaControlli doesn't read band state back, so the band checks are kept only by
            // these handlers.
            this.ValorizzaControlli();
        }

        /// <summary>
        /// Same steps as ChkTraferta_3_Tapped, with level 2 as the tapped band and levels 1 and 3
        /// removed.
        /// </summary>
        private void ChkTraferta_2_Tapped(object sender, ImageButtonEventArgs e)
        {
            this.chkTraferta_2.Checked = !this.chkTraferta_2.Checked;
            if (this.chkTraferta_3 != null)
            {
                this.chkTraferta_3.Checked = false;
            }
            if (this.chkTraferta_1 != null)
            {
                this.chkTraferta_1.Checked = false;
            }
            if (this.chkTraferta_2.Checked)
            {
                App.BL.Client.client_TempiRisorsa.Timbratura_SegnaTrasferta(2);
            }
            else
            {
                App.BL.Client.client_TempiRisorsa.Timbratura_EliminaTrasferta(2);
            }
            App.BL.Client.client_TempiRisorsa.Timbratura_EliminaTrasferta(1);
            App.BL.Client.client_TempiRisorsa.Timbratura_EliminaTrasferta(3);
            this.ValorizzaControlli();
        }

        /// <summary>
        /// Same steps for level 1, removing levels 2 and 3.
        /// </summary>
        private void ChkTraferta_1_Tapped(object sender, ImageButtonEventArgs e)
        {
            this.chkTraferta_1.Checked = !this.chkTraferta_1.Checked;
            if (this.chkTraferta_2 != null)
            {
                this.chkTraferta_2.Checked = false;
            }
            if (this.chkTraferta_3 != null)
            {
                this.chkTraferta_3.Checked = false;
            }
            if (this.chkTraferta_1.Checked)
            {
                App.BL.Client.client_TempiRisorsa.Timbratura_SegnaTrasferta(1);
            }
            else
            {
                App.BL.Client.client_TempiRisorsa.Timbratura_EliminaTrasferta(1);
            }
            App.BL.Client.client_TempiRisorsa.Timbratura_EliminaTrasferta(2);
            App.BL.Client.client_TempiRisorsa.Timbratura_EliminaTrasferta(3);
            this.ValorizzaControlli();
        }

        /// <summary>
        /// The checked state is flipped first and decides whether the pause begins or ends. The
        /// refresh then rewrites Checked from Timbratura_StatoTurnoPausa, so the server's answer
        /// wins if it differs.
        /// </summary>
        private void Chkpausa_Tapped(object sender, ImageButtonEventArgs e)
        {
            this.chkpausa.Checked = !this.chkpausa.Checked;
            if (this.chkpausa.Checked)
            {
                App.BL.Client.client_TempiRisorsa.Timbratura_InizioPausaPranzo();
            }
            else
            {
                App.BL.Client.client_TempiRisorsa.Timbratura_FinePausaPranzo();
            }
            this.ValorizzaControlli();
        }

        /// <summary>
        /// After the start stamp, the refresh reads the new last stamp; with TurnoIniziato true,
        /// Inizia hides and Termina appears.
        /// </summary>
        private void BtnInizia_Clicked(object sender, EventArgs e)
        {
            App.BL.Client.client_TempiRisorsa.Timbratura_InizioTurno();
            this.ValorizzaControlli();
        }

        /// <summary>
        /// After the end stamp, the refresh sets visibility from whatever TurnoIniziato the new
        /// last stamp carries.
        /// </summary>
        private void BtnTermina_Clicked(object sender, EventArgs e)
        {
            App.BL.Client.client_TempiRisorsa.Timbratura_FineTurno();
            this.ValorizzaControlli();
        }

        /// <summary>
        /// Forwards to OnLoad(bool), whose body refreshes the controls from the server.
        /// </summary>
        public void OnLoad()
        {
            this.OnLoad(true);
        }

        public void OnLoad(bool reload)
        {
            this.ValorizzaControlli();
        }
    }
}
