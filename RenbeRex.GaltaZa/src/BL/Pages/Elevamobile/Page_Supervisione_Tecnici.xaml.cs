/*
 * Lets a supervisor pick a technician (Risorsa) for one of three kinds of job: a call, a
 * maintenance visit or a repair, depending on which detail object was passed in. OnInit builds the
 * loading indicator and a placeholder layout, and OnLoad then asks the interventions client for
 * the candidates matching the job and shows them in a tappable grid. A tap stores the chosen
 * resource, disables the grid and, on a one-shot timer, sends the assignment to the same client
 * before closing the hosting modal page with that resource. Both the list query and the assignment
 * check the call first, then the visit, then the repair, so only the first non-null job counts.
 * OnInit has to run before OnLoad and before any tap, because both use the indicator it creates.
 */
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ZenteniaMobile.Model;
using Plugin.DeviceInfo;
using Plugin.TextToSpeech;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;
using Risorsa = RenbeRex.ZenteniaMobile.Model.Risorsa;


namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_Supervisione_Tecnici : ContentPage, IPageModal, IPage
    {
        CustomGrid ListRisorse { get; set; }
        /// <summary>
        /// When set, this call takes precedence over the visit and the repair in every branch of
        /// this page.
        /// </summary>
        public ChiamataDetail chiamataDetail { get; set; }
        public VisitaManutenzioneDetail visitaManutenzione { get; set; }
        public RiparazioneDetail Riparazione { get; set; }
        /// <summary>
        /// Modal host that AssegnaATecnico closes with the chosen resource, so it must be assigned
        /// before the user taps a row.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        /// <summary>
        /// Candidates shown in the grid. OnInit starts the list empty, OnLoad(true) replaces it
        /// with the server list and OnLoad(false) reuses whatever it holds.
        /// </summary>
        public List<Risorsa> List { get; set; }
        public callbackDelegate callbackPhoto;
        public Page_Supervisione_Tecnici(ChiamataDetail chiamata, VisitaManutenzioneDetail VisitaManutenzione ,RiparazioneDetail riparazione)
        {
            InitializeComponent();
            try
            {
                this.chiamataDetail = chiamata;
                this.visitaManutenzione = VisitaManutenzione;
                this.Riparazione = riparazione;
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Created in OnInit, placed above the grid by OnLoad and switched on while an assignment
        /// runs.
        /// </summary>
        ActivityIndicator icoLoading;

        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;
            icoLoading = new ActivityIndicator
            {
                BackgroundColor = AppStyle.PageBG_color,
                IsEnabled = false,
                IsVisible = false,
                IsRunning = false,
                HorizontalOptions = LayoutOptions.Center,
            };
						
            // A call or a repair gets the assignment title, while a visit alone, or no job at all,
            // gets the supervisor-resources title.
            if (this.chiamataDetail != null || this.Riparazione != null)
            {
							 this.Title = App.BL.Get_LabelText(this, "Title", @"ASSEGNA A TECNICO");
            }
            else
            {
							 this.Title = App.BL.Get_LabelText(this, "Title", @"RISORSE SUPERVISORE");
            }
						
						
						scrollContent.BackgroundColor = AppStyle.PageBG_color;
						// Until OnLoad replaces it, the scroll area shows only the shared loading
						// placeholder.
						scrollContent.Content = new StackLayout
						{
							BackgroundColor = Color.Transparent,
							Orientation = StackOrientation.Vertical,
							VerticalOptions = LayoutOptions.FillAndExpand,
							HorizontalOptions = LayoutOptions.FillAndExpand,
							Padding = new Thickness(5, 0, 5, 0),
							Children = 
							{
								RootPage.InitLoading(),
							},
						};
						
						List = new List<Risorsa>();
        }
        private Risorsa risorsaSelezionata { get; set; }
        void ListRisorse_ItemTapped(object sender, ItemTappedEventArgs e)
        {

						// Disabling the grid first keeps a second tap from starting another
						// assignment while this one is pending.
						this.ListRisorse.IsEnabled = false;

						this.risorsaSelezionata = (Risorsa)e.Item;
            this.icoLoading.IsEnabled = true;
            icoLoading.IsRunning = true;
            this.icoLoading.IsVisible = true;
            bool isLoading = false;

            // Every path of the callback returns false, so it runs once, 0.1 s after the indicator
            // has been switched on. The isLoading flag also blocks a second entry into the
            // callback.
            Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
            {


                if (!isLoading)
                {
                    isLoading = true;
                    try
                    {
                       // On success the page closes, so the grid and indicator are not reset here.
                       AssegnaATecnico();

                        return false;
                    }
                    catch (Exception)
                    {
                        // A failed assignment keeps the page open, stops the indicator and enables
                        // the list again so that the user can retry.
                        this.ListRisorse.IsEnabled = true;
                        this.icoLoading.IsEnabled = false;
                        icoLoading.IsRunning = false;
                        this.icoLoading.IsVisible = false;
                        App.displayAlert(this.Title, @"Assegnazione non riuscita", "OK");
                        return false;
                    }
                }

                return false;
            });


        }

        private void AssegnaATecnico()
        {
            if (this.chiamataDetail != null)
            {
                // A call is identified by company, year and sequence number, with plant, visit
                // date and visit type left null.
                App.BL.Client.client_Interventi.Supervisore_Assegna_Tecnico(chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo, null, null, null, "",this.risorsaSelezionata.Id);


            }else if(this.visitaManutenzione != null){

                // A visit is identified by plant code, by its integer visit date turned into text
                // and by visit type, with year and number left null.
                App.BL.Client.client_Interventi.Supervisore_Assegna_Tecnico(this.visitaManutenzione.CompanyCode, default(int?), default(int?), this.visitaManutenzione.Impianto.Codice, this.visitaManutenzione.DataVisita_int.ToString(), this.visitaManutenzione.TipoVisita, "",this.risorsaSelezionata.Id);
            }else if(this.Riparazione != null)
            {
                   // A repair passes its plant code and sends its order id in the slot that the
                   // other two cases leave empty.
                   App.BL.Client.client_Interventi.Supervisore_Assegna_Tecnico(this.Riparazione.CompanyCode,  default(int?), default(int?), this.Riparazione.Impianto.Codice, null, null,this.Riparazione.IdCommessa,this.risorsaSelezionata.Id);
            }
            
            // Reached only if the service call did not throw. An exception from here or from the
            // call goes to the catch in the tap handler, which shows the failure alert.
            this.pageModalBase.Close(this.risorsaSelezionata);
         
        }
				
        public void OnLoad()
        {
            OnLoad(true);

        }
        public void OnLoad(bool reload)
        {
            // Any earlier selection is dropped on every load.
            risorsaSelezionata = null;
						if (reload)
						{
                 if (this.chiamataDetail != null)
                {
                     List = App.BL.Client.client_Interventi.Supervisore_Tecnici_Elenco(chiamataDetail.CompanyCode,chiamataDetail.Anno,chiamataDetail.Progressivo,null,default(DateTime?),null,"",true);


                }
                else if (this.visitaManutenzione != null)
                 {
                     List = App.BL.Client.client_Interventi.Supervisore_Tecnici_Elenco(this.visitaManutenzione.CompanyCode, default(int?), default(int?), this.visitaManutenzione.Impianto.Codice, visitaManutenzione.DataVisita, this.visitaManutenzione.TipoVisita, "", true);
                }else if (this.Riparazione != null)
                {
                    // For a repair the list is looked up by order id, with the plant and visit
                    // fields sent empty.
                    List = App.BL.Client.client_Interventi.Supervisore_Tecnici_Elenco(this.Riparazione.CompanyCode,  default(int?), default(int?),"", default(DateTime?), "",this.Riparazione.IdCommessa,true);
                }
						}
						// With a null result the page keeps its loading placeholder.
						if (List != null)
            {
						ListRisorse = new CustomGrid
            {
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(Control_Risorse)),
                ItemsSource = List,
            };
            ListRisorse.SeparatorColor = Color.FromHex("#ddd");
            ListRisorse.ItemTapped -= ListRisorse_ItemTapped;
            ListRisorse.ItemTapped += ListRisorse_ItemTapped;
            // The layout is replaced only when one of the three jobs is set. Otherwise the grid is
            // built but never shown.
            if (this.chiamataDetail != null | this.visitaManutenzione != null || this.Riparazione != null)
								{
                StackLayout footter = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };
								
                // The indicator sits above an empty filler layout and the grid, so it appears at
                // the top while an assignment runs.
                scrollContent.Content = new StackLayout
                {
                    BackgroundColor = AppStyle.PageBG_color,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children = {
															icoLoading,
                              footter,
                              ListRisorse,
                    },
                };
							}
						
						}
			}


        
    }
}
