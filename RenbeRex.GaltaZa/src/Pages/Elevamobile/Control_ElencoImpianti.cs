/*
 * Defines a list cell for elevator installations that builds a fixed layout in its constructor and
 * fills the text column each time a binding context arrives. A BindingContextChanged handler on
 * StatusBox casts the cell's context to Elevator_ListItem and clears the earlier labels. It then
 * adds one line per group: code and address, an optional disabled-presence warning, serial number,
 * administrator, customer and an optional agent. An item whose State is 0 also turns the text
 * column red.
 */
using RenbeRex.GaltaZa.Control;
using Xamarin.Forms;
using static  RenbeRex.GaltaZa.MasterDetail.App;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_ElencoImpianti : ViewCell
    {
        /// <summary>
        /// Assigned the list-item colour on each bind; the visible colours are set on the layout's
        /// views.
        /// </summary>
        public Color BackgroundColor { get; private set; }

        public Control_ElencoImpianti()
        {
            StackLayout MainStack, TopStack, StatusBox,centralStack;
            Grid TitleBar;

            MainStack = new StackLayout { BackgroundColor = Color.FromHex("#ececec"), Spacing = 0, Padding = new Thickness(0, 0, 0, 2) };
            TopStack = new StackLayout { Spacing = 0, Padding = new Thickness(5, 0, 0, 0) };
            // Two content-sized rows and a zero-width first column, so only the star column gets
            // visible space.
            TitleBar = new Grid { Padding = new Thickness(0, 1, 1, 1),RowSpacing=1,ColumnSpacing=1, BackgroundColor = GaltaZa.Control.AppStyle.Chiamate_BorderColor,VerticalOptions=LayoutOptions.FillAndExpand ,RowDefinitions =
                                new RowDefinitionCollection {
                                    new RowDefinition {Height = new GridLength(70, GridUnitType.Auto)},
                                    new RowDefinition {Height = new GridLength(30, GridUnitType.Auto)},
                            },
                                ColumnDefinitions = new ColumnDefinitionCollection {
                                    new ColumnDefinition {Width = new GridLength(0, GridUnitType.Absolute)},
                                    new ColumnDefinition {Width = new GridLength(2, GridUnitType.Star)},
                            } };
            TitleBar.BackgroundColor = GaltaZa.Control.AppStyle.List_Item_BG_Color;
            StatusBox = new StackLayout { VerticalOptions = LayoutOptions.Center,HorizontalOptions=LayoutOptions.FillAndExpand,
                Padding=new Thickness(5)};
            // Holds the item from the most recent bind and is shared by every run of this cell's
            // handler.
            RenbeRex.ElevApp.Model.Elevator_ListItem ImpiantiItems=null;
            
            
            
            centralStack = new StackLayout { BackgroundColor = GaltaZa.Control.AppStyle.List_Item_BG_Color, Spacing = 0, Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.CenterAndExpand };
            // The empty catch covers only building the layout; the handler's body runs later,
            // outside this try.
            try
            {
                StatusBox.SetBinding(ClassIdProperty, "Chiamata_Stato");
                // Fires on every bind; the earlier labels are cleared first, so reused cells show
                // only the new set.
                StatusBox.BindingContextChanged += (sender, e) =>
                {
                    base.OnBindingContextChanged();

                    // A context of another type makes the cast throw, and null skips the rebuild,
                    // leaving the old labels.
                    var d = BindingContext; ImpiantiItems = (RenbeRex.ElevApp.Model.Elevator_ListItem)d;
                    if (ImpiantiItems != null)
                    {
                        StatusBox.Children.Clear();
                        centralStack.Children.Clear();
                        StatusBox.BackgroundColor = Color.Transparent;
                        string img = "";
                        StatusBox.Children.Add(new ImageLabelDetail(img, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));
                        BackgroundColor = GaltaZa.Control.AppStyle.List_Item_BG_Color;
                        // If BL.Get_LabelText returns its literal, Code "C1", IndirizzoCompleto
                        // "ADDR", Cap "CAP" and Prov "PR" give "Impianto: C1 ADDR-CAP (PR)", in
                        // bold.
                        centralStack.Children.Add(new ImageLabelDetail("",  GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lbImpianto", "Impianto: ") + ImpiantiItems.Code + " " + ImpiantiItems.IndirizzoCompleto + "-"+ ImpiantiItems.Cap + " (" + ImpiantiItems.Prov +")", 26, 18, FontAttributes.Bold, LayoutOptions.Start));
                        // The warning line is added only when PresenzaDisabile is true, directly
                        // under the first line, which pushes the lines below down by one.
                        if (ImpiantiItems.PresenzaDisabile)
                        {
                            centralStack.Children.Add(new ImageLabelDetail("", GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblPresenzaDisabile", "***PRESENZA DISABILE***"), 24, 18, FontAttributes.Bold, LayoutOptions.Start));
                        }
                       // The serial number ends up in parentheses: the opening one comes from the
                       // label literal and the closing one is appended here.
                       centralStack.Children.Add(new ImageLabelDetail("", GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblMatricola", "Matricola: (") + ImpiantiItems.Matr + ")", 20, 14, FontAttributes.None, LayoutOptions.Start));
                        centralStack.Children.Add(new ImageLabelDetail("", GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblAmministratore", "Amministratore: ") + ImpiantiItems.amm_Description + " " + ImpiantiItems.amm_Address +", "+ ImpiantiItems.amm_Cap + ", "+ImpiantiItems.amm_Locality+"(" + ImpiantiItems.amm_Prov +") ",20,14,FontAttributes.None, LayoutOptions.Start));
                        // The fields join in the order address, then description, the reverse of
                        // the administrator line above.
                        centralStack.Children.Add(new ImageLabelDetail("", GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblCliente", " Cliente: ")+ ImpiantiItems.cust_Address +" "+ ImpiantiItems.cust_Description + " " + ImpiantiItems.cust_Locality + " (" + ImpiantiItems.cust_Prov +")", 20, 14, FontAttributes.None, LayoutOptions.Start));
                        // Only a null Agente skips this line; an empty string still adds a line
                        // that shows just the label.
                        if (ImpiantiItems.Agente != null)
                        { 
                            centralStack.Children.Add(new ImageLabelDetail("", GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblAgente", " Agente: ") + ImpiantiItems.Agente, 20, 14, FontAttributes.None, LayoutOptions.Start));
                        }
                        

                        // Only State 0 sets a colour here; any other value leaves centralStack's
                        // background as it was.
                        if(ImpiantiItems.State == 0)
                        {
                            centralStack.BackgroundColor = Color.Red;
                        }
                    }
                };
                TitleBar.Children.Add(StatusBox, 0, 1, 0, 2);
                TitleBar.Children.Add(centralStack, 1, 0);
                StackLayout StackCentral = new StackLayout { Spacing = 0, Padding = new Thickness(0, 0, 0, 0) };
                StackCentral.Children.Add(TitleBar);
                TopStack.Children.Add(StackCentral);
                MainStack.Children.Add(TopStack);
                View = MainStack;
            }
            catch { }
        }
    }
}
