/*
 * Builds one row of a list of supervised technicians: a round photo on the left, a column of text
 * in the middle and an image slot on the right. The constructor creates every view once and
 * assigns the row as the cell's View. Some fields come from bindings (NomeCompleto, Stars, Photo).
 * The rest is filled by a handler on the photo's BindingContextChanged event. That handler casts
 * the cell's BindingContext to Lista_Risorse_Supervisore, sets the photo and the two status
 * labels, and rebuilds one text line per entry of ElencoInterventi. Each line's text comes from
 * App.BL.GetLabelText with a key chosen by the entry's TipoEvento, and its [NUMEROAZIONI]
 * placeholder is replaced by the entry's count.
 */
using System;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    using System;
    using Xamarin.Forms;



    using RenbeRex.GaltaZa.BL.Control;
    using System.IO;
    using ImageCircle.Forms.Plugin.Abstractions;
    using RenbeRex.ZenteniaMobile.Model;







    using Plugin.Media;
    using Plugin.Media.Abstractions;
    using Control;
    using MasterDetail;



    /// <summary>
    /// ViewCell for a Lista_Risorse_Supervisore item. The layout is fixed at construction; only
    /// text, image sources and the rows inside centralStack change when the cell is bound to
    /// another item.
    /// </summary>
    public class Control_TecniciSupervisionati : ViewCell
    {
        /// <summary>
        /// Last item seen by the binding-context handler. It is assigned only when the new context
        /// is non-null, so a null context leaves the previous item here.
        /// </summary>
        Lista_Risorse_Supervisore _listaRisorseSupervisore { get; set; }

        TappedStackLayout StckLavori;
        public TappedImageIcon BtnImage;
		public Color BackgroundColor { get; private set; }



        public Control_TecniciSupervisionati()
        {

            try
            {
                // 50x50 circular avatar with a 2-unit border. AspectFill scales the picture to
                // cover the whole circle and crops the overflow instead of leaving empty bands.
                var vetProfileImage = new CircleImage
                {
                    BorderColor = AppStyle.ImageBorderColor,
                    BorderThickness = 2,
        
                    HeightRequest = 50,
                    WidthRequest = 50,
                    Aspect = Aspect.AspectFill,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };

                vetProfileImage.SetBinding(Image.SourceProperty, new Binding("Photo"));

                // Filled from Item.UltimaPosizione in the binding-context handler, not by a
                // binding, so it keeps its last text whenever the context is null.
                var UltimaPosizioneLabel = new Label
                {  FontAttributes = FontAttributes.Bold,
                    FontSize = 12,
                    TextColor = Color.FromHex("#666"),
                };

                // Filled from Item.UltimoEvento in the same handler, under the same null rule as
                // the position label.
                var UltimaOperazioneLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 12,
                    TextColor = Color.FromHex("#666"),
                };

                // Container for the per-event lines. It uses AppStyle.List_Item_BG_Color and its
                // own 10-unit left padding, so the lines are indented within the middle column.
                var centralStack = new StackLayout
                {
                    BackgroundColor = AppStyle.List_Item_BG_Color,
                    Spacing = 0,
                    Padding = new Thickness(10, 0, 0, 0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };




                try
                {
                    vetProfileImage.SetBinding(
                        Element.ClassIdProperty,
                        new Binding("Photo"));
                    // The rows are built when the photo image's binding context changes, because
                    // the image inherits it from the cell. Each time this fires it reads the
                    // cell's own BindingContext, clears centralStack and adds the rows again, so a
                    // recycled cell shows only the rows of its current item.
                    vetProfileImage.BindingContextChanged += (sender, e) =>
                    {

                        base.OnBindingContextChanged();

                        // Direct cast of the cell's context: a null context passes the cast and is
                        // skipped by the check below, while an object of another type would raise
                        // InvalidCastException inside the handler.
                        var Item = (Lista_Risorse_Supervisore)this.BindingContext;

                        if (Item != null)
                        {

                            _listaRisorseSupervisore = Item;


                            // Photo holds raw image bytes. The factory lambda wraps them in a new
                            // MemoryStream each time the image source is opened. Without bytes,
                            // the bundled blank-profile picture is shown instead.
                            if (Item.Photo != null)
                                vetProfileImage.Source = ImageSource.FromStream(() => { return new MemoryStream(Item.Photo); });
                            else
                                vetProfileImage.Source = App.FileImageSource("user_profile_blank.png");

                            UltimaPosizioneLabel.Text = Item.UltimaPosizione;
                            UltimaOperazioneLabel.Text = Item.UltimoEvento;

                            centralStack.Children.Clear();
                            // Lines appear in the order of ElencoInterventi, one per entry whose
                            // TipoEvento matches a case below. An empty list leaves centralStack
                            // empty, and a value with no case adds no line.
                            foreach (Risorse_Supervisore_TipoEvento Risorsa in Item.ElencoInterventi)
                            {
                                // There are nineteen cases: seven call states (Chiamata) and four
                                // states each for maintenance (Manutenzione), inspection
                                // (Ispettiva) and repair (Riparazione). Every case builds the same
                                // LabelDetail: size 14, no font attributes, grey #666,
                                // start-aligned. Only the label key and the default text differ.
                                switch (Risorsa.TipoEvento)
                                {
                                    case Risorse_Supervisore_EnTipoEvento.ChiamataDaAccettare:
                                        // GetLabelText receives the cell's ToString() as its first
                                        // argument, then the key and a default text. Replace swaps
                                        // the literal [NUMEROAZIONI] for the count. Example: if
                                        // the returned text is the default shown here and
                                        // NumeroAzioni is 3, the line reads "3 Chiamata da
                                        // accettare".
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_ChiamataDaAccettare", "[NUMEROAZIONI] Chiamata da accettare").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.ChiamataAccettataPresaInCarico:
                                        // The key here is "Supervisore_ChiamataAccettata", not the
                                        // enum name ChiamataAccettataPresaInCarico. Any
                                        // translation must be stored under this shorter key.
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_ChiamataAccettata", "[NUMEROAZIONI] Chiamata accettata").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.ChiamataChiusa:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_ChiamataChiusa", "[NUMEROAZIONI] Chiamata chiusa").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.ChiamataInEsecuzione:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_ChiamataInEsecuzione", "[NUMEROAZIONI] Chiamata in esecuzione").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.ChiamataNonDefinita:
                                        // For calls the undefined state uses
                                        // "Supervisore_ChiamataNonDefinita" with no extra
                                        // underscore. The maintenance, inspection and repair
                                        // variants below spell their key differently.
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_ChiamataNonDefinita", "[NUMEROAZIONI] Chiamata non definita").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.ChiamataRestituita:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_ChiamataRestituita", "[NUMEROAZIONI] Chiamata restituita").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.ChiamataSospesa:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_ChiamataSospesa", "[NUMEROAZIONI] Chiamata sospesa").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;

                                    case Risorse_Supervisore_EnTipoEvento.ManutenzioneChiusa:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_ManutenzioneChiusa", "[NUMEROAZIONI] Manutenzione chiusa").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.ManutenzioneInEsecuzione:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_ManutenzioneInEsecuzione", "[NUMEROAZIONI] Manutenzione in esecuzione").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.ManutenzioneNonDefinita:
                                        // The key has an underscore before NonDefinita
                                        // ("Supervisore_Manutenzione_NonDefinita"), unlike the
                                        // other maintenance keys, so it does not follow the
                                        // "Supervisore_" plus enum-name pattern.
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_Manutenzione_NonDefinita", "[NUMEROAZIONI] Manutenzione non definita").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.ManutenzioneSospesa:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_ManutenzioneSospesa", "[NUMEROAZIONI] Manutenzione sospesa").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;

                                    case Risorse_Supervisore_EnTipoEvento.IspettivaChiusa:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_IspettivaChiusa", "[NUMEROAZIONI] Ispettiva chiusa").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.IspettivaInEsecuzione:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_IspettivaInEsecuzione", "[NUMEROAZIONI] Ispettiva in esecuzione").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.IspettivaNonDefinita:
                                        // Same extra underscore as the maintenance case: the key
                                        // is "Supervisore_Ispettiva_NonDefinita".
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_Ispettiva_NonDefinita", "[NUMEROAZIONI] Ispettiva non definita").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.IspettivaSospesa:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_IspettivaSospesa", "[NUMEROAZIONI] Ispettiva sospesa").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;

                                    case Risorse_Supervisore_EnTipoEvento.RiparazioneChiusa:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_RiparazioneChiusa", "[NUMEROAZIONI] Riparazione chiusa").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.RiparazioneInEsecuzione:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_RiparazioneInEsecuzione", "[NUMEROAZIONI] Riparazione in esecuzione").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.RiparazioneNonDefinita:
                                        // Same extra underscore again:
                                        // "Supervisore_Riparazione_NonDefinita". When new event
                                        // types are added, copy an existing line and check the key
                                        // spelling against the stored labels.
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_Riparazione_NonDefinita", "[NUMEROAZIONI] Riparazione non definita").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                    case Risorse_Supervisore_EnTipoEvento.RiparazioneSospesa:
                                        centralStack.Children.Add(new LabelDetail(App.BL.GetLabelText(ToString(), "Supervisore_RiparazioneSospesa", "[NUMEROAZIONI] Riparazione sospesa").Replace("[NUMEROAZIONI]", Risorsa.NumeroAzioni.ToString()), 14, FontAttributes.None, Color.FromHex("#666"), LayoutOptions.Start));
                                        break;
                                }





                            }



                        }



                    };
                }
                catch
                {
                }

                // Technician name, bound to NomeCompleto. At size 18 in black it is the largest
                // text in the row and the first line of the middle column.
                var lblNomeCompleto = new Label { FontFamily = "HelveticaNeue-Medium", FontSize = 18, TextColor = Color.Black };
                lblNomeCompleto.SetBinding(Label.TextProperty, "NomeCompleto");


                // A 12x12 map icon. It sits before the last-position label in stackCenter, so the
                // position text lines up beside it on one line.
                var imgUltimaPosizione = new Image() { Source = "ico_maps.png", HeightRequest = 12, WidthRequest = 12 };


                new Label
                {
                    Text = "Online",
                    TextColor = AppStyle.ImageBorderColor,
                    FontSize = 12,
                }.SetBinding(VisualElement.IsVisibleProperty, "ShouldShowAsOnline");
                new Image() { Source = "offline.png", HeightRequest = 8, WidthRequest = 8 }.SetBinding(VisualElement.IsVisibleProperty, "ShouldShowAsOffline");
                new Label { Text = "5 hours ago", TextColor = Color.FromHex("#ddd"), FontSize = 12 }.SetBinding(VisualElement.IsVisibleProperty, "ShouldShowAsOffline");
                // Bound to the item's Stars property and shown in grey, size 12. It is the only
                // child of layoutUltimaOperazione.
                var ltxUltimaOperazione = new Label { FontSize = 12, TextColor = Color.Gray };
                ltxUltimaOperazione.SetBinding(Label.TextProperty, "Stars");

                // A horizontal wrapper with 3-unit spacing around the Stars label.
                var layoutUltimaOperazione = new StackLayout
                {
                    Spacing = 3,
                    Orientation = StackOrientation.Horizontal,
                    Children =
                            {
                                ltxUltimaOperazione
                            }
                };
                var stackCenter = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    Children =
                        {
                            imgUltimaPosizione,
                            UltimaPosizioneLabel,
                        }
                };
                // The middle column, stacked top to bottom: name, icon plus last position, last
                // operation, the Stars line, then the rebuilt event lines. With zero spacing the
                // lines sit tight, and FillAndExpand lets the column take the width left between
                // the avatar and the right-hand image.
                var stackCenter2 = new StackLayout()
                {
                    Padding = new Thickness(10, 0, 0, 0),
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children =
                        {
                            lblNomeCompleto,
                            stackCenter,
                            UltimaOperazioneLabel,
                            layoutUltimaOperazione,
                            centralStack
                        }
                };
                // The trailing slot of the row. End alignment and a 12-unit height request keep it
                // small and pushed to the right edge after the middle column has expanded.
                var btnGoTo = new Image
                {
                    HorizontalOptions = LayoutOptions.End,
                    HeightRequest = 12
                };


                // The root row: avatar, middle column and trailing image laid out horizontally,
                // with padding of 10 on the left and right and 5 on top and bottom, on white. The
                // event lines inside the column keep their own background colour.
                var stack = new StackLayout
                {
                    Spacing=0,
                    Padding = new Thickness(10, 5, 10, 5),
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,

                    Children =
                    {
                        vetProfileImage,
                        stackCenter2,
                        btnGoTo
                }
                };


                // Assigning View makes this stack the cell's content. The photo is a child of this
                // stack, which is how it inherits the cell's BindingContext and fires the handler
                // that fills the labels and event lines.
                View = stack;


                var sepBtnImageAvanti = new Image
                {
                    HeightRequest = 200,
                    WidthRequest = 200,
                    Aspect = Aspect.AspectFill,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };


                var imgStackLayout = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.FromHex("#ececec"),
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 2),
                };




            }
            catch (Exception errore)
            {

            }
        }


        private void StckLavori_OnTapped(object dataSource)
        {
        }

        private void BtnImage_OnTapped(object dataSource)
        {
        }
    }
}
