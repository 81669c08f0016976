/*
 * Central static source of the colors, font sizes, Xamarin.Forms Style objects and icon images
 * that the app's pages use. Plain colors and sizes are static fields, set once when the class is
 * initialized. Each Style property builds a new Style on every read, taking the field values
 * current at that moment. PickerStyle, TextStyle, EditorStyle and TextLoginStyle choose between
 * two setter sets by testing App.BL.version.Major against 5, so App.BL must be available before
 * they are read. Icon image sources live in the nested Icons class.
 */
using Xamarin.Forms;
using RenbeRex.GaltaZa.MasterDetail;

namespace RenbeRex.GaltaZa.Control
{
	public static class AppStyle
	{
		

		/// <summary>
		/// Evaluated once during type initialization, so it takes the platform's Medium label size
		/// at that moment; static field initializers run in textual order, top to bottom.
		/// </summary>
		public static double Page_Title_Font_Size = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
		public static Color Page_Title_Font_Color = Color.FromHex("#000000");
		/// <summary>
		/// Read-only property that always returns Bold; unlike the fields around it, it cannot be
		/// reassigned.
		/// </summary>
		public static FontAttributes Page_Title_Font_Bold { get { return FontAttributes.Bold; } }
        /// <summary>
        /// Built fresh on each read, so it uses whatever Page_Title_Font_Size holds at that time.
        /// </summary>
        public static Style Page_Title_Style
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(Label))
                {
                    Setters = {
					    new Setter { Property = Label.FontSizeProperty, Value = Page_Title_Font_Size },
					    new Setter { Property = Label.YAlignProperty, Value = TextAlignment.Center},
					    new Setter { Property = Label.TextColorProperty, Value = Color.Black},


				    }
                };
            }
        }

        /// <summary>
        /// Shared page background. PageStyle reads it at call time, so assigning a new value
        /// changes styles obtained afterwards but not Style objects already handed out.
        /// </summary>
        public static Color PageBG_color = Color.FromHex("#e6edf6");
		public static Color List_Font_Bold_Color = Color.FromHex("#000000");
		public static Color List_Font_Color = Color.FromHex("#000000");
		public static Color List_Item_BG_Color = Color.FromHex("#ffffff");
        public static Style PageStyle
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(ContentPage))
				{
					Setters = {
					    new Setter { Property = Page.BackgroundColorProperty, Value = PageBG_color },
				    }
				};
            }
        }
        /// <summary>
        /// Uses the same hex as PageBG_color, but as a literal, so changing PageBG_color does not
        /// affect this style.
        /// </summary>
        public static Style Incassi_PageStyle
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(ContentPage))
                {
                    Setters = {
                        new Setter { Property = Page.BackgroundColorProperty, Value = Color.FromHex("#e6edf6") },
                    }
                };
            }
        }
        /// <summary>
        /// Fixed size 12, regular weight, vertically centered and start aligned, with a literal
        /// text color.
        /// </summary>
        public static Style Incassi_titolo2
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(Label))
                {
                    Setters = {
                        new Setter { Property = Label.FontSizeProperty, Value = 12 },
                        new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.None },
                        new Setter { Property = Label.YAlignProperty, Value = TextAlignment.Center},
                        new Setter { Property = Label.XAlignProperty, Value = TextAlignment.Start},
                        new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#003680")},
                    }
                };
            }
        }

        /// <summary>
        /// PageSupervisioneStyle is typed for Page rather than ContentPage, so it can be assigned
        /// to any Page subclass.
        /// </summary>
        public static Color PageBG_Supervisione_color = Color.FromHex("#feb70e");
		public static Style PageSupervisioneStyle
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(Page))
				{
					Setters = {
					    new Setter { Property = Page.BackgroundColorProperty, Value = PageBG_Supervisione_color },
				    }
				};
            }
        }
        
		
        public static Color MenuBG_color = Color.FromHex("#ffffff");
        public static Style MenuPageStyle
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(Page))
                {
                    Setters = {
                        new Setter { Property = Page.BackgroundColorProperty, Value = MenuBG_color },
                    }
                };
            }
        }

        /// <summary>
        /// Page.BackgroundColorProperty is the property inherited from VisualElement, which is why
        /// the setter in SearchStyle is valid for a SearchBar target.
        /// </summary>
        public static Color SearchBG_color = Color.FromHex("#959595");
		public static Style SearchStyle
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(SearchBar))
				{
					Setters = {
					    new Setter { Property = Page.BackgroundColorProperty, Value = SearchBG_color },
				    }
				};
            }
        }
        /// <summary>
        /// Sets a gray background on Entry controls through the same inherited background property.
        /// </summary>
        public static Style TextInput_Style
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(Entry))
				{
					Setters = {
					    new Setter { Property = Page.BackgroundColorProperty, Value = Color.Gray },
				    }
				};
            }
        }

		public static Color List_Font_SubText_Color = Color.FromHex("#858181");

		public static Color List_LabelTitle_Font_Color = Color.FromHex("#0f4288");
        public static Color List_LabelValue_Font_Color = Color.FromHex("#000000");
        /// <summary>
        /// Size 15, bold, vertically centered, with List_Font_Bold_Color read on each access.
        /// </summary>
        public static Style List_Font_Bold_Style
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(Label))
                {
                    Setters = {
                        new Setter { Property = Label.FontSizeProperty, Value = 15 },
                        new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                        new Setter { Property = Label.YAlignProperty, Value = TextAlignment.Center},
                        new Setter { Property = Label.TextColorProperty, Value = List_Font_Bold_Color},
                        

                    }
                };
            }
        }

        /// <summary>
        /// Smaller companion to List_Font_Bold_Style: size 12, regular weight, colored with
        /// List_Font_SubText_Color.
        /// </summary>
        public static Style List_Font_SubText_Style
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(Label))
				{
					Setters = {
					    new Setter { Property = Label.FontSizeProperty, Value = 12 },
					    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.None },
					    new Setter { Property = Label.YAlignProperty, Value = TextAlignment.Center},
					    new Setter { Property = Label.TextColorProperty, Value = List_Font_SubText_Color},

				    }
				};
            }
        }

        /// <summary>
        /// One color per call state. Some states share a hex value, for example ChiamateRestituite
        /// and NonAncoraAccettataDaAlcunTecnico, so color alone does not identify a state.
        /// </summary>
        public static Color Stato_ChiamateAccettate_Color = Color.FromHex("#24e865");
        public static Color Stato_InEsecuzione_Color = Color.FromHex("#27ae60");
        public static Color Stato_ChiamateSospese_Color = Color.FromHex("#ff9800");
        public static Color Stato_ChiamateDaAccettare_Color = Color.FromHex("#fbac02");
        public static Color Stato_NonAncoraAccettataDaAlcunTecnico_Color = Color.FromHex("#e74c3c");
        public static Color Stato_ChiamateDefault_Color = Color.FromHex("#1200ff");
        public static Color Stato_ChiamateRestituite_Color = Color.FromHex("#e74c3c");
        public static Color Stato_ChiamateChiuse_Color = Color.FromHex("#00a2d3");
        /// <summary>
        /// These two have no initializer and an internal setter, so they hold the struct default
        /// until code in this assembly assigns them.
        /// </summary>
        public static Color Stato_ChiamateRifiutate_Color { get; internal set; }
        public static Color Stato_ChiamateNonAssegnate_Color { get; internal set; }
        /// <summary>
        /// Color.FromHex also accepts hex strings without the leading #, as these two use.
        /// </summary>
        public static Color Chiamata_FooterBackground_Color = Color.FromHex("F6F6F6");
        public static Color Chiamate_BorderColor = Color.FromHex("E3E3E3");



        //Montaggi
        public static Color Stato_Montaggi_InEsecuzione_Color = Color.FromHex("#27ae60");

        public static Color Stato_Montaggi_Aperti_Color = Color.FromHex("#27ae61");

        /// <summary>
        /// Meter-reading states share colors in pairs: "none read" matches "not read", and "all
        /// read" matches "read", with "partially read" on its own.
        /// </summary>
        public static Color Stato_Condominio_NessunContatoreLetto_Color = Color.FromHex("#ff0000");
        public static Color Stato_Contatore_NonLetto_Color = Color.FromHex("#ff0000");
        public static Color Stato_Condominio_ContatoriParzialmenteLetti_Color = Color.FromHex("#f4df42");
        public static Color Stato_Montaggi_TuttiContatoriLetti_Color = Color.FromHex("#10ff00");
        public static Color Stato_Contatore_Letto_Color = Color.FromHex("#10ff00");

        //Tempi
        public static Color Tempi_Esempio = Color.FromHex("#7FFF00");


		public static Color Notifica_NonVista = Color.FromHex("#24e865");

        /// <summary>
        /// Branches on App.BL.version.Major. A value of 5 or more gives a white picker background,
        /// and anything lower, for example 4, gives the fixed hex shade.
        /// </summary>
        public static Style PickerStyle
        {
            get
            {
                if (App.BL.version.Major >= 5)
                {
                    return new Xamarin.Forms.Style(typeof(Picker))
                    {
                        Setters = {
                        new Setter
                        {
                            Property = Picker.BackgroundColorProperty,
                            Value = Color.White
                        }
                    }
                    };
                }

                return new Xamarin.Forms.Style(typeof(Picker))
                {
                    Setters = {
						new Setter
						{
							Property = Picker.BackgroundColorProperty,
							Value = Color.FromHex("#d3cfab")
                        }
					}
                } ;
            }
        }
        /// <summary>
        /// Same as List_Font_Bold_Style, with start horizontal alignment added.
        /// </summary>
        public static Style Label_Detail_Title_Style
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(Label))
                {
                    Setters = {
                        new Setter { Property = Label.FontSizeProperty, Value = 15 },
                        new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                        new Setter { Property = Label.YAlignProperty, Value = TextAlignment.Center},
                        new Setter { Property = Label.XAlignProperty, Value = TextAlignment.Start},
                        new Setter { Property = Label.TextColorProperty, Value = List_Font_Bold_Color},


                    }
                };
            }
        }

        /// <summary>
        /// Reads SwitchLabelFontSize and DarkLabelColor, which are declared further down. This
        /// works because the getter runs only after every static initializer has completed.
        /// </summary>
        public static Style SettingSwitchLabelStyle
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(Label))
                {
                    Setters = {
					    new Setter { Property = Label.FontSizeProperty, Value = SwitchLabelFontSize },
					    new Setter { Property = Label.YAlignProperty, Value = TextAlignment.Center},
					    new Setter { Property = Label.TextColorProperty, Value = DarkLabelColor},
                        new Setter { Property = Label.FontSizeProperty, Value = SwitchLabelFontSize},
                }
                };
            }
        }

        public static Color DarkLabelColor = Color.FromHex("#747474");
		public static Color LightLabelColor = Color.FromHex("#D5D5D5");

		/// <summary>
		/// Shared by the two setting styles; changing them affects only styles read afterwards.
		/// </summary>
		public static int SwitchLabelFontSize = 14;
		public static int SwitchInstructionLabelFontSize = 10;

		/// <summary>
		/// Uses SwitchInstructionLabelFontSize, vertical centering and LightLabelColor.
		/// </summary>
		public static Style SettingSwitchInstructionStyle
        {
            get
            {
                return new Xamarin.Forms.Style(typeof(Label))
                {
                    Setters = {
					    new Setter { Property = Label.FontSizeProperty, Value = SwitchInstructionLabelFontSize },
					    new Setter { Property = Label.YAlignProperty, Value = TextAlignment.Center},
					    new Setter { Property = Label.TextColorProperty, Value = LightLabelColor},

				    }
                };
            }
        }

        /// <summary>
        /// Both branches set the same background. Major version 5 or more adds black text and a
        /// gray placeholder, while lower versions get white text and no placeholder setter.
        /// </summary>
        public static Style TextStyle
        {
            get
            {
                if (App.BL.version.Major >= 5)
                {
                    return new Xamarin.Forms.Style(typeof(Entry))
                    {
                        Setters = {
						    new Setter
						    {
							    Property = Entry.BackgroundColorProperty,
							    Value = Color.FromHex("#d3cfab")
						    },
						    new Setter
						    {
							    Property =Entry.TextColorProperty,
							    Value = Color.Black
						    },
						    new Setter
						    {
							    Property =Entry.PlaceholderColorProperty,
							    Value = Color.Gray
						    }
					    }
                    };
                }

                return new Xamarin.Forms.Style(typeof(Entry))
                {
                    Setters = {
						new Setter
						{
							Property = Entry.BackgroundColorProperty,
							Value = Color.FromHex("#d3cfab")
						},
						new Setter
						{
							Property =Entry.TextColorProperty,
							Value = Color.White
						}
					}
                };
            }
        }

        /// <summary>
        /// Major version 5 or more gives a white background with a blue hex text color. Lower
        /// versions get the same shade and white text as the lower TextStyle branch.
        /// </summary>
        public static Style EditorStyle
        {
            get
            {
                if (App.BL.version.Major >= 5)
                {
                    return new Xamarin.Forms.Style(typeof(Editor))
                    {
                        Setters = {
                        new Setter
                        {
                            Property = Editor.BackgroundColorProperty,
                            Value = Color.FromHex("#ffffff")
                        },
                        new Setter
                        {
                            Property = Editor.TextColorProperty,
                            Value = Color.FromHex("#2e5a97")
                        },
                    }
                    };
                }

                return new Xamarin.Forms.Style(typeof(Editor))
                {
                    Setters = {
                        new Setter
                        {
                            Property = Editor.BackgroundColorProperty,
                            Value = Color.FromHex("#d3cfab")
                        },
                        new Setter
                        {
                            Property =Editor.TextColorProperty,
                            Value = Color.White
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Same version split as the properties above: white background with black text from 5 up,
        /// otherwise the shade with white text.
        /// </summary>
        public static Style TextLoginStyle
        {
            get
            {
                if (App.BL.version.Major >= 5)
                {
                    return new Xamarin.Forms.Style(typeof(Entry))
                    {
                        Setters = {
						    new Setter
						    {
							    Property = Entry.BackgroundColorProperty,
							    Value = Color.White
						    },
						    new Setter
						    {
							    Property =Entry.TextColorProperty,
							    Value = Color.Black
						    }
					    }
                    };
                } else
                {
                    return new Xamarin.Forms.Style(typeof(Entry))
                    {
                        Setters = {
						    new Setter
						    {
							    Property = Entry.BackgroundColorProperty,
							    Value = Color.FromHex("#d3cfab")
						    },
						    new Setter
						    {
							    Property =Entry.TextColorProperty,
							    Value = Color.White
						    }
					    }
                    };
                }
                
            }
        }

        public static Color Chiamata_Annullata_Cell_Color = Color.FromHex("#808080");

        /// <summary>
        /// These getter-only properties parse a new Color on each read and, unlike the public
        /// fields, cannot be reassigned.
        /// </summary>
        public static Color ImageBorderColor { get { return Color.FromHex("#fca213"); } }

        public static Color ImageLabelDetail_color { get { return Color.FromHex("#0f4288"); } }

        

        public static Color RigaEvidenziata { get { return Color.FromHex("#eae701"); } }

        public static Color LightTextColor = Color.FromHex("383838");


        /// <summary>
        /// Internal, so only code in this assembly can read or change these two values.
        /// </summary>
        internal static Color loadingColor = Color.FromHex("#0f4288");

		internal static Color loadingColor_page = Color.White;

        /// <summary>
        /// Each field is filled once by App.FileImageSource when this nested class is initialized,
        /// and the result is then shared. Field names and file names do not always match, for
        /// example Cog loads Config.png.
        /// </summary>
        public class Icons
        {
            public static FileImageSource Alert = App.FileImageSource("Alert.png");
            public static FileImageSource Resume = App.FileImageSource("Resume.png");
            public static FileImageSource Completed = App.FileImageSource("Completed.png");
            public static FileImageSource Report = App.FileImageSource("Report.png");
            public static FileImageSource Unresolved = App.FileImageSource("Unresolved.png");
            public static FileImageSource Cog = App.FileImageSource("Config.png");
            public static FileImageSource SmallCalendar = App.FileImageSource("Calendarmini.png");
            public static FileImageSource SmallClock = App.FileImageSource("Clockmini.png");
            public static FileImageSource Shadow0240 = App.FileImageSource("Shadow-0-2-4-0.png");
        }
    }
}
