/*
 * Builds a modal password-change form with three masked entries and a one-item control menu whose
 * tap runs the save. The tap handler first checks that the two new-password entries match. It then
 * calls the user client's ChangePassword with the old and new values and shows a message built
 * from Get_LabelText keys. On success it closes the hosting modal through pageModalBase, which the
 * host must assign before the user can save.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Pages;

namespace RenbeRex.GaltaZa.BL.Pages{
    public partial class Page_PasswordChange : ContentPage, IPageModal, IPage{


		private TextBoxEntry txtOldPassword ;
		private TextBoxEntry txtNewPassword;
		private TextBoxEntry txtRenewPassword;
		public Page_PasswordChange(){
			InitializeComponent();
			OnInit();
		}
		public void OnInit()
		{
			// Clearing first lets OnInit run again without stacking a second set of entries, and
			// each run replaces the fields with new, empty ones.
			ContentInput.Children.Clear();
			Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "Cambia password");
			LoadControlMenu();

			Color txtcolor = Color.FromHex("#060606");
			txtOldPassword = new TextBoxEntry("Password attuale", "", "", txtcolor);
			txtOldPassword.IsPassword = true;

			txtNewPassword = new TextBoxEntry("Nuova password", "", "", txtcolor);
			txtNewPassword.IsPassword = true;

			txtRenewPassword = new TextBoxEntry("Reinserire nuova password", "", "", txtcolor);
			txtRenewPassword.IsPassword = true;


			ContentInput.Children.Add(txtOldPassword);
			ContentInput.Children.Add(txtNewPassword);
			ContentInput.Children.Add(txtRenewPassword);
		}

		public void LoadControlMenu()
		{
			Chiamata_ControlMenu controlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
			controlMenu.Tapped -= _ControlMenu_Tapped_;
			controlMenu.Tapped += _ControlMenu_Tapped_;
			// Clearing the bar keeps repeated calls from leaving more than one menu in it.
			ControlBar.Children.Clear();
			ControlBar.Children.Add(controlMenu);
		}

		/// <summary>
		/// Runs for any tap on the menu and does not look at which item was tapped or at the event
		/// arguments.
		/// </summary>
		private void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
		{
			// This is plain string equality, so two empty entries match and an empty new password
			// still reaches ChangePassword. The old password is not checked locally.
			if (txtNewPassword.Text == txtRenewPassword.Text)
			{
				if (MasterDetail.App.BL.Client.client_Users.ChangePassword(txtOldPassword.Text, txtNewPassword.Text))
				{
					MasterDetail.App.displayMessage(this,
						MasterDetail.App.BL.Get_LabelText(this, "SalvaPassword_OK_Title", "Password cambiata con successo"),
						MasterDetail.App.BL.Get_LabelText(this, "SalvaPassword_OK_Body", "Password cambiata con successo"),
						MasterDetail.App.BL.Get_LabelText(this, "SalvaPassword_OK_Close", "Chiudi")
					);
					// Only the success path closes the modal. On failure or mismatch the page
					// stays open and keeps the typed values.
					pageModalBase.Close();
					return;
				}
				else
					MasterDetail.App.displayMessage(this,
						MasterDetail.App.BL.Get_LabelText(this, "SalvaPassword_ERROR_Title", "Attenzione!"),
						MasterDetail.App.BL.Get_LabelText(this, "SalvaPassword_ERROR_Body", "Errore durante il cambio password"),
						MasterDetail.App.BL.Get_LabelText(this, "SalvaPassword_ERROR_Close", "Chiudi")
					);
			}
			else
				MasterDetail.App.displayMessage(this,
					MasterDetail.App.BL.Get_LabelText(this, "SalvaPassword_VALIDATION_Title", "Attenzione!"),
					MasterDetail.App.BL.Get_LabelText(this, "SalvaPassword_VALIDATION_Body", "Le password non coincidono"),
					MasterDetail.App.BL.Get_LabelText(this, "SalvaPassword_VALIDATION_Close", "Chiudi")
				);
		}

		/// <summary>
		/// The only item is Save, so every tap on the menu is a save request. Operazione can stay
		/// empty because the tap handler never reads it.
		/// </summary>
		public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
		{
			return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>
			 {

				new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
				{
					BackgroundColor = Color.Transparent,
					IconImage = "ico_menu_salva.png",
					Operazione = "",
					Text =  MasterDetail.App.BL.Get_LabelText(this, "SalvaPassword", "Salva"),
				} ,


			};
		}

		public ModalPage pageModalBase { get; set; }
	

		public void OnLoad()
		{
		}
		private void PageModalBase_OnClose(object param, bool saved, Action callback)
		{
			OnInit();
		}

		public string TipoDocumento { get; set; }
	

	}
}
