/*
 * Defines a list cell that shows one entry as a status heading, a plant line, a document line and
 * one line per work item. The constructor builds a fixed nest of stacks around a two-column grid
 * once. The rows inside the central stack are rebuilt from a PreventiviOrdini_Lista each time the
 * binding context reaches the status view. Because that handler clears the central stack first, a
 * reused cell never mixes rows from two items.
 */
using System;
using System.Runtime.CompilerServices;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
	public class Control_Elenco_StoricoPreventiviOrdini : ViewCell
	{
        /// <summary>
        /// Only set inside this class, to the list item colour, on each rebinding.
        /// </summary>
        public Color BackgroundColor { get; private set; }

		public Control_Elenco_StoricoPreventiviOrdini()
		{
			

			StackLayout containerAll = new StackLayout
			{
				BackgroundColor = Color.FromHex("#ececec"),
				Spacing = (double) 0,
				Padding = new Thickness(0, 0, 0, 2),
			};

			StackLayout containerBox = new StackLayout()
			{
				Spacing = (double)0,
				Padding = new Thickness(5, 0, 0, 0)
			};

			// Column 0 has absolute width 0, so the status view placed there takes no visible
			// width; the Auto rows size to their content and ignore the 70 and 30 values.
			Grid box = new Grid
			{
				Padding = new Thickness(0, 1, 1, 1),
				RowSpacing = 1,
				ColumnSpacing = 1,
				BackgroundColor = AppStyle.Chiamate_BorderColor,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowDefinitions =
				{
					new RowDefinition() { Height = new GridLength(70, GridUnitType.Auto) },
					new RowDefinition() { Height = new GridLength(30, GridUnitType.Auto) },
				},
				ColumnDefinitions =
				{
					new ColumnDefinition() { Width = new GridLength(0,GridUnitType.Absolute) },
					new ColumnDefinition() { Width = new GridLength(2,GridUnitType.Star) }
				}
			};

			box.BackgroundColor = AppStyle.List_Item_BG_Color;


			StackLayout statusBoxView = new StackLayout
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Padding = new Thickness(5),

			};

			StackLayout centralStack = new StackLayout
			{
				Spacing = (double)0,
				Padding = new Thickness(10, 0, 0, 0),
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				BackgroundColor = AppStyle.List_Item_BG_Color
			};

			StackLayout rightStack = new StackLayout
			{
				Spacing = (double)0,
				Padding = new Thickness(10, 0),
				BackgroundColor = AppStyle.List_Item_BG_Color
			};



			try
			{

				// Binds the status view's ClassId to the item's Chiamata_Stato property, while the
				// handler below reads the item directly from BindingContext.
				statusBoxView.SetBinding(Label.ClassIdProperty, "Chiamata_Stato");

				// The cell is filled each time its binding context changes. The earlier rows are
				// cleared first, so if the cell is reused for another item, only the new rows
				// are shown.
				statusBoxView.BindingContextChanged += (sender, e) =>
				{
					this.OnBindingContextChanged();
					object bindingContextVal = this.BindingContext;
					// The context is cast straight to PreventiviOrdini_Lista, so an item of any
					// other type throws InvalidCastException here.
					var ChiamataRapportinoLibero = (PreventiviOrdini_Lista)bindingContextVal;


					statusBoxView.BackgroundColor = Color.Transparent;
					this.BackgroundColor = AppStyle.List_Item_BG_Color;



					string labelDescr = "";
					// Each of the three states picks its heading through GetLabelText with a key
					// and default text; any other state leaves labelDescr empty, so the first row
					// shows no text.
					switch (ChiamataRapportinoLibero.EnStatoPreventiviOrdini)
					{
						case EnStatoPreventiviOrdini.Ordine:
                        labelDescr = MasterDetail.App.BL.GetLabelText(this.ToString(), "ElencoPreventiviOrdini_OrdiniInCorso", "ORDINI IN CORSO");
							break;
						case EnStatoPreventiviOrdini.Evasi:
                            labelDescr = MasterDetail.App.BL.GetLabelText(this.ToString(), "ElencoPreventiviOrdini_OrdiniEvasi", "ORDINI EVASI");
							break;
						case EnStatoPreventiviOrdini.Preventivo:
                        labelDescr = MasterDetail.App.BL.GetLabelText(this.ToString(), "ElencoPreventiviOrdini_PreventiviInCorso", "PREVENTIVI IN CORSO");
							break;
					}

					centralStack.Children.Clear();
					centralStack.Children.Add(new ImageLabelDetail("", labelDescr, 26, 16, FontAttributes.Bold));
					// Code and description are joined with a spaced dash, for example code A12 and
					// description B give "A12 - B".
					centralStack.Children.Add(new ImageLabelDetail("", (ChiamataRapportinoLibero.Codice_Impianto + " - " + ChiamataRapportinoLibero.Descrizione_Impianto), 24, 14, FontAttributes.Bold));
                    // The template returned by GetLabelText must contain these exact bracketed
                    // tokens, including the NUMETO spelling, or the matching value is not
                    // inserted; the date is written as two-digit day and month and four-digit year
                    // separated by slashes.
                    centralStack.Children.Add(new ImageLabelDetail("", (MasterDetail.App.BL.GetLabelText(this.ToString(), "ElencoPreventiviOrdini_Descrizione", "[NUMETO_TIPO_DOCUMENTO] - [DESCRIZIONE_DOCUMENTO] N. [NUMERO_DOCUMENTO] del [DATADOCUMENTO]")
                        .Replace("[NUMETO_TIPO_DOCUMENTO]", ChiamataRapportinoLibero.NumeroTipoDocumento)
                        .Replace("[DESCRIZIONE_DOCUMENTO]", ChiamataRapportinoLibero.Documento_Descrizione)
                        .Replace("[NUMERO_DOCUMENTO]", ChiamataRapportinoLibero.NumeroDocumento.ToString())
                        .Replace("[DATADOCUMENTO]", ChiamataRapportinoLibero.DataDocumento.ToString("dd/MM/yyyy")))
                        , 22, 14, FontAttributes.None));

                    // One extra row follows per work item, each prefixed with a spaced dash; an
                    // empty Lavori list adds none.
                    foreach (Lavoro_Componenti item in ChiamataRapportinoLibero.Lavori)
                    {
                        centralStack.Children.Add(new ImageLabelDetail("", " - " + item.DescrizioneSintetica, 26, 14, FontAttributes.None));
                    }
				};

				// Add(view, left, right, top, bottom): the status view spans column 0 across both
				// rows, while the central stack sits in column 1, row 0.
				box.Children.Add(statusBoxView, 0, 1,0,2);
				box.Children.Add(centralStack, 1, 0);
				
				StackLayout stackLavori = new StackLayout
				{
					Spacing = (double) 0,
					Padding = new Thickness(0, 0, 0, 0),
					Children = { box }
				};

				containerBox.Children.Add(stackLavori);
				containerAll.Children.Add(containerBox);

				View = containerAll;

			}
			catch
			{

			}


		}
	}
}
