/*
 * Shows a collapsible summary of an elevator's orders or estimates. A yellow title frame shows the
 * item count, and a hidden list holds one block per document; tapping the title shows or hides
 * that list. The constructor builds everything once from Source and the orders flag. The
 * EL_ListaPreventivi_coloriSfondoLista module picks the title's label keys and whether a total
 * amount is appended, and price captions appear only for users with Enable_ElevApp. Building the
 * list rewrites each document's Text in place on Source.
 */
using RenbeRex.GaltaZa.BL;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Data.DataModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RenbeRex.ElevApp.Model;
using System.Linq;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public	class Control_ListaPreventivi : ContentView
	{
        /// <summary>
        /// Container of the per-document blocks; starts hidden and is toggled by tapping lblTitle.
        /// </summary>
        StackLayout StackBackLista;
        /// <summary>
        /// Reassigned for each document, so after construction it holds only the last block.
        /// </summary>
        StackLayout StackLista;
        StackLayout content;
        ImageLabelDetail LblPrevImage;
        Frame lblTitle;
        ListView ListaPreventivi;
        /// <summary>
        /// True lists Source.Orders; false lists Source.Estimates.
        /// </summary>
        private bool Orders;


        public Estimate_Elevator_Details Source { get; set; }
        /// <summary>
        /// Builds the title label in four variants. The module flag selects the label keys and
        /// whether the total (OrdersAmountToString or EstimatesAmountToString) is appended.
        /// Enable_ElevApp decides whether the price caption appears at all. For example, with the
        /// module off, showing orders, for an ElevApp user, the title reads the count followed by
        /// the price caption with no amount after it.
        /// </summary>
        public Control_ListaPreventivi(Estimate_Elevator_Details source, bool orders)
		{
            Orders = orders;            
            this.Source = source;
            if (App.BL.GetModule_Enable(EnModulo.EL_ListaPreventivi_coloriSfondoLista))
            {
                if (Orders)
                {    
                    if (App.BL.UtenteLoggato.Enable_ElevApp)
                    {
                        LblPrevImage = new ImageLabelDetail("Ico_Order.png", App.BL.Get_LabelText(this, "lblOrdini_listOrd", "Ordini n. ") + Source.Orders.Count + App.BL.Get_LabelText(this, "lblprezzoNettoList", " - Prezzo netto: ") + Source.OrdersAmountToString, 30, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand);
                    }
                    else
                    {
                        LblPrevImage = new ImageLabelDetail("Ico_Order.png", App.BL.Get_LabelText(this, "lblOrdini_listOrd", "Ordini n. ") + Source.Orders.Count, 30, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand);
                    }
                }
                else
                {                 
                    if (App.BL.UtenteLoggato.Enable_ElevApp)
                    {
                        // Estimates are counted by copying them into a list with ToList, while
                        // orders use Count directly.
                        LblPrevImage = new ImageLabelDetail("Ico_Preventivi.png", App.BL.Get_LabelText(this, "LblPrevImage_listOrd", "Preventivi n. ") + Source.Estimates.ToList<Estimate_Details>().Count + App.BL.Get_LabelText(this, "lblprezzoNettoPRev_List", " - Prezzo netto: ") + Source.EstimatesAmountToString, 30, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand);
                    }
                    else
                    {
                        LblPrevImage = new ImageLabelDetail("Ico_Preventivi.png", App.BL.Get_LabelText(this, "LblPrevImage_listOrd", "Preventivi n. ") + Source.Estimates.ToList<Estimate_Details>().Count, 30, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand);
                    }
                }
            }
            else
            {
                if (Orders)
                {            
                    if (App.BL.UtenteLoggato.Enable_ElevApp)
                    {                       
                       LblPrevImage = new ImageLabelDetail("Ico_Order.png", App.BL.Get_LabelText(this, "lblOrdini_list_ordini", "Ordini n. ") + Source.Orders.Count + App.BL.Get_LabelText(this, "lblprezzoNetto_List_ordini", " - Prezzo netto: "), 30, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand);
                    }
                    else
                    {                       
                       LblPrevImage = new ImageLabelDetail("Ico_Order.png", App.BL.Get_LabelText(this, "lblOrdini_list_ordini", "Ordini n. ") + Source.Orders.Count, 30, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand);
                    }
                }
                else
                {                   
                    if (App.BL.UtenteLoggato.Enable_ElevApp)
                    {
                        LblPrevImage = new ImageLabelDetail("Ico_Preventivi.png", App.BL.Get_LabelText(this, "lblpPrevPrev_list", "Preventivi n. ") + Source.Estimates.ToList<Estimate_Details>().Count + App.BL.Get_LabelText(this, "lblprezzoNettoPRev_List", " - Prezzo netto: "), 30, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand);
                    }
                    else
                    {
                        LblPrevImage = new ImageLabelDetail("Ico_Preventivi.png", App.BL.Get_LabelText(this, "lblpPrevPrev_list", "Preventivi n. ") + Source.Estimates.ToList<Estimate_Details>().Count, 30, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand);
                    }
                }
            }

            content = new StackLayout() { BackgroundColor = Color.Transparent, VerticalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(2, 0, 2, 0) };
            // Tapping this frame toggles the list through TapFrmPreventivi_Tapped.
            lblTitle = new Frame() { BackgroundColor = Color.Yellow, OutlineColor = Color.Black, HasShadow = true, Content = LblPrevImage, VerticalOptions = LayoutOptions.StartAndExpand, IsVisible = true, Padding = new Thickness(2, 0, 2, 0) };
            TapGestureRecognizer gest = new TapGestureRecognizer();
            gest.Tapped += TapFrmPreventivi_Tapped;
            lblTitle.GestureRecognizers.Add(gest);
            // Hidden at start, so only the title shows until the first tap.
            StackBackLista = new StackLayout() { VerticalOptions = LayoutOptions.StartAndExpand, IsVisible = false, Padding = new Thickness(2, 0, 2, 0) };
            StackBackLista.BackgroundColor = Color.LightGray;

            if (Orders)
            {
                foreach (Estimate_Details item in Source.Orders)
                {
                    StackLista = new StackLayout() { VerticalOptions = LayoutOptions.StartAndExpand, BackgroundColor = Color.Yellow, Padding = new Thickness(2, 0, 2, 0) };
                    StackLista.Children.Add(new ImageLabelDetail("", item.TypeDoc + " " + item.Description + App.BL.Get_LabelText(this, "lblNumber_prevOrdi", " n.") + item.Number + App.BL.Get_LabelText(this, "lbldel_prevOrdini", " del ") + item.DataToString, 26, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand));
                    if (App.BL.UtenteLoggato.Enable_ElevApp)
                    {
                        StackLista.Children.Add(new ImageLabelDetail("", App.BL.Get_LabelText(this, "lblprezzoNetto_utenteElev", "Prezzo netto: ") + item.AmountToString + App.BL.Get_LabelText(this, "lblStato_Elevapp", "- Stato: ") + item.State, 20, 14, FontAttributes.None, LayoutOptions.FillAndExpand));
                    }
                    else
                    {
                        StackLista.Children.Add(new ImageLabelDetail("", App.BL.Get_LabelText(this, "lblStato_ordini", "Stato: ") + item.State, 20, 14, FontAttributes.None, LayoutOptions.FillAndExpand));
                    }
                    // For orders the line-break markers are removed entirely, while the estimates
                    // branch turns them into CRLF. Either way the change is written back to the
                    // item in Source, so a second build sees the already rewritten text.
                    item.Text = item.Text.Replace("<br/>", "");
                    StackLista.Children.Add(new ImageLabelDetail("", item.Text, 20, 14, FontAttributes.None, LayoutOptions.FillAndExpand));
                    StackBackLista.Children.Add(StackLista);
                }
            }
            else
            {
                
                foreach (Estimate_Details item in Source.Estimates)
                {
                    StackLista = new StackLayout() { VerticalOptions = LayoutOptions.StartAndExpand, BackgroundColor = Color.Yellow, Padding = new Thickness(2, 0, 2, 0) };
                    StackLista.Children.Add(new ImageLabelDetail("", item.TypeDoc + " " + item.Description + App.BL.Get_LabelText(this, "lblNumber_prev", " n.") + item.Number + App.BL.Get_LabelText(this, "lbldel_prev", " del ") + item.DataToString, 26, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand));
                   
                    if (App.BL.UtenteLoggato.Enable_ElevApp)
                    {
                        StackLista.Children.Add(new ImageLabelDetail("", App.BL.Get_LabelText(this, "lblprezzoNetto_prev", "Prezzo netto: ")  + item.AmountToString + App.BL.Get_LabelText(this, "lblStato", "- Stato: ") + item.State, 20, 14, FontAttributes.None, LayoutOptions.FillAndExpand));
                    }
                    else
                    {
                        // Without Enable_ElevApp the estimate line shows the price caption
                        // followed directly by the state caption, with no amount.
                        StackLista.Children.Add(new ImageLabelDetail("", App.BL.Get_LabelText(this, "lblprezzoNettolprev", "Prezzo netto: ")  + App.BL.Get_LabelText(this, "lblStatoprev", "- Stato: ") + item.State, 20, 14, FontAttributes.None, LayoutOptions.FillAndExpand));
                    }
                    item.Text = item.Text.Replace("<br/>", "\r\n");                  
                    StackLista.Children.Add(new ImageLabelDetail("", item.Text, 20, 14, FontAttributes.None, LayoutOptions.FillAndExpand));
                    StackBackLista.Children.Add(StackLista);
                }
                
            }
            content.Children.Add(lblTitle);
            content.Children.Add(StackBackLista);
            this.Content = content;
        }
        /// <summary>
        /// Flips the visibility of the document list, so taps alternate between shown and hidden.
        /// </summary>
        void TapFrmPreventivi_Tapped(object sender, System.EventArgs e)
        {
            StackBackLista.IsVisible = !StackBackLista.IsVisible;
        }
    }
}
