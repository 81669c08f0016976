/*
 * Shows a modal page for editing the suggestion of a maintenance visit and saving it. The
 * constructor keeps the visit detail, and OnInit sets the title and the subtitle taken from the
 * visit's address. It then shows a loading placeholder until OnLoad builds a text box prefilled
 * with the visit's current Suggerimenti. OnLoad also builds a one-item Salva menu. Unlike the
 * repair note page, OnLoad does not fetch anything, and saving sends the text in the box as it is,
 * then closes the modal.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;


namespace RenbeRex.GaltaZa.Pages.Elevamobile
{

    public partial class Page_Suggerimento : ContentPage, IPageModal, IPage
	{
		/// <summary>
		/// Only read, never reassigned here; OnLoad prefills from its Suggerimenti and Salva takes
		/// its identifying fields from it.
		/// </summary>
		public VisitaManutenzioneDetail VisitaManutenzioneDetail { get; set; }

        /// <summary>
        /// Must be set before OnInit, which writes the subtitle through it, and before Salva, which
        /// closes the modal through it.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        /// <summary>
        /// Recreated by each OnLoad; Salva reads whichever box was built last.
        /// </summary>
        public TextBox TxtSuggerimento { get; private set; }
        public Page_Suggerimento(VisitaManutenzioneDetail visitaManutenzioneDetail)
		{
			InitializeComponent();
            VisitaManutenzioneDetail = visitaManutenzioneDetail;

		}

		/// <summary>
		/// The loading placeholder stays until OnLoad swaps in the form.
		/// </summary>
		public void OnInit()
		{
            this.Style = AppStyle.PageStyle;
			this.Title = App.BL.Get_LabelText(this, "Title","Suggerimento");
            pageModalBase.subTitlePage = VisitaManutenzioneDetail.Impianto.IndirizzoCompleto;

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
        /// Forwards the reload flag to OnLoad.
        /// </summary>
        private void Page_Chiamata_Dettaglio_changeData(bool reload)
        {
            OnLoad(reload);
        }
        public void LoadControlMenu()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> item = GetControlMenuItems();

            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> lista = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            lista.AddRange(item);


            Chiamata_ControlMenu control = new Chiamata_ControlMenu(lista);
            // Operazione is cast to EnOperazioneSuggerimento; only the salva value triggers an
            // action, and any other value does nothing.
            control.Tapped += (sender, e) =>
            {
                EnOperazioneSuggerimento operazione = (EnOperazioneSuggerimento)e.Item.Operazione;

                switch (operazione)
                {
                    case EnOperazioneSuggerimento.salva:
                        Salva();
                      
                        break;
                }
                return;

            }


            ;
            // Cleared before adding so repeated loads do not stack menus.
            this.ControlBar.Children.Clear();

            this.ControlBar.Children.Add(control);
          
        }

        /// <summary>
        /// No check on the text, so an empty box is sent as well; the visit is identified by
        /// company, plant code, visit date, visit type and assigned resource.
        /// </summary>
        void Salva()
        {
            App.BL.Client.client_Interventi.Set_VisitaManutenzione_Suggerimento_Salva(VisitaManutenzioneDetail.CompanyCode,
                VisitaManutenzioneDetail.Impianto.Codice, VisitaManutenzioneDetail.DataVisita,
                VisitaManutenzioneDetail.TipoVisita, VisitaManutenzioneDetail.RisorsaAssegnata, TxtSuggerimento.Text);
         
            // Closes the modal right after the call, without rebuilding this page.
            pageModalBase.Close();

        }

        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> item = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            item.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
            {
                BackgroundColor = Color.Transparent,
                IconImage = string.Format("ico_menu_salva.png"),
                Operazione = EnOperazioneSuggerimento.salva,
                Text = App.BL.Get_LabelText(this, EnOperazioneSuggerimento.salva.ToString(), "Salva"),
            });
            return item;
        }

        public void OnLoad()
		{
			OnLoad(true);
		}

		/// <summary>
		/// The reload flag is not read; the form is built from the in-memory detail, so it shows
		/// Suggerimenti as held by the object passed to the constructor.
		/// </summary>
		public void OnLoad(bool reload)
		{


            // The label is given an empty value; the current suggestion appears only as the
            // prefilled text of the box.
            var StackImpianto = new StackLayout
			{
                Children =
				{
					new LabelValue_Detail("Suggerimenti:", "","Suggerimento_Nota",this),
                     (TxtSuggerimento = new TextBox(App.BL.Get_LabelText(this, "TxtNote", "Suggerimenti"),this.VisitaManutenzioneDetail.Suggerimenti,"",Color.Gray))
				},

                

				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};

            TxtSuggerimento.HorizontalOptions = LayoutOptions.FillAndExpand;
            TxtSuggerimento.VerticalOptions = LayoutOptions.FillAndExpand;
            

            // Tries to clear the old stack, falling back to a fresh empty one if clearing throws;
            // the next assignment replaces the content anyway.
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
						Padding = new Thickness(5, 0, 5, 0),

					};
				}

			}

			this.scrollContent.Content = new StackLayout
			{
				BackgroundColor = AppStyle.PageBG_color,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Padding = new Thickness(5, 0, 5, 0),
				Children =
				{
					StackImpianto,
				}
			};
            
			this.LoadControlMenu();

		}
        /// <summary>
        /// Its parameters are ignored; it only rebuilds the form from the in-memory detail.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, System.Action callback)
        {
            OnLoad(true);
        }
     
    }



}
