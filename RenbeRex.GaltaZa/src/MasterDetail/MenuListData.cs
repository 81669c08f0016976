/*
 * Builds the side-menu entries once, at construction, by checking module switches in App.BL and
 * adding a MenuItem for each enabled feature. Entries are appended in the fixed order of the
 * checks, and the list shows them in that order. Each title is fetched through
 * App.BL.Get_LabelText, and TargetType holds the page to open. Nothing is checked again later, so
 * a module change needs a new instance. With no module enabled, the list stays empty.
 */
using System.Collections.Generic;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.GaltaZa.BL.Pages.Elevapp;
using RenbeRex.GaltaZa.Pages.LettureContatori;

namespace RenbeRex.GaltaZa.MasterDetail
{
	public class MenuListData : List<MenuItem>
	{
		public MenuListData()
		{
			//-[2018-11-27] Je supervision des tecniens
			if (App.BL.GetModule_Enable(EnModulo.CheckLogin_Supervisione) &&
				App.BL.GetModule_Enable(EnModulo.ZenteniaMobile_App_Logica_TempiUtenteSupervisionato)
               && App.BL.UtenteLoggato.Enable_Supervisione)
			{
				// Supervision needs two modules plus the logged user's own Enable_Supervisione
				// flag; if any one of them is false, the entry is hidden.
				Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem","menuSupervisore", "Supervisione"), Info="", IconSource = "ico_supervisore.png", TargetType = typeof(Page_TecniciSupervisionati) });
			}

			// This outer check gates the four nested entries: when it is off, none of them is
			// added, whatever their own modules say.
			if (App.BL.GetModule_Enable(EnModulo.CheckIsCommessaLavoroVisibile))
			{
				if (App.BL.GetModule_Enable(EnModulo.ZenteniaMobile_App_Logica_CreazioneChiamateExtra))
				{
					Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "menuChiamate", "Chiamate"), Info = "", IconSource = "ico_chiamate.png", TargetType = typeof(Page_ElencoChiamate) });
				}

				if (App.BL.GetModule_Enable(EnModulo.ZenteniaMobile_App_Logica_VisiteManutenzione))
				{
					// Both maintenance entries set AutoCloseLoading to false, overriding the
					// constructor default of true, while the other entries keep true. Info is not
					// set here, so it stays null, unlike the first two entries, which set it to an
					// empty string.
					Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "Manutenzioni","Manutenzioni"), AutoCloseLoading = false, IconSource = "ico_visite_manutenzione.png", TargetType = typeof(Page_VisitaManutenzione_Elenco) });
					Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "GiroDiManutenzione", "Giro di manutenzione"), AutoCloseLoading = false, IconSource = "ico_visite_manutenzione_giro.png", TargetType = typeof(Page_VisitaManutenzione_Giro_Elenco) });
				}
				if (App.BL.GetModule_Enable(EnModulo.ZenteniaMobile_App_Logica_Interventi))
				{
					Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "Riparazioni", "Riparazioni"), IconSource = "ico_riparazioni.png", TargetType = typeof(Page_ElencoRiparazioni) });
				}
				if (App.BL.GetModule_Enable(EnModulo.ZenteniaMobile_App_Logica_VisitaIspettiva))
				{
					Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "Visite Ispettive", "Visite Ispettive"), IconSource = "ico_visite_ispettive.png", TargetType = typeof(Page_VisitaIspettiva_Elenco) });
				}
			}
			// Tempi needs both of its checks. Like the blocks after it, it sits outside the outer
			// gate above, so it can appear even when that gate is off.
			if (App.BL.GetModule_Enable(EnModulo.CheckLogin_Tempi) &&
				App.BL.GetModule_Enable(EnModulo.ZenteniaMobile_App_Logica_TempiCommessaLavoro))
			{
				Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "Tempi", "Tempi"), IconSource = "ico_tempi.png", TargetType = typeof(Page_Tempi_Elenco) });
			}
			// The single | evaluates both module calls before combining them. The entry appears
			// when either of the first two is on and the scheda-impianto ability is on: (true |
			// false) && true adds it, while (true | true) && false does not.
			if ((App.BL.GetModule_Enable(EnModulo.ZenteniaApp_Logica_CargarImpianti) |
			     App.BL.GetModule_Enable(EnModulo.ZenteniaApp_Logica_GestioneSchedaTecnica)) &&
			    App.BL.GetModule_Enable(EnModulo.ZenteniaApp_Abilitazioni_SchedaImpianto))
			{
				Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "Impianti", "Impianti"), IconSource = "ico_impianti.gif", TargetType = typeof(RenbeRex.GaltaZa.BL.Pages.Elevapp.Page_ElencoImpianti) });
			}
			if (App.BL.GetModule_Enable(EnModulo.ZenteniaApp_Logica_GestioneAmministratori) &&
				App.BL.GetModule_Enable(EnModulo.ZenteniaApp_Abilitazioni_SchedaAmministratore))
			{
				Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "Amministratori", "Amministratori"), IconSource = "ico_amministratori.png", TargetType = typeof(Page_ElencoAmministratori) });
			}
			if (App.BL.GetModule_Enable(EnModulo.ZenteniaApp_Logica_GestioneClienti) &&
				App.BL.GetModule_Enable(EnModulo.ZenteniaApp_Abilitazioni_SchedaCliente))
			{
				Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem","Clienti","Clienti"), IconSource = "ico_customers.gif", TargetType = typeof(Page_ElencoClienti) });
			}

			if (App.BL.GetModule_Enable(EnModulo.ZenteniaMobile_App_Logica_CreazioneNuoviMontaggi) &&
				App.BL.GetModule_Enable(EnModulo.ZenteniaMobile_App_Abilitazioni_CreazioneNuoviMontaggi))
			{
				Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "Montaggi", "Montaggi"), IconSource = "ico_new_elevator.gif", TargetType = typeof(Page_Montaggi) });
			}
			
			if (App.BL.GetModule_Enable(EnModulo.CheckLogin_Magazzino) &&
				App.BL.GetModule_Enable(EnModulo.ZenteniaApp_Logica_GestioneMagazzino))
			{
				Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "Magazzino", "Magazzino"), IconSource = "ico_menu_magazzino.gif", TargetType = typeof(Page_MagazzinoCausali) });
			}

			//[Inventario]
			if (App.BL.GetModule_Enable(EnModulo.CheckLogin_Inventario) &&
				App.BL.GetModule_Enable(EnModulo.ZenteniaApp_Logica_Inventario))
			{
				Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "Inventario", "Inventario"), IconSource = "ico_inventario.png", TargetType = typeof(Page_Inventario_Magazzino) });
			}

			// QUANELIX @ TIMBRATURA
			if (App.BL.GetModule_Enable(EnModulo.CheckLogin_Quanelix) &&
				App.BL.GetModule_Enable(EnModulo.ZenteniaMobile_App_Logica_Timbrature))
			{
				Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "Timbrature", "Timbrature"), IconSource = "ico_timbrature.gif", TargetType = typeof(Page_Timbrature) });
			}

			if (App.BL.GetModule_Enable(EnModulo.CheckLogin_QuanelixContatori))
			{
				// Unlike the other entries, this one depends on a single module check.
				Add(new MenuItem() { Title = App.BL.Get_LabelText("MenuItem", "Letture", "Letture idriche"), IconSource = "ico_letture.png", TargetType = typeof(Page_ElencoZone) });
			}

		}
	}
}
