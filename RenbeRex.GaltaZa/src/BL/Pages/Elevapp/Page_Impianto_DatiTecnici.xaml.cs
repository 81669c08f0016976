/*
 * Shows the technical data of one plant as a page of caption and value rows. The plant code comes
 * from the constructor and is kept in CodiceImpianto. OnInit styles the page, sets its title and
 * fills scrollContent with a loading view. OnLoad then fetches the data by that code and swaps the
 * scroll content for the filled rows. The parameterless constructor passes an empty code, which is
 * what OnLoad then sends to the fetch.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
	public partial class Page_Impianto_DatiTecnici : ContentPage, IPage, IPageModal
    {
		/// <summary>
		/// Holds the data of the most recent load and is replaced on every OnLoad call.
		/// </summary>
		private Impianto_DatiTecnici Impianto_DatiTecnici { get; set; }
		private string CodiceImpianto { get; set; }
		public ModalPage pageModalBase { get; set; }

        public Page_Impianto_DatiTecnici()
            : this("")
        {
        }

        public Page_Impianto_DatiTecnici(string CodeImpianto)
        {
            try
            {

                // InitializeComponent creates the XAML-declared elements, including scrollContent
                // used by OnInit and OnLoad, so it must run before either.
                this.InitializeComponent();


                CodiceImpianto = CodeImpianto;
            }
            catch (Exception ex)
            { 
            
            }          
        }

        public void OnInit()
        {


                this.Style = AppStyle.PageStyle;
                this.Title = App.BL.Get_LabelText(this, "Title", "Anagrafica Impianto");

                // This placeholder holds only the view from RootPage.InitLoading until OnLoad
                // replaces the content.
                this.scrollContent.Content = new StackLayout
                {
                    BackgroundColor = Color.Transparent,
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children =
                {
                    RootPage.InitLoading(),

                }
                };



        }

        /// <summary>
        /// Every call fetches the data again and rebuilds the whole content, whatever value reload
        /// has.
        /// </summary>
        public void OnLoad(bool reload)
        {





            // The data is fetched by the stored plant code before any row is built, and every row
            // below reads from this result.
            Impianto_DatiTecnici = App.BL.Client.client_Impianti.Get_Impianto_DatiTecnici(this.CodiceImpianto);

            // Rows are added in display order under a title row; each LabelValue_Detail gets an
            // Italian caption, the value text, a lbl-prefixed name and the page.
            StackLayout Stack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Orientation = StackOrientation.Vertical,
                Children = 
                { 
                    new LabelDetail_Title("Dati tecnici", "lblDatiTecnici", this, 25)
                }
            };

            // Without a start date a row with an empty value is still added under a different lbl
            // name, so the row count is the same either way; a date is written as two-digit day
            // and month and four-digit year joined by hyphens.
            if (Impianto_DatiTecnici.DataAccensione.HasValue)
            {
                Stack.Children.Add(new LabelValue_Detail("Data accensione: ", Impianto_DatiTecnici.DataAccensione.Value.ToString("dd-MM-yyyy"), "lblDataAccensione", this));
            }
            else
            {
                Stack.Children.Add(new LabelValue_Detail("Data accensione: ", "", "lblDataAccensione_NO_Data", this));
            }

            // Numeric fields go through ToString() with the current culture, so any fractional
            // value, such as the speeds, uses that culture's decimal separator.
            Stack.Children.Add(new LabelValue_Detail("Numero fermate: ", Impianto_DatiTecnici.NumeroFermate.ToString(), "lblNFermate", this));
            Stack.Children.Add(new LabelValue_Detail("Numero servizi: ", Impianto_DatiTecnici.NumeroServizi.ToString(), "lblNServizi", this));
            Stack.Children.Add(new LabelValue_Detail("Portata Kg.:", Impianto_DatiTecnici.PortataAlKG.ToString(), "lblPortataAlKg", this));
            Stack.Children.Add(new LabelValue_Detail("Capienza persone: ", Impianto_DatiTecnici.CapienzaPersone.ToString(), "lblCapienzaPersone", this));
            Stack.Children.Add(new LabelValue_Detail("Corsa metri:", Impianto_DatiTecnici.CorsaMetri.ToString(), "lblCorsaMetri", this));
            Stack.Children.Add(new LabelValue_Detail("Velocita' di regime m/s:", Impianto_DatiTecnici.VelocitaRegime.ToString(), "lblVelocitaDiRegime", this));
            Stack.Children.Add(new LabelValue_Detail("Velocita' livellamento m/s", Impianto_DatiTecnici.VelocitaLivellamento.ToString(), "lblVelocitaLivellamento", this));
            Stack.Children.Add(new LabelValue_Detail("Numero Accessi:", Impianto_DatiTecnici.NumeroAccessi.ToString(), "lblNumeroAccessi", this));
            Stack.Children.Add(new LabelValue_Detail("Posizione Accessi: ", Impianto_DatiTecnici.PosizioneAccessi_Descrizione, "lblPosizioneAccessi", this));
            Stack.Children.Add(new LabelValue_Detail("Posizione locale macchina:", Impianto_DatiTecnici.PosizioneLocale_Macchina, "lblPosizioneLocaleMacchina", this));
            Stack.Children.Add(new LabelValue_Detail("Tipo reperibilita':", Impianto_DatiTecnici.TipoReperibilita_Descrizione, "lblTipoReperibilita", this));
            // The flag chooses between two label keys, each with its own default text, instead of
            // printing the boolean.
            Stack.Children.Add(new LabelValue_Detail("Telesoccorso presente:", Impianto_DatiTecnici.TelesoccorsoPresente ? MasterDetail.App.BL.Get_LabelText(this, "lblTeleSoccorso_SI", "SI") : MasterDetail.App.BL.Get_LabelText(this, "lblTeleSoccorso_No", "NO"), "lblTeleSoccorso", this));
            Stack.Children.Add(new LabelValue_Detail("Numero combinatore telefonico:", Impianto_DatiTecnici.NumeroCombinatoreTelefonico, "lblNumeroCombinatoreTelefonico", this));
            Stack.Children.Add(new LabelValue_Detail("Tipo linea combinatore telefonico:", Impianto_DatiTecnici.TipoLineaCombinatoreTelefonico_Descrizione, "lblTipoLineaCombinatoreTelefonico", this));
            Stack.Children.Add(new LabelValue_Detail("Modello combinatore telefonico: ", Impianto_DatiTecnici.ModelloCombinatoreTelefonico, "lblModelloCombinatoreTelefonico", this));
            Stack.Children.Add(new LabelValue_Detail("Note combinatore telefonico:", Impianto_DatiTecnici.NoteCombinatoreTelefonico, "lblNoteCombinatoreTelefonico", this));


            // The old stack's children are cleared before the content is replaced, which detaches
            // the loading view from it.
            if (this.scrollContent.Content is StackLayout)
                ((StackLayout)this.scrollContent.Content).Children.Clear();

            this.scrollContent.Content = new StackLayout
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    Stack
                }
            };
        }

        /// <summary>
        /// Runs a full load with reload set to true.
        /// </summary>
        public void OnLoad()
        {
            this.OnLoad(true);
        }
    }
}
