/*
 * Modal page where the user edits the suspension notes of an inspection visit and saves them. The
 * constructor keeps the visit, and OnInit sets the title, a prefilled text box and the modal
 * subtitle. OnInit then adds a menu whose Save item sends the notes through the service client and
 * closes the modal with the returned visit. pageModalBase must be assigned before OnInit runs,
 * because OnInit writes to it.
 */
using System.Collections.Generic;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Page_Visita_Sospensione : ContentPage, IPageModal, IPage
	{
		TextBox TxtDescrizione;
		TextBoxSearch ddlCondizioneUscita;
		public VisitaIspettivaDetail VisitaIspettiva { get; set; }
		public ModalPage pageModalBase { get; set; }

		bool isNew = false;
		public event ChangeData changeData;

		/// <summary>
		/// An argument that is not a VisitaIspettivaDetail leaves VisitaIspettiva null, and then
		/// OnInit creates no text box and sets no subtitle.
		/// </summary>
		public Page_Visita_Sospensione(object Visita)
		{
			InitializeComponent();

			if (Visita is VisitaIspettivaDetail)
			{
				VisitaIspettiva = (Visita as VisitaIspettivaDetail);
			}
		}

		public void OnInit()
		{
			this.Title = App.BL.Get_LabelText(this, "Title_Visita_NoteSospensione", "Note sospensione");
			if (VisitaIspettiva != null)
			{
				TxtDescrizione = new TextBox(App.BL.Get_LabelText(this, "TxtDescrizione_NoteSospensione", "Note sospensione:"), VisitaIspettiva.NoteSospensione, "", Color.Gray);
				// The label text may contain the placeholder, which is replaced by the plant's
				// full address; for example, "Impianto: {chiamata.Impianto.IndirizzoCompleto}"
				// becomes "Impianto: Via Roma 1 Roma".
				pageModalBase.subTitlePage = App.BL.Get_LabelText(this, "SubTitle", "{chiamata.Impianto.IndirizzoCompleto}").Replace("{chiamata.Impianto.IndirizzoCompleto}", VisitaIspettiva.Impianto.IndirizzoCompleto);
			}

			LoadControlMenu();
			ContentInput.Children.Add(TxtDescrizione);
		}

		#region ControlBar

		public void LoadControlMenu()
		{
			Chiamata_ControlMenu ctrlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
			ctrlMenu.Tapped += (sender, e) =>
			{
				// Operazione holds the enum value set in GetControlMenuItems. Only Salva is
				// handled, and any other value does nothing.
				var TipoOperazione = (((EnOperazioneVisitaSospensione)e.Item.Operazione));
				switch (TipoOperazione)
				{
					case EnOperazioneVisitaSospensione.Salva:
						// The visit is replaced by what the service returns for this company,
						// plant, date and visit type. That result is then passed to Close together
						// with true.
						VisitaIspettiva = App.BL.Client.client_Interventi.Set_VisitaIspettiva_Sospendi(VisitaIspettiva.CompanyCode, VisitaIspettiva.Impianto.Codice, VisitaIspettiva.DataVisita, VisitaIspettiva.TipoVisita, TxtDescrizione.Text);
						pageModalBase.Close(VisitaIspettiva, true);
						break;
				}
			};
			ControlBar.Children.Add(ctrlMenu);
		}
		public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
		{
			return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>{
				new Chiamata_ControlMenu.Chiamata_ControlMenuItem () { BackgroundColor = Color.Transparent, Text = App.BL.Get_LabelText(this, EnOperazioneVisitaSospensione.Salva.ToString(),"Salva"), IconImage = "ico_menu_salva.png",Operazione=EnOperazioneVisitaSospensione.Salva},
			};
		}

		#endregion

		public void OnLoad()
		{

		}
	}
}
