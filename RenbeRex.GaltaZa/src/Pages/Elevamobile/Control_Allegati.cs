/*
 * Builds a list cell that shows one DocumentoAllegato, labelled with its Note or, when that is
 * empty, with its FileName. The view tree is built once in the constructor: a grey outer stack
 * whose 2-unit bottom padding shows as a separator, wrapping centralStack, which holds the
 * horizontal stackContent row. The row's contents are rebuilt each time centralStack's binding
 * context changes, so a recycled cell shows only the current item. When the Edit flag is set, an
 * edit icon is added, and tapping it passes the bound item to GestioneAllegato on the hosting
 * modal page's Page_Allegati content.
 */
using System;
using Xamarin.Forms;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_Allegati : ViewCell
    {
        /// <summary>
        /// Set to the list item background colour only once an item has been bound; until then it
        /// keeps its default value.
        /// </summary>
        public Xamarin.Forms.Color BackgroundColor { get; private set; }

        /// <summary>
        /// Kept so the tap handler can reach the modal page's content as it is at tap time, not at
        /// construction.
        /// </summary>
        ModalPage pageBase { get; set; }
        /// <summary>
        /// Edit is captured by the binding handler and decides, for every item shown, whether the
        /// edit icon is added.
        /// </summary>
        public Control_Allegati(ModalPage ModalBase, Boolean Edit)
        {
            // Captured by the binding handler and by every tap handler, and reassigned on each
            // binding change, so a tap always acts on the item bound at that moment.
            DocumentoAllegato Item = null;

            StackLayout stackContent = null;
            StackLayout centralStack = null;



            pageBase = ModalBase;


            
            var image = new Image()
            {
               
                HeightRequest = 50,
                WidthRequest =50,
                Aspect = Aspect.AspectFit,
                 HorizontalOptions = LayoutOptions.Center,
                 VerticalOptions = LayoutOptions.Center,
            };

            StackLayout BaseStackLayout = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2)
            };
            {
                centralStack = new StackLayout()
                {
                    BackgroundColor = AppStyle.List_Item_BG_Color,
                    Spacing = 0,
                    Padding = new Thickness(10, 0, 0, 0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };

                stackContent = new StackLayout()
                {
                    BackgroundColor = AppStyle.List_Item_BG_Color,
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                };


                #region Binding (inserimento pallino)

                try
                {
                    centralStack.SetBinding(VisualElement.ClassIdProperty, "Chiamata_Stato");
                    // The cell's context flows down to centralStack, so this runs whenever the
                    // list assigns or reuses the cell. The cast requires the context to be a
                    // DocumentoAllegato or null, and a null context leaves the previous content in
                    // place.
                    centralStack.BindingContextChanged += new EventHandler((sender, e) =>
                    {
                        OnBindingContextChanged();
                        var oItem = BindingContext;
                        Item = ((DocumentoAllegato)oItem);

                        if (Item != null)
                        {
                            // Both stacks are cleared before rows are re-added, so a reused cell
                            // keeps no rows from an earlier item.
                            stackContent.Children.Clear();
                            centralStack.Children.Clear();
                            var Image = new BL.Control.TappedImageIcon()
                            {

                                HorizontalOptions = LayoutOptions.EndAndExpand,
                                VerticalOptions = LayoutOptions.Center,
                                Source = "ico_edit.png",
                                
                            };
                            StackLayout ContentStackAction = new StackLayout()
                            {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                Children = { Image }
                            };

                            StackLayout Note = ContentStackAction;
                            Image.OnTapped += delegate(object s) {
                                // The item is passed on only when the modal page's content is a
                                // Page_Allegati; with any other content the tap does nothing.
                                if (this.pageBase.ContentModalPage is Page_Allegati)
                                {
                                    (this.pageBase.ContentModalPage as Page_Allegati).GestioneAllegato(Item);
                                }
                            };
                            string nomeFile = "";
                            // Example: Note "Verbale" with FileName "a.pdf" shows "Verbale", while
                            // an empty or null Note shows "a.pdf".
                            if (string.IsNullOrEmpty(Item.Note))
                            {
                                nomeFile = Item.FileName;
                            }
                            else {
                                nomeFile = Item.Note;
                            }
                            ImageLabelDetail ilCliente = new ImageLabelDetail(Item.Data, nomeFile, 100, 18, FontAttributes.Bold, LayoutOptions.StartAndExpand);


                            
                            stackContent.Children.Add(ilCliente);
                          
                            // Without Edit, the row holds only the label and offers no icon to
                            // open the item.
                            if (Edit)
                                stackContent.Children.Add(Note);
                            this.BackgroundColor = AppStyle.List_Item_BG_Color;
                            centralStack.Children.Add(stackContent);
                            
                            
                        }
                    });
                    var StackAcapo = new StackLayout()
                    {
                        Spacing = 0,
                        Padding = new Thickness(0, 0, 0, 0)
                    };
                    StackAcapo.Children.Add(centralStack);

                    BaseStackLayout.Children.Add(StackAcapo);

                    this.View = BaseStackLayout;
                }
                catch
                {
                }
                #endregion
            }
        }
    }
}
