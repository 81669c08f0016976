/*
 * Shows a modal form where the user picks a reading period and a year for four processing types:
 * monthly, even bimonthly, odd bimonthly and quarterly. OnInit shows a loading view. OnLoad then
 * builds four period pickers and four year pickers, lays them out in a grid, and prefills them
 * from the parameters returned by ConvertiParametri. A type that already has a parameter has both
 * of its pickers locked. When OK is pressed, each type's choice is saved as a "year|period" device
 * parameter, and the modal closes with true if at least one pair was set.
 */
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.ElevApp.Model;
using ImageCircle.Forms.Plugin.Abstractions;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Button = Xamarin.Forms.Button;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.Base;


namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_SceltaPeriodo : ContentPage, GaltaZa.Base.IPageModal, GaltaZa.Base.IPage
    {

        /// <summary>
        /// Period pickers, one per processing type. Each one's list comes from Lista_PeriodiLettura
        /// for its own type, and BtnOk_Clicked reads its SelectedValue.
        /// </summary>
        Control.TextBoxSearch ddlPeriodoMensile;
        Control.TextBoxSearch ddlPeriodoBimestralePari;
        Control.TextBoxSearch ddlPeriodoBimestraleDispari;
        Control.TextBoxSearch ddlPeriodoTrimestrale;


        /// <summary>
        /// Year pickers, paired one to one with the period pickers above. All four share the single
        /// list returned by Lista_RangeAnni.
        /// </summary>
        Control.TextBoxSearch ddlAnnoPeriodoMensile;
        Control.TextBoxSearch ddlAnnoPeriodoBimestralePari;
        Control.TextBoxSearch ddlAnnoPeriodoBimestraleDispari;
        Control.TextBoxSearch ddlAnnoPeriodoTrimestrale;


        public Control.Chiamata_Menu menu { get; set; }


        /// <summary>
        /// Modal host used by both buttons to close the page. Both handlers dereference it, so it
        /// must be assigned before OK or Annulla can be pressed.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        public ModalPage pageConfirmNFC { get; set; }


        /// <summary>
        /// With reload true, the pickers and grid are built straight away. With false, nothing past
        /// InitializeComponent runs until OnLoad is called.
        /// </summary>
        public Page_SceltaPeriodo(bool reload)
        {
            this.InitializeComponent();

            if (reload)
            {
                this.OnLoad(true);
            }
        }


        /// <summary>
        /// Sets the page style and title, then puts a single child from RootPage.InitLoading into
        /// the scroll area. OnLoad later clears that child and replaces the content.
        /// </summary>
        public void OnInit()
        {
            this.Style = Control.AppStyle.PageStyle;
            // The "Title" key is looked up for this page, with "Calcolo Lettura" passed as the
            // third argument.
            this.Title = App.BL.Get_LabelText(this, "Title", "Calcolo Lettura");

            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;
            this.scrollContent.Content = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                            {
                                RootPage.InitLoading()
                            }
            };
        }

        /// <summary>
        /// Parameterless form needed by the page contract; it always forwards true.
        /// </summary>
        public void OnLoad()
        {
            this.OnLoad(true);
        }
        /// <summary>
        /// The reload flag is not read; every call rebuilds all eight pickers, re-subscribes their
        /// handlers and replaces the whole scroll content.
        /// </summary>
        public void OnLoad(bool reload)
        {

            // Each period picker gets its list from a separate Lista_PeriodiLettura call for its
            // own type, so the four lists can differ. Its selectedItem event is wired to a handler
            // that mirrors the chosen text.
            this.ddlPeriodoMensile = new Control.TextBoxSearch(true, "", "", "popupPeriodo", App.BL.Get_LabelText(this, "PeriodoTitle", "Selezionare il periodo"), false, App.BL.Client.client_LettureIdriche.Lista_PeriodiLettura(LettureIdriche_EnTipoElaborazione.MensileSettimana));
            this.ddlPeriodoMensile.selectedItem += DdlPeriodoMensile_selectedItem;

            this.ddlPeriodoBimestralePari = new Control.TextBoxSearch(true, "", "", "popupPeriodo", App.BL.Get_LabelText(this, "PeriodoTitle", "Selezionare il periodo"), false, App.BL.Client.client_LettureIdriche.Lista_PeriodiLettura(LettureIdriche_EnTipoElaborazione.BimestralePari));
            this.ddlPeriodoBimestralePari.selectedItem += DdlPeriodoBimestralePari_selectedItem;

            this.ddlPeriodoBimestraleDispari = new Control.TextBoxSearch(true, "", "", "popupPeriodo", App.BL.Get_LabelText(this, "PeriodoTitle", "Selezionare il periodo"), false, App.BL.Client.client_LettureIdriche.Lista_PeriodiLettura(LettureIdriche_EnTipoElaborazione.BimestraleDispari));
            this.ddlPeriodoBimestraleDispari.selectedItem += DdlPeriodoBimestraleDispari_selectedItem;

            this.ddlPeriodoTrimestrale = new Control.TextBoxSearch(true, "", "", "popupPeriodo", App.BL.Get_LabelText(this, "PeriodoTitle", "Selezionare il periodo"), false, App.BL.Client.client_LettureIdriche.Lista_PeriodiLettura(LettureIdriche_EnTipoElaborazione.Trimestrale));
            this.ddlPeriodoTrimestrale.selectedItem += DdlPeriodoTrimestrale_selectedItem;


            // Fetched once and passed to all four year pickers. It is also searched for the
            // current year and for any saved year further down.
            var ddlAnnoPeriodo = App.BL.Client.client_LettureIdriche.Lista_RangeAnni();

            this.ddlAnnoPeriodoMensile = new Control.TextBoxSearch(true, "", "", "popupAnnoPeriodo", App.BL.Get_LabelText(this, "AnnoPeriodoTitle", "Selezionare l'anno"), false, ddlAnnoPeriodo);
            this.ddlAnnoPeriodoMensile.selectedItem += DdlAnnoPeriodoMensile_selectedItem;

            this.ddlAnnoPeriodoBimestralePari = new Control.TextBoxSearch(true, "", "", "popupAnnoPeriodo", App.BL.Get_LabelText(this, "AnnoPeriodoTitle", "Selezionare l'anno"), false, ddlAnnoPeriodo);
            this.ddlAnnoPeriodoBimestralePari.selectedItem += DdlAnnoPeriodoBimestralePari_selectedItem;

            this.ddlAnnoPeriodoBimestraleDispari = new Control.TextBoxSearch(true, "", "", "popupAnnoPeriodo", App.BL.Get_LabelText(this, "AnnoPeriodoTitle", "Selezionare l'anno"), false, ddlAnnoPeriodo);
            this.ddlAnnoPeriodoBimestraleDispari.selectedItem += DdlAnnoPeriodoBimestraleDispari_selectedItem;

            this.ddlAnnoPeriodoTrimestrale = new Control.TextBoxSearch(true, "", "", "popupAnnoPeriodo", App.BL.Get_LabelText(this, "AnnoPeriodoTitle", "Selezionare l'anno"), false, ddlAnnoPeriodo);
            this.ddlAnnoPeriodoTrimestrale.selectedItem += DdlAnnoPeriodoTrimestrale_selectedItem;


            // Saved period settings, at most one used per processing type (FirstOrDefault below).
            // A type with an entry gets its pickers prefilled and locked; a type without one stays
            // editable.
            var paramPeriodi = App.BL.Client.client_LettureIdriche.ConvertiParametri();


            var Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // Column 0 holds the type label, column 1 the period picker and column 2 the year
            // picker. Row 0 is the header, and rows 1 to 4 are fixed per type, so row order does
            // not depend on enum order.
            var lytTable = new Grid();


            lytTable.Children.Add(new Label()
            {
                Text = "Tipologia elab.",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            }, 0, 0);

            lytTable.Children.Add(new Label()
            {
                Text = "Periodo da rilevare",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            }, 1, 0);

            lytTable.Children.Add(new Label()
            {
                Text = "Anno da rilevare",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            }, 2, 0);

            // Finds the year-list item whose Value equals the current year as text, for example
            // "2024". It is used as the default year for any type with no saved parameter.
            PageSearch_ListItem AnnoCorrente = ddlAnnoPeriodo.Where(M => M.Value == DateTime.Now.Year.ToString()).FirstOrDefault();

            
            // Walks every value of the enum. Only the four cases that build a row add anything;
            // MensileGiorno, QuadrimestraleAG and any value without a case add nothing to the
            // grid.
            foreach (LettureIdriche_EnTipoElaborazione itemEn in Enum.GetValues(typeof(LettureIdriche_EnTipoElaborazione)))
            {
                switch (itemEn)
                {
                    case LettureIdriche_EnTipoElaborazione.MensileSettimana:
                        lytTable.Children.Add(new Label()
                        {
                            Text = "Mensile",
                            TextColor = Color.Black
                        }, 0, 1);

                        lytTable.Children.Add(this.ddlPeriodoMensile, 1, 1);
                        lytTable.Children.Add(this.ddlAnnoPeriodoMensile, 2, 1);

                        // Picks the first saved parameter whose TipoElaborazione matches this
                        // row's type.
                        LettureIdriche_PeriodoElaborazione paramMensile = paramPeriodi.Where(M => M.TipoElaborazione == itemEn).FirstOrDefault();
                        // When a parameter exists, its Periodo and Anno are turned into strings
                        // and matched against item Values to select the items. SelectedValue must
                        // be assigned before Text, because Text is copied from it. Both pickers
                        // are then disabled, but their SelectedValue stays set, so OK saves this
                        // same pair again.
                        if(paramMensile != null)
                        {
                            this.ddlPeriodoMensile.SelectedValue = App.BL.Client.client_LettureIdriche.Lista_PeriodiLettura(itemEn).Where(M => M.Value == paramMensile.Periodo.ToString()).FirstOrDefault();
                            this.ddlPeriodoMensile.Text = this.ddlPeriodoMensile.SelectedValue.Text;
                            this.ddlPeriodoMensile.IsEnabled = false;


                            this.ddlAnnoPeriodoMensile.SelectedValue = ddlAnnoPeriodo.Where(M => M.Value == paramMensile.Anno.ToString()).FirstOrDefault();
                            this.ddlAnnoPeriodoMensile.Text = this.ddlAnnoPeriodoMensile.SelectedValue.Text;
                            this.ddlAnnoPeriodoMensile.IsEnabled = false;
                        }
                        else
                        {
                            this.ddlAnnoPeriodoMensile.Text = AnnoCorrente.Text;
                            this.ddlAnnoPeriodoMensile.SelectedValue = AnnoCorrente;
                        }
                        break;
                    // Same pattern as the monthly row: grid row 2, parameters matched on
                    // BimestralePari, and locked when found.
                    case LettureIdriche_EnTipoElaborazione.BimestralePari:
                        
                        lytTable.Children.Add(new Label()
                        {
                            Text = "Bimestrale Pari",
                            TextColor = Color.Black
                        }, 0, 2);

                        lytTable.Children.Add(this.ddlPeriodoBimestralePari, 1, 2);
                        lytTable.Children.Add(this.ddlAnnoPeriodoBimestralePari, 2, 2);


                        LettureIdriche_PeriodoElaborazione paramBimestralePari = paramPeriodi.Where(M => M.TipoElaborazione == itemEn).FirstOrDefault();
                        if (paramBimestralePari != null)
                        {
                            this.ddlPeriodoBimestralePari.SelectedValue = App.BL.Client.client_LettureIdriche.Lista_PeriodiLettura(itemEn).Where(M => M.Value == paramBimestralePari.Periodo.ToString()).FirstOrDefault();
                            this.ddlPeriodoBimestralePari.Text = this.ddlPeriodoBimestralePari.SelectedValue.Text;
                            this.ddlPeriodoBimestralePari.IsEnabled = false;

                            this.ddlAnnoPeriodoBimestralePari.SelectedValue = ddlAnnoPeriodo.Where(M => M.Value == paramBimestralePari.Anno.ToString()).FirstOrDefault();
                            this.ddlAnnoPeriodoBimestralePari.Text = this.ddlAnnoPeriodoBimestralePari.SelectedValue.Text;
                            this.ddlAnnoPeriodoBimestralePari.IsEnabled = false;
                        }
                        else
                        {
                            this.ddlAnnoPeriodoBimestralePari.Text = AnnoCorrente.Text;
                            this.ddlAnnoPeriodoBimestralePari.SelectedValue = AnnoCorrente;
                        }

                        break;
                    // Same pattern on grid row 3 for BimestraleDispari.
                    case LettureIdriche_EnTipoElaborazione.BimestraleDispari:
                        lytTable.Children.Add(new Label()
                        {
                            Text = "Bimestrale Dispari",
                            TextColor = Color.Black
                        }, 0, 3);

                        lytTable.Children.Add(this.ddlPeriodoBimestraleDispari, 1, 3);
                        lytTable.Children.Add(this.ddlAnnoPeriodoBimestraleDispari, 2, 3);

                        LettureIdriche_PeriodoElaborazione paramBimestraleDispari = paramPeriodi.Where(M => M.TipoElaborazione == itemEn).FirstOrDefault();
                        if (paramBimestraleDispari != null)
                        {
                            this.ddlPeriodoBimestraleDispari.SelectedValue = App.BL.Client.client_LettureIdriche.Lista_PeriodiLettura(itemEn).Where(M => M.Value == paramBimestraleDispari.Periodo.ToString()).FirstOrDefault();
                            this.ddlPeriodoBimestraleDispari.Text = this.ddlPeriodoBimestraleDispari.SelectedValue.Text;
                            this.ddlPeriodoBimestraleDispari.IsEnabled = false;

                            this.ddlAnnoPeriodoBimestraleDispari.SelectedValue = ddlAnnoPeriodo.Where(M => M.Value == paramBimestraleDispari.Anno.ToString()).FirstOrDefault();
                            this.ddlAnnoPeriodoBimestraleDispari.Text = this.ddlAnnoPeriodoBimestraleDispari.SelectedValue.Text;
                            this.ddlAnnoPeriodoBimestraleDispari.IsEnabled = false;
                        }
                        else
                        {
                            this.ddlAnnoPeriodoBimestraleDispari.Text = AnnoCorrente.Text;
                            this.ddlAnnoPeriodoBimestraleDispari.SelectedValue = AnnoCorrente;
                        }
                        break;
                    // Same pattern on grid row 4 for Trimestrale. This is the last row the grid
                    // receives.
                    case LettureIdriche_EnTipoElaborazione.Trimestrale:
                        lytTable.Children.Add(new Label()
                        {
                            Text = "Trimestrale",
                            TextColor = Color.Black
                        }, 0, 4);

                        lytTable.Children.Add(this.ddlPeriodoTrimestrale, 1, 4);
                        lytTable.Children.Add(this.ddlAnnoPeriodoTrimestrale, 2, 4);

                        LettureIdriche_PeriodoElaborazione paramTrimestrale = paramPeriodi.Where(M => M.TipoElaborazione == itemEn).FirstOrDefault();
                        if (paramTrimestrale != null)
                        {
                            this.ddlPeriodoTrimestrale.SelectedValue = App.BL.Client.client_LettureIdriche.Lista_PeriodiLettura(itemEn).Where(M => M.Value == paramTrimestrale.Periodo.ToString()).FirstOrDefault();
                            this.ddlPeriodoTrimestrale.Text = this.ddlPeriodoTrimestrale.SelectedValue.Text;
                            this.ddlPeriodoTrimestrale.IsEnabled = false;

                            this.ddlAnnoPeriodoTrimestrale.SelectedValue = ddlAnnoPeriodo.Where(M => M.Value == paramTrimestrale.Anno.ToString()).FirstOrDefault();
                            this.ddlAnnoPeriodoTrimestrale.Text = this.ddlAnnoPeriodoTrimestrale.SelectedValue.Text;
                            this.ddlAnnoPeriodoTrimestrale.IsEnabled = false;
                        }
                        else
                        {
                            this.ddlAnnoPeriodoTrimestrale.Text = AnnoCorrente.Text;
                            this.ddlAnnoPeriodoTrimestrale.SelectedValue = AnnoCorrente;
                        }
                        break;
                    // These two types are deliberately handled with an empty case, so they get no
                    // row, no pickers and no saved value.
                    case LettureIdriche_EnTipoElaborazione.MensileGiorno:
                        break;
                    case LettureIdriche_EnTipoElaborazione.QuadrimestraleAG:
                        break;
                }
            }

            // OK validates and saves the choices; Annulla closes without saving.
            Button btnOK = new Button { Text = "OK" };
            Button btnAnnulla = new Button { Text = "Annulla" };

            btnOK.Clicked += BtnOk_Clicked;
            btnAnnulla.Clicked += BtnAnnulla_Clicked;

            StackLayout lytButton = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    btnOK,
                    btnAnnulla
                }
            };


            // The grid goes above the button row inside the stack that becomes the page content.
            Content.Children.Add(lytTable);
            Content.Children.Add(lytButton);

            
            Content.HorizontalOptions = LayoutOptions.FillAndExpand;



            // Empties the stack currently shown, which is the loading view from OnInit. If
            // clearing throws, a fresh empty stack with the same layout settings is put in its
            // place.
            if (this.scrollContent.Content is StackLayout)
            {
                try
                {
                    ((StackLayout)this.scrollContent.Content).Children.Clear();
                }
                catch
                {

                    this.scrollContent.Content = new StackLayout
                    {
                        BackgroundColor = Color.Transparent,
                        Orientation = StackOrientation.Vertical,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(5, 0, 5, 0)
                    };

                }
            }


            // The built form replaces the scroll content in a stack with the page background
            // colour and 5-unit left and right padding.
            this.scrollContent.Content = new StackLayout
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    Content
                }
            };
        }

        /// <summary>
        /// Like the other selectedItem handlers, this only copies the picked item's text into the
        /// box. It does not assign SelectedValue, which is what BtnOk_Clicked reads.
        /// </summary>
        private void DdlAnnoPeriodoBimestraleDispari_selectedItem(PageSearch_ListItem item, object source)
        {
            this.ddlAnnoPeriodoBimestraleDispari.Text = item.Text;
        }

        private void DdlAnnoPeriodoTrimestrale_selectedItem(PageSearch_ListItem item, object source)
        {
            this.ddlAnnoPeriodoTrimestrale.Text = item.Text;
        }

        private void DdlAnnoPeriodoBimestralePari_selectedItem(PageSearch_ListItem item, object source)
        {
            this.ddlAnnoPeriodoBimestralePari.Text = item.Text;
        }

        private void DdlAnnoPeriodoMensile_selectedItem(PageSearch_ListItem item, object source)
        {
            this.ddlAnnoPeriodoMensile.Text = item.Text;
        }

        /// <summary>
        /// Closes the modal with false and saves no device parameter.
        /// </summary>
        private void BtnAnnulla_Clicked(object sender, EventArgs e)
        {
            this.pageModalBase.Close("", false);
        }
        /// <summary>
        /// Handles each of the four types in turn. A type is complete only when both its period and
        /// its year have a SelectedValue. The result is stored in the device parameter for that
        /// type, or an empty string is stored if either is missing, so earlier values are
        /// overwritten either way.
        /// </summary>
        private void BtnOk_Clicked(object sender, EventArgs e)
        {
            // Becomes true if any type has a complete pair; it decides between closing the modal
            // and showing the alert.
            bool valorizzato = false;

            if (this.ddlPeriodoMensile.SelectedValue != null && this.ddlAnnoPeriodoMensile.SelectedValue != null)
            {
                // Year comes first, then the period, separated by a '|' char. Both Values are
                // strings, so this joins text; for example, year "2024" and period "3" give
                // "2024|3".
                string valore = this.ddlAnnoPeriodoMensile.SelectedValue.Value + '|' + this.ddlPeriodoMensile.SelectedValue.Value;
                // The monthly pair is stored under USER_NAME. The other types use USER_MAIL,
                // USER_SOCIETA and USER_USERNAME, all with the Salva_IMEI_e_nome function.
                App.BL.Set_DeviceParameter(EnDeviceParameter.USER_NAME, valore, EnDeviceParameterFuncion.Salva_IMEI_e_nome);
                valorizzato = true;
            }
            else
            {
                App.BL.Set_DeviceParameter(EnDeviceParameter.USER_NAME, "", EnDeviceParameterFuncion.Salva_IMEI_e_nome);
            }

            // Even bimonthly pair, stored under USER_MAIL, or an empty string if incomplete.
            if (this.ddlPeriodoBimestralePari.SelectedValue != null && this.ddlAnnoPeriodoBimestralePari.SelectedValue != null)
            {
                string valore = this.ddlAnnoPeriodoBimestralePari.SelectedValue.Value + '|' + this.ddlPeriodoBimestralePari.SelectedValue.Value;
                App.BL.Set_DeviceParameter(EnDeviceParameter.USER_MAIL, valore, EnDeviceParameterFuncion.Salva_IMEI_e_nome);
                valorizzato = true;
            }
            else
            {
                App.BL.Set_DeviceParameter(EnDeviceParameter.USER_MAIL, "", EnDeviceParameterFuncion.Salva_IMEI_e_nome);
            }

            // Odd bimonthly pair, stored under USER_SOCIETA, or an empty string if incomplete.
            if (this.ddlPeriodoBimestraleDispari.SelectedValue != null && this.ddlAnnoPeriodoBimestraleDispari.SelectedValue != null)
            {
                string valore = this.ddlAnnoPeriodoBimestraleDispari.SelectedValue.Value + '|' + this.ddlPeriodoBimestraleDispari.SelectedValue.Value;
                App.BL.Set_DeviceParameter(EnDeviceParameter.USER_SOCIETA, valore, EnDeviceParameterFuncion.Salva_IMEI_e_nome);
                valorizzato = true;
            }
            else
            {
                App.BL.Set_DeviceParameter(EnDeviceParameter.USER_SOCIETA, "", EnDeviceParameterFuncion.Salva_IMEI_e_nome);
            }

            // Quarterly pair, stored under USER_USERNAME, or an empty string if incomplete.
            if (this.ddlPeriodoTrimestrale.SelectedValue != null && this.ddlAnnoPeriodoTrimestrale.SelectedValue != null)
            {
                string valore = this.ddlAnnoPeriodoTrimestrale.SelectedValue.Value + '|' + this.ddlPeriodoTrimestrale.SelectedValue.Value;
                App.BL.Set_DeviceParameter(EnDeviceParameter.USER_USERNAME, valore, EnDeviceParameterFuncion.Salva_IMEI_e_nome);
                valorizzato = true;
            }
            else
            {
                App.BL.Set_DeviceParameter(EnDeviceParameter.USER_USERNAME, "", EnDeviceParameterFuncion.Salva_IMEI_e_nome);
            }


            // At least one complete pair closes the modal with true. The four parameters have
            // already been written before this check, including empty strings for incomplete
            // types.
            if (valorizzato)
            {
                this.pageModalBase.Close("", true);
            }
            else
            {
                // No type had a complete pair, so the modal stays open and an alert asks for at
                // least one period. All four parameters have already been set to empty strings by
                // this point.
                App.displayAlert(App.BL.Get_LabelText(this, "SceltaPeriodo_Errore_title", "Attenzione"), App.BL.Get_LabelText(this, "SceltaPeriodo_Errore_message", "Selezionare almeno un periodo di una tipologia elaborazione da rilevare, altrimenti premere il tasto Annulla"), App.BL.Get_LabelText(this, "SceltaPeriodo_Errore_close", "OK"));
            }

        }

        /// <summary>
        /// Period-picker handlers copy the chosen item's text into their own box, matching the
        /// year-picker handlers above.
        /// </summary>
        private void DdlPeriodoMensile_selectedItem(PageSearch_ListItem item, object source)
        {
            this.ddlPeriodoMensile.Text = item.Text;
        }

        private void DdlPeriodoBimestralePari_selectedItem(PageSearch_ListItem item, object source)
        {
            this.ddlPeriodoBimestralePari.Text = item.Text;
        }

        private void DdlPeriodoBimestraleDispari_selectedItem(PageSearch_ListItem item, object source)
        {
            this.ddlPeriodoBimestraleDispari.Text = item.Text;
        }

        private void DdlPeriodoTrimestrale_selectedItem(PageSearch_ListItem item, object source)
        {
            this.ddlPeriodoTrimestrale.Text = item.Text;
        }
    }



}
