/*
 * Lets the user fill in the placeholders of a work description and returns the filled-in text
 * through the modal page. OnLoad adds an input for "?" and one for "*" when the description
 * contains them, plus a separator box for the "$" characters. OnInit sets the title and adds a
 * menu with a single Sostituisci action. Tapping that action runs Sostituzione, which reads the
 * inputs and writes their text over the placeholders. It then either shows an alert if a "*" or
 * "?" survives or closes the modal page with the result; the three input fields are shared state
 * that OnLoad must create before Sostituzione reads them.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeRex.GaltaZa.MasterDetail.App;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Intervento_Lavori_Sostituzione : ContentPage, Base.IPageModal, Base.IPage
    {
        /// <summary>
        /// Supplied by the host. OnInit and Sostituzione both dereference it, so it must be set
        /// before either of them runs.
        /// </summary>
        public ModalPage pageModalBase { get ; set ; }
        /// <summary>
        /// Work whose Descrizione holds the placeholders. It is only read here; the filled-in text
        /// leaves the page through Close, not through this object.
        /// </summary>
        FamigliaLavoro FamigliaLavoro { get; set; }
        /// <summary>
        /// These three fields are created in OnLoad only when the description contains "$", "*" or
        /// "?" respectively; otherwise they stay null.
        /// </summary>
        TextBoxSeparator TxtDollaro;
        TextBox TxtAsterico;
        TextBox TxtPuntoInterrogativo;

        public Page_Intervento_Lavori_Sostituzione (FamigliaLavoro famigliaLavoro)
		{
			InitializeComponent ();
            FamigliaLavoro = famigliaLavoro;
		}

        public void OnInit()
        {
            pageModalBase.Title = MasterDetail.App.BL.Get_LabelText(this.ToString(), "Title", "Sostituzione lavoro");
            pageModalBase.subTitlePage = FamigliaLavoro.CodeFamiglia + " " + FamigliaLavoro.Code + " " + FamigliaLavoro.Descrizione;
            LoadControlMenu();
        }

        public void LoadControlMenu()
        {
            Chiamata_ControlMenu chimataControlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            chimataControlMenu.Tapped += (object sender, Chiamata_ControlMenuEventArgs e) =>
            {
                // The menu item's Operazione is cast back to the enum, and only Sostituisci
                // triggers the replacement; any other value is ignored.
                var opLavoriSostituzione = (EnOperazioneLavoriSostituzione)e.Item.Operazione;

                if (opLavoriSostituzione == EnOperazioneLavoriSostituzione.Sostituisci)
                {
                    Sostituzione();
                }
            };
            ControlBar.Children.Add(chimataControlMenu);
        }

        private void Sostituzione()
        {
            // Preparazioni Array
            string[] ArrayDollaro = null;
            string[] ArrayLavoro = null;

            #region sostituzione interna famiglialavoro

            string lavoro = "";
            // Without any placeholder in the description nothing happens here and the page stays
            // open.
            if (FamigliaLavoro.Descrizione.Contains("$") || FamigliaLavoro.Descrizione.Contains("*") || FamigliaLavoro.Descrizione.Contains("?"))
            {
                // Preparazione array sostituzioni
                List<SostituzioniKey> Sostituzioni = new List<SostituzioniKey>();
                bool asterisco = false;
                bool puntoInterrogativo = false;

                // se ci sono caratteri da sostituire
                for (int i = 0; i < 5; i++)
                {
                    // Reads up to five values of the "$" box and keeps the first two characters of
                    // each, in order, as keys; these bounds match the 5 and 2 passed to
                    // TextBoxSeparator in OnLoad. Any exception, such as a missing value, a
                    // one-character value or a null box, ends only the current iteration, and
                    // characters added before it stay in the list.
                    try
                    {
                        if (TxtDollaro.Value[i] != null)
                        {
                            ArrayDollaro = TxtDollaro.Value[i].ToCharArray().Select(c => c.ToString()).ToArray();
                            for (int v = 0; v < 2; v++)
                            {
                                if (!string.IsNullOrEmpty(ArrayDollaro[v]))
                                {
                                    Sostituzioni.Add(new SostituzioniKey()
                                    {
                                        Index = i,
                                        subIndex = v,
                                        Inserita = false,
                                        Text = ArrayDollaro[v]
                                    });
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Perchè deve uscire dal array quindi va in ecceziona quando l array e mno di 5 item
                    }
                }

                // Preparazione array lavoro
                ArrayLavoro = FamigliaLavoro.Descrizione.ToCharArray().Select(c => c.ToString()).ToArray();

                // Effettuo le sostituzioni in base ai caratteri
                for (int i = 0; i < FamigliaLavoro.Descrizione.Length; i++)
                {
                    if (ArrayLavoro[i] == "$") // Effettua la sostituzione dei dollari in ordine che sono stati immessi
                    {
                        // Keys are consumed in list order. For box values "12" and "3", the "$"
                        // signs get "1", "2" and "3" from left to right.
                        var s = Sostituzioni.Where(M => !M.Inserita).FirstOrDefault();
                        if (s == null)
                        {
                            // Once the entered characters run out, this "$" is left in place and
                            // the loop goes on with the rest of the description.
                            continue;
                        }

                        // The inserted text is checked by the "*" and "?" branches below in the
                        // same iteration, so a "*" or "?" typed into the "$" box is handled like
                        // one from the description.
                        ArrayLavoro[i] = s.Text;
                        s.Inserita = true;
                    }

                    if (ArrayLavoro[i] == "*") // sostituzioni degli asterischi sono uguali per tutti.
                    {
                        if (asterisco)
                        {
                            // se relativo campo è già null allora non devo inserire nulla perchè si aginisce sempre sullo stesso campo visibile (non a 0) che va sostituito
                            // o con il valore o con niete (cancellato)
                            ArrayLavoro[i] = "";
                        }
                        else if (TxtAsterico != null && TxtAsterico.Text != "0")
                        {
                            // TxtAsterico is null only when the description has no "*" (a "*"
                            // typed into the "$" field).
                            ArrayLavoro[i] = TxtAsterico.Text;
                            // Only the first "*" takes the value and later ones are erased. If the
                            // field still reads "0", asterisco stays false, every "*" remains, and
                            // the check after the loop aborts.
                            asterisco = true;
                        }
                    }

                    if (ArrayLavoro[i] == "?") // sostituzziani dei punti interogativi sono uguali per tutti.
                    {
                        if (puntoInterrogativo)
                        {
                            ArrayLavoro[i] = "";
                        }
                        else if (TxtPuntoInterrogativo != null && TxtPuntoInterrogativo.Text != "0")
                        {
                            // TxtPuntoInterrogativo is null only when the description has no "?".
                            ArrayLavoro[i] = TxtPuntoInterrogativo.Text;
                            // Same rule as for "*": the first "?" takes the value, later ones
                            // become empty, and a "0" leaves them in place so the later check
                            // rejects the result.
                            puntoInterrogativo = true;
                        }
                    }
                }

                // For "A$$ B* C?" with "$" value "12", "*" field "5" and "?" field "3", the array
                // joins to "A12 B5 C3".
                lavoro = String.Concat(ArrayLavoro);
                // Dollar signs left over when the keys ran out are dropped here rather than
                // rejected.
                lavoro = lavoro.Replace("$", "");

                // A leftover "*" is reported before a leftover "?", and at most one alert is
                // shown. The page closes with the text only when neither placeholder remains.
                bool abort = false;
                if (lavoro.Contains("*"))
                {
                    MasterDetail.App.displayAlert(MasterDetail.App.BL.Get_LabelText(this, "Msg_SostituzioneAsterisco_Title", "Immessi dati non validi."),
                        MasterDetail.App.BL.Get_LabelText(this, "Msg_SostituzioneAsterisco", "Immessi dati non validi. Sostituzioni asterischi"), "Cancel");
                    abort = true;
                }

                if (lavoro.Contains("?") && !abort)
                {
                    MasterDetail.App.displayAlert(MasterDetail.App.BL.Get_LabelText(this, "Msg_SostituzionePuntiInterrogativi_Title", "Immessi dati non validi."), 
                        MasterDetail.App.BL.Get_LabelText(this, "Msg_SostituzionePuntiInterrogativi", "Immessi dati non validi. Sostituzioni punti interrogativi"), "Cancel");
                    abort = true;
                }

                // esco dalla pagina e restituisco il lavoro sostituito
                if (!abort) pageModalBase.Close(lavoro);
            }
            #endregion
        }

        /// <summary>
        /// Builds the single Sostituisci entry that LoadControlMenu passes to the menu; its
        /// Operazione is what the Tapped handler casts back to the enum.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            var listaOperazioni = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            listaOperazioni.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
            {
                BackgroundColor = Color.Transparent,
                IconImage = "ico_sostituzione.png",
                Operazione = EnOperazioneLavoriSostituzione.Sostituisci,
                Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioneLavoriSostituzione.Sostituisci.ToString(), "Sostituzione"),
            });

            return listaOperazioni;
        }

        public void OnLoad()
        {

            int fontSize = 15;
            // The "?" and "*" fields are added whenever the placeholder appears, and start at
            // "0", which means no substitution.
            if (FamigliaLavoro.Descrizione.Contains("?"))
            {
                // Fields go into ContentInput in the order "?", "*", "$". Both single fields use
                // the numeric keyboard.
                TxtPuntoInterrogativo = new TextBox("??", "0", "0", Color.Gray, null, fontSize);
                TxtPuntoInterrogativo.KeyBoardType = Keyboard.Numeric;
                ContentInput.Children.Add(TxtPuntoInterrogativo);
            }
            if (FamigliaLavoro.Descrizione.Contains("*"))
            {
                TxtAsterico = new TextBox("**", "0", "0", Color.Gray, null, fontSize);
                TxtAsterico.KeyBoardType = Keyboard.Numeric;
                ContentInput.Children.Add(TxtAsterico);
            }

            // Dollari collects one "$" per occurrence, so "A$$B$" gives "$$$". That string is then
            // passed twice to the separator box.
            string Dollari = "";
            string Descrizione = FamigliaLavoro.Descrizione.Substring(0);
            for (int i = 0; i < Descrizione.Length; i++)
            {
                char c = Descrizione[i];
                if (c.ToString() == "$")
                {
                    Dollari += c.ToString();
                }
            }
            if (FamigliaLavoro.Descrizione.Contains("$"))
            {
                TxtDollaro = new TextBoxSeparator(5, 2, Keyboard.Default, Dollari, Dollari);
                ContentInput.Children.Add(TxtDollaro);
            }
        }

    }

    /// <summary>
    /// Holds one character entered for a "$". Index is the value's position in the box and subIndex
    /// the character's position within it. Inserita marks the character as already written into the
    /// description.
    /// </summary>
    public class SostituzioniKey
    {
        public int Index { get; set; }
        public int subIndex { get; set; }

        public Boolean Inserita { get; set; }

        public String Text { get; set; }
    }
}
