/*
 * Builds, in its constructor, a vertical stack for one customer's quotes and orders: a bold
 * customer line, a line with the two counts in translated labels, then for every elevator a bold
 * address line followed by two lists built from that elevator's details.
 */
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ElevApp.Model;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    /// <summary>
    /// One customer's quotes and orders: the customer heading with its counts, then for each
    /// elevator its address and the collapsible quote and order lists.
    /// </summary>
    public class Control_PreventiviOrdini : ContentView
    {
        public Estimate_Customers_Details Source { get; set; }

        public Control_PreventiviOrdini(Estimate_Customers_Details source, Page_Preventivi_Ordini page)
        {
            this.Source = source;
            StackLayout content = new StackLayout() { BackgroundColor = Color.Transparent, VerticalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(2, 0, 2, 0) };

            content.Children.Add(new ImageLabelDetail("ico_customers.png", Source.Customer.Code + " " + Source.Customer.Description, 30, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand));
            // Both label texts come from Get_LabelText by page and key; with the literal texts
            // shown, 3 quotes and 5 orders read "Preventivi n: 3 - Ordini n: 5".
            content.Children.Add(new ImageLabelDetail("", MasterDetail.App.BL.Get_LabelText(page, "lblPrevCliente", "Preventivi n: ") + Source.EstimateNumber + MasterDetail.App.BL.Get_LabelText(page, "lblOrdiniCliente", " - Ordini n: ") + Source.OrdersNumber, 20, 14, FontAttributes.None, LayoutOptions.FillAndExpand));

            foreach (Estimate_Elevator_Details item in Source.Elevators)
            {
                content.Children.Add(new ImageLabelDetail("ico_impianto.png", item.Elevator.Code + " " + item.Elevator.Address + " " + item.Elevator.Locality, 26, 16, FontAttributes.Bold, LayoutOptions.FillAndExpand));
                // The same elevator detail feeds both lists, first with false then true, which
                // fixes their order under the address.
                content.Children.Add(new Control_ListaPreventivi(item, false));
                content.Children.Add(new Control_ListaPreventivi(item, true));
            }
            this.Content = content;
        }
    }
}
