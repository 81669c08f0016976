/*
 * Builds a list cell for one maintenance visit in a round. The constructor creates a fixed layout
 * once: a grey outer row holds a stack whose background is the state color, and inside it sits a
 * grid with an icon column and a detail column. All content is filled in the binding-context
 * handler on the status stack. That handler casts the cell's BindingContext to
 * Lista_VisitaManutenzione_Giro_Item, clears the icon and detail stacks, then refills them and
 * picks the border color and icon from the visit state.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public class Control_VisiteManutenzione_Giro_Elenco : ViewCell
	{

        /// <summary>
        /// Public setter is private; it is assigned only inside the binding handler, to
        /// AppStyle.List_Item_BG_Color, each time an item is bound.
        /// </summary>
        public Color BackgroundColor
        {
            get;
            private set;
        }

		public Control_VisiteManutenzione_Giro_Elenco()
		{

			// The 2-unit bottom padding lets this row's grey background show as a thin separator
			// under each item.
			StackLayout row1 = new StackLayout() { BackgroundColor = Color.FromHex("#ececec"), Spacing = 0, Padding = new Thickness(0, 0, 0, 2) };

			// Check quel è lo stato per chi ha accettato il giro
			StackLayout borderStateRow = new StackLayout() { Spacing = 0, Padding = new Thickness(5, 0, 0, 0) };

			Grid mainGrid = new Grid() { Padding = new Thickness(0, 1, 1, 1), RowSpacing = 1, ColumnSpacing = 1, BackgroundColor = AppStyle.Chiamate_BorderColor, VerticalOptions = LayoutOptions.FillAndExpand };
			// Star heights split the grid 70:30 between the detail row and the lower row.
			mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(70, Xamarin.Forms.GridUnitType.Star) });
			mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(30, Xamarin.Forms.GridUnitType.Star) });
			// Fixed 50-unit icon column; the detail column takes the rest of the width.
			mainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(50, GridUnitType.Absolute) });
			mainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(2, GridUnitType.Star) });

			// Overrides the border color given in the initializer above.
			mainGrid.BackgroundColor = AppStyle.List_Item_BG_Color;


			// Holds only the state icon; its BindingContextChanged event drives all of the cell's
			// content.
			StackLayout statusBoxView = new StackLayout()
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = 5
			};


			// Captured by the handler and replaced each time a new item is bound.
			Lista_VisitaManutenzione_Giro_Item visitaItem = null;

			// Center Stack
			StackLayout centralStack = new StackLayout() { BackgroundColor = AppStyle.List_Item_BG_Color, Spacing = 0, Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.CenterAndExpand };

			// Bottom Stack
			StackLayout bottomStack = new StackLayout() { BackgroundColor = AppStyle.List_Item_BG_Color, Spacing = 0, Padding = new Thickness(10, 0, 0, 0) };

			// This catch only guards building the layout; exceptions raised later inside the
			// handler are not caught here.
			try
			{

				statusBoxView.SetBinding(Image.ClassIdProperty, "Chiamata_Stato"); // Stato interno della chiamata
				// The child stack inherits the cell's binding context, so this fires whenever the
				// cell is given a new item, including when a recycled cell is rebound.
				statusBoxView.BindingContextChanged += new EventHandler((sender, e) =>
				{
					base.OnBindingContextChanged();

					var objtest = this.BindingContext;

					// A direct cast, so a context of any other type throws; a null context skips
					// the whole refill below.
					visitaItem = (Lista_VisitaManutenzione_Giro_Item)objtest;

					statusBoxView.BackgroundColor = Xamarin.Forms.Color.Transparent;

					string stato_icona = "";
					if (visitaItem != null)
					{
						// Both stacks are cleared before refilling, otherwise a rebound cell would
						// keep the previous item's icon and rows.
						statusBoxView.Children.Clear();
						centralStack.Children.Clear();
						// Each state sets both the left border color and the icon; any state not
						// listed falls to the default icon and the "to accept" color.
						switch (visitaItem.Stato)
						{
							
							case EnStatoVisitaManutenzione.Chiusa:
								{
									borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateChiuse_Color;
									stato_icona = "ico_stato_visita_chiusa.png";
								}
								break;
							case EnStatoVisitaManutenzione.InEsecuzione:
								{
									borderStateRow.BackgroundColor = AppStyle.Stato_InEsecuzione_Color;
									stato_icona = "ico_stato_visita_inesecuzione.png";
								}
								break;
							case EnStatoVisitaManutenzione.Sospesa:
								{
									borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateSospese_Color;
									stato_icona = "ico_stato_visita_sospesa.png";
								}
								break;
							default:
								{
									stato_icona = "ico_stato_visita_proposta.png";
									borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateDaAccettare_Color;
								}
								break;
						}

						
						statusBoxView.Children.Add(new ImageLabelDetail(stato_icona, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));

						BackgroundColor = AppStyle.List_Item_BG_Color;

						



						// The plant description is always the first detail line.
						centralStack.Children.Add(new ImageLabelDetail("", visitaItem.Impianto_Descrizione, 20, 14, FontAttributes.Bold, LayoutOptions.Start));

						String _mese = "",_anno="";

						try
						{
							// An automatic round shows the visit type with the month name (current
							// culture) and four-digit year of the next visit; with a year of 0
							// both stay empty and only the type is shown.
							if (visitaItem.tipoGiro== (int)EnTipoGiro.automatico)
							{
								if (visitaItem.annoProssimaVisita > 0)
								{
									// A month outside 1–12 makes the DateTime constructor throw;
									// the empty catch below then drops this whole line.
									_mese = new DateTime(visitaItem.annoProssimaVisita, visitaItem.meseProssimaVisita, 1).ToString("MMMM");
									_anno = new DateTime(visitaItem.annoProssimaVisita, visitaItem.meseProssimaVisita, 1).ToString("yyyy");
								}

								centralStack.Children.Add(new ImageLabelDetail("", visitaItem.Visita_Tipo_ToString + " " + _mese + " " + _anno, 26, 18, FontAttributes.Bold, LayoutOptions.Start));
							}
							else if (visitaItem.tipoGiro == (int)EnTipoGiro.manuale)
							{
								// A manual round shows the planned date as day/month/year; a null
								// DataPrevista throws on .Value and the line is likewise dropped.
								centralStack.Children.Add(new ImageLabelDetail("", visitaItem.Visita_Tipo_ToString + " " + visitaItem.DataPrevista.Value.ToString("dd/MM/yyyy"), 26, 18, FontAttributes.Bold, LayoutOptions.Start));

							}
						}
						catch {

						}
						if (visitaItem.Impianto_PresenzaDisabile)
						{
							centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "lblPresenzaDisabile", "***PRESENZA DISABILE***"), 20, 14, FontAttributes.Bold, LayoutOptions.CenterAndExpand));

						}

						// Customer, contract type and next scheduled visit are always added, even
						// when their values are empty.
						centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblCliente", "Cliente"), visitaItem.Cliente_NomeCompleto, LineBreakMode.WordWrap));
						centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblTipoContratto", "Tipo Contratto"), visitaItem.Impianto_TipoContratto, LineBreakMode.WordWrap));
						centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblProssimaVisitaManutenzioneProgrammata", "Prossima visita manutenzione programmata:"), visitaItem.DataProxVisitaManutenzioneDescrizione, LineBreakMode.WordWrap));

						// Optional rows below are added only when their text is not null or empty.
						if (!string.IsNullOrEmpty(visitaItem.GiorniTraVisite))
						{
							centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblGiorniTraVisite", "Giorni Tra Visite:"), visitaItem.GiorniTraVisite));
						}
						centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblMatricola", "Matricola:"), visitaItem.Impianto_Matricola));
						centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblCodFabbr", "Cod Fabbr:"), visitaItem.Impianto_CodFabbr));
						centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblGiro", "Giro:"), visitaItem.DescrizioneGiroAutomatico));




						if (!string.IsNullOrEmpty(visitaItem.NotePerChiamatista))
						{
							centralStack.Children.Add(new LabelValue_List(null,App.BL.Get_LabelText(this,"lblNotePerChiamatista","Note per chiamatista:"), visitaItem.NotePerChiamatista, LineBreakMode.WordWrap));
						}


						if (!string.IsNullOrEmpty(visitaItem.Impianto_PossessoreChiavi))
						{
							centralStack.Children.Add(new LabelValue_List(null,App.BL.Get_LabelText(this,"lblPossessoreChiavi","Chiavi presso"), visitaItem.Impianto_PossessoreChiavi, LineBreakMode.WordWrap));
						}



						centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblDataProxVisitaSem", "Data Prox Visita Sem:"), visitaItem.DataProxVisitaSemestraleDescrizione, LineBreakMode.WordWrap));
						centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblDataUltimaVisitaMan", "Data Ultima Visita Man:"), visitaItem.DataUltimaVisitaManutenzione, LineBreakMode.WordWrap));

						if (!string.IsNullOrEmpty(visitaItem.DataProxVisitaSemestraleDescrizione))
						{
							centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblGiroVisitaNoteImpiantoGiro", "Note impianto giro automatico:"), visitaItem.NoteGiroAutomatico, LineBreakMode.WordWrap));
						}
						if (!string.IsNullOrEmpty(visitaItem.DataVisitaIspettivaDescrizione))
						{
							centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblDataVisitaIspettivaDescrizione", "Data visita ispettiva:"), visitaItem.DataVisitaIspettivaDescrizione, LineBreakMode.WordWrap));
						}

						if (!string.IsNullOrEmpty(visitaItem.NoteGiroAutomatico))
						{
							centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblGiroVisitaNoteImpiantoGiro", "Note impianto giro automatico:"), visitaItem.NoteGiroAutomatico, LineBreakMode.WordWrap));
						}


						// Trailing whitespace is trimmed from the post-it text before it is shown.
						if (!string.IsNullOrEmpty(visitaItem.PostIt))
						{
							centralStack.Children.Add(new LabelValue_List(null, App.BL.Get_LabelText(this, "lblpostit", "postit:"), visitaItem.PostIt.TrimEnd(), true, LineBreakMode.WordWrap, Color.Transparent));
						}


						if (visitaItem.PreventiviCount > 0)
						{
							// The placeholder in the localized text is replaced with the count,
							// e.g. 3 quotes gives "Presenti preventivi n.3".
							centralStack.Children.Add(new LabelValue_List(null, "", App.BL.Get_LabelText(this, "lbl_Preventivicount", "Presenti preventivi n.[PREVENTIVI_NUMERO]").Replace("[PREVENTIVI_NUMERO]", visitaItem.PreventiviCount.ToString()), true));
						}

						if (visitaItem.OrdiniCount > 0)
						{
							centralStack.Children.Add(new LabelValue_List(null, "", App.BL.Get_LabelText(this, "lblOrdiniCount", "Presenti ordini n.[ORDINI_NUMERO]").Replace("[ORDINI_NUMERO]", visitaItem.OrdiniCount.ToString()), true));
						}

						if (visitaItem.distance != null)
						{
							// Convert.ToInt32 rounds a fractional distance to the nearest whole
							// number, halves to even, so 12.6 gives "Distanza 13 KM".
							centralStack.Children.Add(new LabelValue_List(null, "", App.BL.Get_LabelText(this, "lblDistanza", "Distanza [DISTANCE] KM").Replace("[DISTANCE]", Convert.ToInt32(visitaItem.distance).ToString()), true));
						}



					}





				});

				// Left/right/top/bottom 0,1,0,2: the icon stack sits in column 0 and spans both
				// rows.
				mainGrid.Children.Add(statusBoxView, 0, 1, 0, 2);
				// The details go in column 1, row 0 only, so the lower row of that column stays
				// empty.
				mainGrid.Children.Add(centralStack, 1, 0);

				// Central Cell
				StackLayout RowContainer = new StackLayout() { Spacing = 0, Padding = new Thickness(0, 0, 0, 0) };

				RowContainer.Children.Add(mainGrid);

				StackLayout stackLayout = RowContainer;
				// borderStateRow's 5-unit left padding leaves a strip of its state color visible
				// to the left of the grid.
				borderStateRow.Children.Add(stackLayout);

				StackLayout borderAndContent = borderStateRow;

				row1.Children.Add(borderAndContent);



				// The cell shows nothing until this runs, so a failure above leaves it without a
				// view.
				View = row1;

			}
			catch 
			{
			}

		}


	}
}
