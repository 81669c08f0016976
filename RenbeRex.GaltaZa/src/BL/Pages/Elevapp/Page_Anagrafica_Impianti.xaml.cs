/*
 * Shows a modal detail page for one elevator installation's registry record. The constructor
 * stores up to three context objects. OnInit styles the page, sets its title and subtitle from
 * whichever context object is present, and puts a loading indicator in the scroll view. OnLoad
 * fetches the registry through the elevator client service, keyed by installation code and company
 * code. It then replaces the scroll content with a vertical list of labelled rows grouped under
 * section titles, some of them gated by a user flag or an enabled module. Link rows open further
 * popups for administrator detail or for quotes and orders.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_Anagrafica_Impianti : ContentPage, IPage, IPageModal
    {
         
        /// <summary>
        /// Set from the value RootPage.NavigateToPopup returns, the same way this page sets it on
        /// its child pages; OnInit writes subTitlePage on it whenever a context object is non-null,
        /// so it must be assigned before OnInit runs.
        /// </summary>
        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// Filled by OnLoad(true); OnLoad(false) rebuilds the rows from whatever was fetched last,
        /// and OnLoad dereferences it unconditionally.
        /// </summary>
        public Elevator_Registry ElevatorRegistry { get; set; }
        public Impianto_Detail ImpiantoDetail { get; set; }

        /// <summary>
        /// When both this and ImpiantoDetail are set, this one wins for both the subtitle and the
        /// registry lookup, because its assignment runs second in each place.
        /// </summary>
        Elevator_ListItem AdminElevator { get; set; }

        public Elevator_Details ElevatorDetail { get; set; }


        public Page_Anagrafica_Impianti (Elevator_Details elevatorDetail,  Impianto_Detail impiantodetail, Elevator_ListItem adminElevator)
		{
			// Any exception from the assignments or InitializeComponent is caught and discarded,
			// so the constructor returns normally in every case.
			try
			{
                ElevatorDetail = elevatorDetail;
                ImpiantoDetail = impiantodetail;
                AdminElevator = adminElevator;

                InitializeComponent();
			}catch(Exception ex)
			{

			}
		}

		public void OnInit()
		{
            this.Style = AppStyle.PageStyle;
			// The title comes from App.BL.Get_LabelText, keyed by this page and "Title", with the
			// Italian text passed as the third argument.
			this.Title = App.BL.Get_LabelText(this, "Title", "Anagrafica Impianto");
             
            if (ImpiantoDetail != null)
            {
                pageModalBase.subTitlePage = ImpiantoDetail.IndirizzoCompleto;
            }

            // Both checks run, so this subtitle overwrites the address one; for example Code "A12"
            // and Address "Via Roma 1" give "A12 Via Roma 1".
            if(AdminElevator != null)
            {
                pageModalBase.subTitlePage = AdminElevator.Code + " " + AdminElevator.Address;
            }


            // This transparent stack holds only the loading indicator until OnLoad clears it and
            // swaps in the detail list.
            scrollContent.Content = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = {
                    RootPage.InitLoading()
                }
            };
        }
         
         
        public void OnLoad(bool reload)
        {
           

            // Only a reload calls the service; with false the page is rebuilt from the registry
            // already held in ElevatorRegistry.
            if (reload)
            {
                if (ImpiantoDetail != null) ElevatorRegistry = Get_ElevatorRegistry(ImpiantoDetail.Codice, ImpiantoDetail.CompanyCode);
                // If both sources are set, two service calls are made and the second result
                // replaces the first.
                if (AdminElevator != null) ElevatorRegistry = Get_ElevatorRegistry(AdminElevator.Code, AdminElevator.CompanyCode);
            }

        
            var Elevator_List = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Orientation = StackOrientation.Vertical,
            };

            // Administrator itself must be non-null here; the link row is added only when its Code
            // is set, and it carries the whole ElevatorRegistry as its payload, which
            // Lbladmin_onClick casts back.
            if (ElevatorRegistry.Administrator.Code != null)
            {
                LabelValue_Detail_link lblAdmin = new LabelValue_Detail_link("Amministratore:", ElevatorRegistry.Administrator.Code + " - " + ElevatorRegistry.Administrator.Description, "lblAdmin", this, ElevatorRegistry);
                lblAdmin.onClick += Lbladmin_onClick;
                Elevator_List.Children.Add(lblAdmin);
            }

            Elevator_List.Children.Add(new LabelDetail_Title("Dati Contratto", "lblDatiContra", this, 25));
            Elevator_List.Children.Add(new LabelValue_Detail("Codice impianto:", ElevatorRegistry.CodiceDescrittivo, "lblImpiantoCode", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Matricola:", ElevatorRegistry.Matr, "lblMatricolaa", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Codice Fabbricazione:", ElevatorRegistry.Fabbr, "lblFabbr", this));
            // The address is built with a literal " + " separator, e.g. Address "Via Roma 1", Cap
            // "20100", Locality "Milano", Prov "MI" gives "Via Roma 1 + 20100 Milano (MI) ".
            Elevator_List.Children.Add(new LabelValue_Detail("Indirizzo Impianto: ", ElevatorRegistry.Address + " + " + ElevatorRegistry.Cap + " " + ElevatorRegistry.Locality + " (" + ElevatorRegistry.Prov + ") ", "lblAdress", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Tipo contratto: ", ElevatorRegistry.Contract_Description, "lblTipocontratto", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Firma contratto: : ", ElevatorRegistry.Contract_SignDate, "lblFirma", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Numero contratto: ", ElevatorRegistry.Contract_Number, "lblMatricola", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Decorrenza: ", ElevatorRegistry.Contract_Effect, "lblDecorrenza", this));
            // The renewal months and, on the next line, the notice days are passed through
            // Convert.ToString before display.
            Elevator_List.Children.Add(new LabelValue_Detail("Mesi rinnovo: ", Convert.ToString(ElevatorRegistry.Contract_Month_Renewal), "lblMesiRinnovo", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Giorni preavviso: ", Convert.ToString(ElevatorRegistry.Contract_DaysNotice), "lblGiorniPrev", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Data disdetta: ", ElevatorRegistry.Contract_CancellationDate, "lblDataDisdetta", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Cessazione: ", ElevatorRegistry.Contract_TerminationDate, "lblCessazione", this));

            // The fee, derogation, suspension and additional-charge sections appear only when the
            // logged-in user has Enable_ElevApp set.
            if (App.BL.UtenteLoggato.Enable_ElevApp)
            {
            
                Elevator_List.Children.Add(new LabelDetail_Title("Dati Canone", "lblDatiCanone", this, 25));
                Elevator_List.Children.Add(new LabelValue_Detail("Data Decorrenza: ", ElevatorRegistry.Fee_DateEffect, "lblDataDecco", this));
                Elevator_List.Children.Add(new LabelValue_Detail("Importo: ", ElevatorRegistry.Fee_Amount_tostring, "lblImporto", this));
                Elevator_List.Children.Add(new LabelValue_Detail("Tipo: ", ElevatorRegistry.Fee_Type, "lblTipo", this));
                


                Elevator_List.Children.Add(new LabelDetail_Title("Deroghe", "lblDeroghe", this, 16));
                Elevator_List.Children.Add(new LabelValue_Detail("Importo: : ", ElevatorRegistry.Derogation_Amount_tostring, "lblImporto_deroghe", this));


                Elevator_List.Children.Add(new LabelDetail_Title("Sospensioni", "lblSospensioni", this, 16));
                Elevator_List.Children.Add(new LabelValue_Detail("Inizio sospensione: ", ElevatorRegistry.Suspensione_DateStart, "lblInizioSospensione", this));
                Elevator_List.Children.Add(new LabelValue_Detail("Fine sospensione: ", ElevatorRegistry.Suspensione_DateEnd, "lblFineSospensione", this));
                



                Elevator_List.Children.Add(new LabelDetail_Title("Oneri aggiuntivi", "lblOneriaggiuntivi", this, 25));

                // A null or empty list yields a single "Nessun dato da visualizzare" row;
                // otherwise each charge becomes a row whose label is its description and amount
                // joined by a space, with an empty value.
                if (ElevatorRegistry.Additional_Tax != null && ElevatorRegistry.Additional_Tax.Count > 0)
                {
                    foreach (AdditionalTax item in ElevatorRegistry.Additional_Tax)
                    {
                        Elevator_List.Children.Add(new LabelValue_Detail(item.Description + " " + item.Amount, "", " ", this));
                    }
                }

                else {
                    Elevator_List.Children.Add(new LabelValue_Detail(" ", "Nessun dato da visualizzare", "lblNessuDatoVis", this));
                   
                }
            }
             

            Elevator_List.Children.Add(new LabelDetail_Title("Dati ispettivi", "LblDatiIspettivi", this, 25));
            Elevator_List.Children.Add(new LabelValue_Detail("Ente: ", ElevatorRegistry.Inspection_Agency_Description, "lblEnte", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Localita': ", ElevatorRegistry.Inspection_Agency_Locality, "lblLocalita_Inspectin", this));
           


            


            Elevator_List.Children.Add(new LabelDetail_Title("Dati ultima visita ispettiva", "lblultivistIspet", this, 16));
            Elevator_List.Children.Add(new LabelValue_Detail("Data: ", " ", "lbldata", this));


            // Each attachment becomes a clickable row labelled "Id / FileName" that carries its
            // AziDocument and is wired to Link_onClick; with no attachments a plain row shows the
            // text "Null ".
            if (ElevatorRegistry.Inspection_Visit_Attach != null && ElevatorRegistry.Inspection_Visit_Attach.Count > 0)
            {
                foreach (AziDocument item in ElevatorRegistry.Inspection_Visit_Attach)
                {
                    LabelValue_Detail_link linkAttach = new LabelValue_Detail_link("Verbale:", item.Id + " / " + item.FileName, "lblverb", this, item);
                    linkAttach.onClick += Link_onClick;
                    Elevator_List.Children.Add(linkAttach);
                }
            }
            else
            {
                Elevator_List.Children.Add(new LabelValue_Detail("Verbale: ", "Null ", "lblVerbNull", this));
            }



           Elevator_List.Children.Add(new LabelValue_Detail("Lavori prescritti: ", " ", "lblLavoriprescritti", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Testo prescrizioni: ", ElevatorRegistry.Inspection_Visit_Prescr, "lblTestoprescrizioni", this));

            Elevator_List.Children.Add(new LabelDetail_Title("Ultima visita", "lblUltVis", this, 16));
            Elevator_List.Children.Add(new LabelValue_Detail("Data Ultima visita: ", ElevatorRegistry.Inspection_Visit_DateLast, "lbldateVisitLast", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Esito: ", ElevatorRegistry.Inspection_Visit_Result, "lblEsitoVisitIsp", this));
  
            

            Elevator_List.Children.Add(new LabelDetail_Title("Prossima visita", "lblprosvist", this, 16));

            Elevator_List.Children.Add(new LabelValue_Detail("Data prevista: ", ElevatorRegistry.Inspection_Agency_Date_Expected, "lblVisitExpected", this));

 


            Elevator_List.Children.Add(new LabelDetail_Title("Anagrafica amministratore esterno", "lblAnagraAmminiEsterno", this, 25));
            // This section reads the administrator fields whether or not Code was set, so it is
            // built even when the link row at the top was skipped.
            Elevator_List.Children.Add(new LabelValue_Detail("Codice: ", ElevatorRegistry.Administrator.Code, "lblAdminCode", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Ragione sociale: ", ElevatorRegistry.Administrator.Description, "lblAdminRagSoc", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Indirizzo: ", ElevatorRegistry.Administrator.Address, "lblAdminIndirizzo", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Telefono: ", ElevatorRegistry.Administrator.Tel, "lblAdminTel", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Telefono alternativo: ", ElevatorRegistry.Administrator.Tel2, "lblAdminTelAlter", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Cellulare: ", ElevatorRegistry.Administrator.TelMobile, "lblAdminCell", this));
            Elevator_List.Children.Add(new LabelValue_Detail("Cellulare alternativo: ", ElevatorRegistry.Administrator.TelMobile2, "lblAdminCellAlter", this));

            // The quotes and orders link is added only when the PreventiviOrdini module is
            // enabled; its payload is ElevatorDetail, which the handler reads from the field
            // rather than from the click source.
            if (App.BL.GetModule_Enable(GaltaZa.Data.DataModel.EnModulo.PreventiviOrdini))
            {

                Elevator_List.Children.Add(new LabelDetail_Title("Preventivi/Ordini", "lblPreventiviOrdini", this, 25));
                LabelValue_Detail_link LblPreventiviOrdiniVisual = new LabelValue_Detail_link(" ", "Visualizza preventivi e ordini", "lblPreventiviOrdiniVisual", this, ElevatorDetail);
                LblPreventiviOrdiniVisual.onClick += LblPreventiviOrdiniVisual_onClick;


                Elevator_List.Children.Add(LblPreventiviOrdiniVisual);
            }


            // The children of the previous stack, either the loading indicator or an earlier list,
            // are detached before the stack is replaced.
            if (scrollContent.Content is StackLayout)
                ((StackLayout)scrollContent.Content).Children.Clear();

            // The new stack uses the page background colour, where the loading stack was
            // transparent.
            scrollContent.Content = new StackLayout
			{
				BackgroundColor = AppStyle.PageBG_color,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(5, 0, 5, 0),
				Children = {
					Elevator_List
				}
			};
		}

        /// <summary>
        /// Opens the quotes and orders page scoped to an installation
        /// (EnTipo_PreventiviOrdini.Impianto) for ElevatorDetail, and gives it the popup handle so
        /// it can manage its own modal frame.
        /// </summary>
        private void LblPreventiviOrdiniVisual_onClick(object source)
        {
            Page_Preventivi_Ordini Page_Preventivi_Ordini = new Page_Preventivi_Ordini(GaltaZa.Model.EnTipo_PreventiviOrdini.Impianto, ElevatorDetail);
            Page_Preventivi_Ordini.pageModalBase = RootPage.NavigateToPopup(Page_Preventivi_Ordini);
        }

        void Lbladmin_onClick(object source)
        {

            // The source is the payload bound to the lblAdmin row, the ElevatorRegistry; any other
            // object type would make this cast throw.
            Elevator_Registry Admin = (Elevator_Registry)source;
            // The first constructor argument is passed as null and the registry goes in as the
            // second, so the detail page works from the registry alone.
            Page_AmministratoreDettaglio Page_AmministratoreDettaglio = new Page_AmministratoreDettaglio(null, Admin);
            // The child popup's handle goes to the new page, so this page keeps its own pageModalBase.
            Page_AmministratoreDettaglio.pageModalBase = RootPage.NavigateToPopup(Page_AmministratoreDettaglio);
        }


        void Link_onClick(object source)
        {
        }

        /// <summary>
        /// The parameterless form always reloads, so each call fetches the registry from the
        /// service again.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }

        private Elevator_Registry Get_ElevatorRegistry(string filter, string companyCode)
        {
            // Each call goes straight to the client service, with no caching on this page; filter
            // is the installation code taken from ImpiantoDetail.Codice or AdminElevator.Code.
            return App.BL.Client.client_Elevators.Get_ElevatorRegistry(filter, companyCode);

        }
    }
}
