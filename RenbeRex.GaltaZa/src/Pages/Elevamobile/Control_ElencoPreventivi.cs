/*
 * Builds a list cell for an estimate, with a thin green strip above a white stack of three text
 * lines. When the cell gets a binding context, the handler on the strip casts it to
 * Estimate_Details and clears the text stack. For a non-null item it then adds a heading, a price
 * and state line, and the item's text.
 */
using RenbeRex.GaltaZa.Control;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_ElencoPreventivi : ViewCell
    {
        public Color BackgroundColor { get; private set; }

        public Control_ElencoPreventivi()
        {
            // It has no children, so its size comes only from its 2-unit top and left padding. It
            // shows as a green band above the text.
            StackLayout cellWrapper = new StackLayout
            {
                BackgroundColor = Color.Green,
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(2.0, 2.0, 0, 0),

            };
            Estimate_Details Items = null;
            StackLayout centralStack = new StackLayout
            {
                BackgroundColor = Color.White,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            try
            {
                cellWrapper.SetBinding(StackLayout.ClassIdProperty, "Chiamata_Stato");
                // Handler for each new binding context. Labels are cleared and rebuilt on every
                // rebind.
                cellWrapper.BindingContextChanged += (sender, e) =>
                {
                    OnBindingContextChanged();

                    var model = BindingContext;
                    Items = (Estimate_Details)model;
                    // The stack is cleared before the null check, so a null context leaves the
                    // cell empty instead of showing the previous estimate.
                    centralStack.Children.Clear();

                    if (Items != null)
                    {
                        // For example, TypeDoc "P", Description "X", Number 12 and DataToString
                        // "D" give "P X n.12 del D".
                        centralStack.Children.Add(new ImageLabelDetail("", Items.TypeDoc + " " + Items.Description + " n." + Items.Number + " del " + Items.DataToString, 26, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand));
                        // An amount string "100" and state "S" give "Prezzo netto: 100- Stato: S".
                        centralStack.Children.Add(new ImageLabelDetail("", "Prezzo netto: " + Items.AmountToString + "- Stato: " + Items.State, 20, 14, FontAttributes.None, LayoutOptions.FillAndExpand));
                        // Turns HTML line breaks into text line breaks. The result is written back
                        // into the model, so the bound object itself changes. A null Text is left
                        // as is and shown empty.
                        Items.Text = Items.Text?.Replace("<br/>", "\r\n");
                        centralStack.Children.Add(new ImageLabelDetail("", Items.Text ?? "", 20, 14, FontAttributes.None, LayoutOptions.FillAndExpand));

                    }
                };
                // The strip and the text stack are stacked vertically in that order.
                StackLayout ListItem = new StackLayout
                {
                    Padding = new Thickness(0, 0, 0, 0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children = { cellWrapper, centralStack }
                };
                this.View = ListItem;
            }
            catch
            {
            }
        }
    }
}
