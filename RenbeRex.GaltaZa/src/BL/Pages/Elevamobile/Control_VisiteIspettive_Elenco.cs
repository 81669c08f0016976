/*
 * Renders one inspection-visit item as a Xamarin.Forms list cell. The cell has a status icon on
 * the left, text rows in the middle and a coloured left strip whose colour follows the visit
 * state. The constructor builds the layout tree once. A BindingContextChanged handler on the
 * status stack then rebuilds the icon and every text row from the cell's current BindingContext
 * each time the cell is bound. Labels come from App.BL lookups with Italian fallback text, and
 * values are read straight from the item's properties.
 */
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Data;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
	public class Control_VisiteIspettive_Elenco : ViewCell
	{
		/// <summary>
		/// Set to the list item background colour on each bind that carries a non-null item.
		/// </summary>
		public Color BackgroundColor { get; private set; }

		public Control_VisiteIspettive_Elenco()
		{
			// The 2-unit bottom padding lets this grey background show as a separator line under
			// each row.
			StackLayout borderBoxView = new StackLayout() { BackgroundColor = Color.FromHex("#ececec"), Spacing = 0, Padding = new Thickness(0, 0, 0, 2) };
			// The 5-unit left padding exposes this stack's background as a thin left strip,
			// recoloured on each bind to match the visit state.
			StackLayout borderStateRow = new StackLayout() { Spacing = 0, Padding = new Thickness(5, 0, 0, 0) };
			// The first column is a fixed 50 units wide for the status icon, and the second takes
			// the remaining width.
			var grdMain = new Grid()
			{
				Padding = new Thickness(0, 1, 1, 1),
				RowSpacing = 1,
				ColumnSpacing = 1,
				BackgroundColor = AppStyle.Chiamate_BorderColor,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowDefinitions =
							{
							new RowDefinition() { Height = new GridLength(70, GridUnitType.Auto) },
							new RowDefinition() { Height = new GridLength(30, GridUnitType.Auto) }
							},
				ColumnDefinitions =
							{
							new ColumnDefinition() { Width = new GridLength(50, GridUnitType.Absolute) },
							new ColumnDefinition() { Width = new GridLength(2, GridUnitType.Star) }
							}
			};

			// grdInternal is the same object as grdMain, so this assignment replaces the border
			// colour set in the initializer.
			var grdInternal = grdMain;
			grdInternal.BackgroundColor = AppStyle.List_Item_BG_Color;
			StackLayout statusBoxView = new StackLayout()
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(5)
			};

			// Captured by the handler closure and reassigned on every bind, so it always refers to
			// the item currently shown.
			Lista_VisitaIspettive_Item visitaItem = null;

			StackLayout centralStack = new StackLayout()
			{
				BackgroundColor = AppStyle.List_Item_BG_Color,
				Spacing = 0,
				Padding = new Thickness(10, 0, 0, 0),
				VerticalOptions = LayoutOptions.CenterAndExpand
			};

			StackLayout rightStack = new StackLayout
			{
				BackgroundColor = AppStyle.List_Item_BG_Color,
				Spacing = 0,
				Padding = new Thickness(10, 0, 0, 0),
			};

			try
			{
				statusBoxView.SetBinding(StackLayout.ClassIdProperty, "Chiamata_Stato");
				// statusBoxView inherits the cell's BindingContext, so this handler runs whenever
				// the cell is rebound, including when a recycled cell gets a new item.
				statusBoxView.BindingContextChanged += (sender, e) =>
				{
					base.OnBindingContextChanged();
					var bindingContext = BindingContext;
					// A direct cast: a context of any other type throws, while null yields null
					// and skips the rebuild below.
					visitaItem = (Lista_VisitaIspettive_Item)bindingContext;
					statusBoxView.BackgroundColor = Color.Transparent;
					// Both stacks are cleared before the null check, so a null context leaves the
					// cell with no icon and no text rows.
					statusBoxView.Children.Clear();
					centralStack.Children.Clear();
					var imgSrc = "";
					if (visitaItem != null)
					{
						// Maps the visit state to an icon and a strip colour. Any state without
						// its own case falls to the default proposal icon and the to-accept
						// colour.
						switch (visitaItem.Stato)
						{
							case EnStatoVisitaIspettiva.Chiusa:
								imgSrc = "ico_stato_visita_chiusa.png";

								borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateChiuse_Color;
								break;

							case EnStatoVisitaIspettiva.InCarico:
								imgSrc = "ico_stato_visita_inesecuzione.png";
								borderStateRow.BackgroundColor = AppStyle.Stato_InEsecuzione_Color;
								break;
							case EnStatoVisitaIspettiva.Validata:
								imgSrc = "ico_stato_visita_sospesa.png";
								borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateSospese_Color;
								break;

							default:
								imgSrc = "ico_stato_visita_proposta.png";

								borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateDaAccettare_Color;
								break;
						}

						// Refines only InCarico and Validata by the resource's own state,
						// overriding the first switch. For example, InCarico with resource state
						// Sospesa ends with the suspended icon and colour, and Chiusa gives the
						// closed-participation icon with the to-accept colour.
						switch (visitaItem.Stato)
						{
							case EnStatoVisitaIspettiva.InCarico:
							case EnStatoVisitaIspettiva.Validata:
								{
									if (visitaItem.StatoVisitaRisorsa == EnStatoVisitaISpettivaRisorsa.Chiusa)
									{
										imgSrc = "ico_stato_visita_chiusa_partecipazione.png";
										borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateDaAccettare_Color;
									}
									if (visitaItem.StatoVisitaRisorsa == EnStatoVisitaISpettivaRisorsa.Sospesa)
									{
										imgSrc = "ico_stato_visita_sospesa.png";
										borderStateRow.BackgroundColor = AppStyle.Stato_ChiamateSospese_Color;
									}
								}
								break;
						}


						// Children are cleared and added again on every context change, so a
						// recycled cell shows only the rows of the item it holds now.
						statusBoxView.Children.Add(new ImageLabelDetail(imgSrc, "", IconSize: 45, fontSize: 18, style: FontAttributes.Bold, hAlign: LayoutOptions.CenterAndExpand));

						BackgroundColor = AppStyle.List_Item_BG_Color;

						// Both branches add the same row, so the resource maintenance-state
						// description is always the first bold row.
						if (visitaItem.StatoVisitaRisorsa != default(EnStatoVisitaISpettivaRisorsa))
						{
							centralStack.Children.Add(new ImageLabelDetail("",
								visitaItem.StatoVisitaManutenzioneRisorsa_description, fontSize: 18, style: FontAttributes.Bold));
						}
						else
						{
							centralStack.Children.Add(new ImageLabelDetail("",
								visitaItem.StatoVisitaManutenzioneRisorsa_description, fontSize: 18, style: FontAttributes.Bold));
						}


						// Rows are added in display order: visit state, plant description, then
						// visit type.
						centralStack.Children.Add(new ImageLabelDetail("", visitaItem.Stato_Descrizione, fontSize: 18, style: FontAttributes.Bold));
						centralStack.Children.Add(new ImageLabelDetail("", visitaItem.Impianto_Descrizione, fontSize: 16, style: FontAttributes.Bold));
						centralStack.Children.Add(new ImageLabelDetail("", visitaItem.Visita_Tipo_ToString, fontSize: 16, style: FontAttributes.Bold));

						if (visitaItem.Impianto_PresenzaDisabile)
						{
							// This row appears only when the item flags a disabled person at the
							// plant.
							centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "lblPresenzaDisabile", "***PRESENZA DISABILE***"), fontSize: 16, style: FontAttributes.Bold));
						}

						if (visitaItem.Visita_Data.HasValue)
						{
							// The [DATAVISITA] placeholder in the looked-up text is replaced with
							// the date formatted as day/month/four-digit year.
							centralStack.Children.Add(new ImageLabelDetail("",
								App.BL.Get_LabelText(this, "lblDataVisita", "Data visita: [DATAVISITA]").Replace("[DATAVISITA]", visitaItem.Visita_Data.Value.ToString("dd/MM/yyyy")), fontSize: 16, style: FontAttributes.Bold));
						}

						// The suspension-notes row is added only for non-empty notes and is drawn
						// with the highlight background.
						if (!string.IsNullOrEmpty(visitaItem.NoteSospensione))
						{
							centralStack.Children.Add(new ImageLabelDetail("",
								App.BL.Get_LabelText(this, "lblNoteSospensione", "Note sospensione: [NOTESOSPENSIONE]").Replace("[NOTESOSPENSIONE]", visitaItem.NoteSospensione), IconSize: 26, fontSize: 14, backgroundColor: AppStyle.RigaEvidenziata));
						}


						// Each label/value row takes its label from an App.BL lookup keyed by this
						// cell, falling back to the Italian default text.
						centralStack.Children.Add(new LabelValue_List(ctrlImg: null,
							label: App.BL.Get_LabelText(this, "lblCliente", "Cliente"),
							value: visitaItem.Cliente_NomeCompleto
							));

						centralStack.Children.Add(new LabelValue_List(ctrlImg: null,
							label: App.BL.Get_LabelText(this, "lblTipoContratto", "Tipo Contratto"),
							value: visitaItem.Impianto_TipoContratto
							));

						centralStack.Children.Add(new LabelValue_List(ctrlImg: null,
							label: App.BL.Get_LabelText(this, "lblRisorsaPerManutenzione", "Risorsa per manutenzione"),
							value: visitaItem.RisorsaPerManutenzione
							));

						centralStack.Children.Add(new LabelValue_List(ctrlImg: null,
							label: App.BL.Get_LabelText(this, "lblProssimaVisitaManutenzioneProgrammata", "Prossima visita manutenzione programmata:"),
							value: visitaItem.DataProxVisitaManutenzioneDescrizione, lineBreakMode: LineBreakMode.WordWrap
							));

						centralStack.Children.Add(new LabelValue_List(ctrlImg: null,
							label: App.BL.Get_LabelText(this, "lblGiorniTraVisite", "Giorni Tra Visite:"),
							value: visitaItem.GiorniTraVisite
							));

						centralStack.Children.Add(new LabelValue_List(ctrlImg: null,
							label: App.BL.Get_LabelText(this, "lblMatricola_", "Matricola:"),
							value: visitaItem.Impianto_Matricola
							));

						centralStack.Children.Add(new LabelValue_List(ctrlImg: null,
							label: App.BL.Get_LabelText(this, "lblCodFabbr", "Cod Fabbr:"),
							value: visitaItem.Impianto_CodFabbr
							));

						centralStack.Children.Add(new LabelValue_List(ctrlImg: null,
							label: App.BL.Get_LabelText(this, "lblDataProxxVisitaSem", "Data Prossima Visita Sem:"),
							value: visitaItem.DataProxVisitaSemestraleDescrizione, lineBreakMode: LineBreakMode.WordWrap
							));

						centralStack.Children.Add(new LabelValue_List(ctrlImg: null,
							label: App.BL.Get_LabelText(this, "lblDataUltiVisMan", "Data ultima Visita Manutenzione:"),
							value: visitaItem.DataUltimaVisitaManutenzione, lineBreakMode: LineBreakMode.WordWrap
							));

						// Adds one Post-IT row per note, in collection order. Enumerating a null
						// PostIt collection would throw.
						foreach (PostIt_Detail obj in visitaItem.PostIt)
						{
							centralStack.Children.Add(new LabelValue_List(ctrlImg: null,
							label: App.BL.Get_LabelText(this, "lblPostIt", "Post-IT:"),
							value: obj.Text, lineBreakMode: LineBreakMode.WordWrap
							));

						}
					}
				};



				// statusBoxView spans column 0 across both rows, and centralStack occupies column
				// 1 of the first row.
				grdInternal.Children.Add(statusBoxView, 0, 1, 0, 2);
				grdInternal.Children.Add(centralStack, 1, 0);

				var vsMain = new StackLayout() { Spacing = 0, Padding = new Thickness(0, 0, 0, 0) }; //viewstack principale		
				vsMain.Children.Add(grdInternal);
				borderStateRow.Children.Add(vsMain);
				borderBoxView.Children.Add(borderStateRow);
				// View is assigned only after the whole tree is assembled. If building throws
				// first, the empty catch swallows the error and the cell has no view. Errors
				// raised later inside the binding handler are not covered by this try.
				View = borderBoxView;
			}
			catch
			{
			}

		}
	}
}
