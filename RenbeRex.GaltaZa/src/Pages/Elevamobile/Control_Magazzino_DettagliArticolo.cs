/*
 * A Xamarin.Forms panel for one warehouse item that shows the item's code and description and lets
 * the user enter a quantity in a text box kept in step with a stepper. On confirm, it sends the
 * item and the quantity, together with the document, operation, causal and warehouse codes given
 * to the constructor, to the products client's AggiungiArticoloLetto. The constructor stores those
 * codes and then calls Refresh, which rebuilds every child view and ends with Reset to set the
 * starting quantity from a device parameter. After a successful add, the panel shows a
 * confirmation message, resets the quantity and hides the item and list views. The Alert event
 * carries quantity warnings and ArticoloSalvato fires after each confirm tap.
 */
using System;
using Xamarin.Forms;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.ElevApp.Model;

using RenbeRex.AppMag.Model;
using RenbeRex.GaltaZa.BL.Model;
using ImageButton = RenbeRex.GaltaZa.BL.Control.ImageButton;


namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_Magazzino_DettagliArticolo : StackLayout
    {
        #region Properties
        /// <summary>
        /// Horizontal row that holds the confirm button; the button is added only when the item's
        /// description is not the placeholder checked in Refresh.
        /// </summary>
        StackLayout QuantitàTotale;
        Stepper txtQuantitàStepper;
        TextBox txtQuantità;
        LabelValue_Detail lblQuantità;
        LabelValue_Detail lblQuantitàTotale;
        /// <summary>
        /// Raised after every confirm tap, whether or not AggiungiArticolo actually sent the item.
        /// </summary>
        public event Refresh ArticoloSalvato;
        /// <summary>
        /// Colore di sfondo della pagina.
        /// </summary>
        public new Color BackgroundColor { get; private set; }
        public event ShowMessage Alert;
        /// <summary>
        /// Articolo da cui visualizzare le informazioni.
        /// </summary>
        public Articolo Articolo { get; set; }
        public double UltimaRilevazione { get; set; }

        /// <summary>
        /// These three panels are replaced with new instances on each Refresh, so ViewArticolo and
        /// ViewRilevazioni always act on the panels currently shown.
        /// </summary>
        public TabContent messageContent { get; set; }
        public TabContent articoloContent { get; set; }
        public TabContent listContent { get; set; }
        /// <summary>
        /// Passed unchanged to AggiungiArticoloLetto; nothing else in this class reads them.
        /// </summary>
        byte? TipoDocumento;
        byte? TipoOperazione;
        byte? CodiceCausale;
        byte? CodiceCausaleDuplicazione;
        int? CodiceMagazzinoScarico;
        int? CodiceMagazzinoCarico;

        #endregion

        #region Constructor

        /// <summary>
        /// The int warehouse codes are stored in int? fields, so they are never null here. The
        /// articolo argument must not be null, because Refresh reads its Code and Description.
        /// </summary>
        public Control_Magazzino_DettagliArticolo
        (Articolo articolo,
         byte? tipoDocumento, byte? tipoOperazione, byte? codiceCausale, byte? codiceCausaleDuplicazione,
         int codiceMagazzinoScarico, int codiceMagazzinoCarico
        )
        {
            Articolo = articolo;
            TipoOperazione = tipoOperazione;
            CodiceCausaleDuplicazione = codiceCausaleDuplicazione;
            CodiceMagazzinoScarico = codiceMagazzinoScarico;
            CodiceMagazzinoCarico = codiceMagazzinoCarico;
            TipoDocumento = tipoDocumento;
            CodiceCausale = codiceCausale;

            // Runs after Articolo is assigned, because building the views reads its fields.
            Refresh();

        }

        /// <summary>
        /// Indica se la vista dell'articolo è attiva.
        /// </summary>
        bool ViewArticolo
        {
            get
            {
                return this.articoloContent.IsVisible;
            }
            set
            {
                this.articoloContent.IsVisible = value;
            }
        }

        /// <summary>
        /// Indica se la vista delle giacenze è attiva.
        /// </summary>
        bool ViewRilevazioni
        {
            get
            {
                return this.listContent.IsVisible;
            }
            set
            {
                this.listContent.IsVisible = value;
            }
        }

        /// <summary>
        /// Creo la pagina.
        /// </summary>
        public void Refresh()
        {
            // A fresh set of controls is built on every call, so a second Refresh replaces the old
            // views instead of reusing them.
            articoloContent = new TabContent(Color.FromHex("#fdf0d0"), Color.FromHex("#ecbc5a"), 2);

            Control.LabelValue_Detail _lblcodice = new LabelValue_Detail("Articolo:",Articolo.Code,"lblArticolo");
            Control.LabelValue_Detail _lblDescrizione = new LabelValue_Detail("",Articolo.Description,"lblArticoloDescrizione");

            // The 0..99999 range matches the upper bound that Quantità_ValueChange warns about.
            txtQuantitàStepper = new Stepper() { Value = 0, Minimum = 0, Maximum = 99999, Increment = 1 };

            messageContent = new TabContent(Color.FromHex("#def0d6"), Color.FromHex("#5d6358"), 2);


            // Transparent with no border, and no children are added to it here.
            listContent = new TabContent(Color.Transparent, Color.Transparent, 0);
            #region Quantità

            StackLayout QuantitàLayout = new StackLayout() { Orientation = StackOrientation.Horizontal };

            // Starts at "0", but Reset at the end of Refresh overwrites it.
            txtQuantità = new TextBox("Quantità", "0", "", Color.FromHex("#4481ac"),null,80,20);
            txtQuantità.TextChange += new OnChange(TxtQuantità_TextChange); ;


            txtQuantitàStepper.ValueChanged += new EventHandler<ValueChangedEventArgs>(Stepper_ValueChanged);

            QuantitàLayout.Children.Add(txtQuantità);
            QuantitàLayout.Children.Add(txtQuantitàStepper);
            #endregion

            #region Conferma

            QuantitàTotale = new StackLayout() { Orientation = StackOrientation.Horizontal };


            ImageButton btnConferma = new ImageButton(new ImageButtonItem()
            {
                Text = MasterDetail.App.BL.Get_LabelText(this, "btnConferma", "Conferma"),
                IconImage = "ico_menu_salva.png"
            });
            btnConferma.Tapped += new EventHandler<ImageButtonEventArgs>(BtnConferma_Tapped);


            #endregion


            #region layout
            articoloContent.Children.Add(_lblcodice);
            articoloContent.Children.Add(_lblDescrizione);
            articoloContent.Children.Add(QuantitàLayout);
            articoloContent.Children.Add(QuantitàTotale);
            // Items whose description is exactly "** Non codificato **" get no confirm button, so
            // they cannot be added from this panel.
            if (Articolo.Description != "** Non codificato **")
            {
                QuantitàTotale.Children.Add(btnConferma);

            }

            // Clearing first keeps repeated Refresh calls from stacking duplicate panels.
            this.Children.Clear();
            this.Children.Add(articoloContent);
            messageContent.IsVisible = false;
            listContent.IsVisible = false;
            this.Children.Add(messageContent);
            this.Children.Add(listContent);

            // Net result: the item and list panels are visible and the message panel stays hidden,
            // because the setter overrides the false set above.
            ViewArticolo = true;
            ViewRilevazioni = true;
            #endregion

            // Must come last, since it writes to the text box and stepper created above.
            Reset();

        }

        void BtnConferma_Tapped(object sender, ImageButtonEventArgs e)
        {
            this.AggiungiArticolo();
            if (ArticoloSalvato != null) { ArticoloSalvato(); }
        }

        /// <summary>
        /// Aggiungo l'articolo in lista
        /// </summary>
        private void AggiungiArticolo()
        {
            // An item with a null or empty code is silently ignored.
            if (string.IsNullOrEmpty(Articolo.Code))
            {
            }

            else if (Articolo.Stato == EnStatoArticolo.Inutilizzabile)
            {
                // An unusable item only triggers an alert; nothing is sent, and the entry is reset
                // and hidden.
                MasterDetail.App.displayAlert(MasterDetail.App.BL.GetLabelText(ToString(), "Message_Magazzino_ArticoloNoNUtilizzabile", "Articolo definito non utilizzabile."), "", "Cancel");
                Reset();
                ViewArticolo = false;
                ViewRilevazioni = false;
            }
            else
            {
                // A quantity of zero or below, or unparsable text (which GetQuantità turns into
                // 0), sends nothing and leaves the views unchanged.
                double Quantità = GetQuantità();
                if (Quantità > 0)
                {
                    // The fifth argument joins family and code with no separator; for example,
                    // family "AB" and code "123" give "AB123".
                    MasterDetail.App.BL.Client.client_Products.AggiungiArticoloLetto
                    (
                        MasterDetail.App.BL.MagazzinoSequenza, TipoDocumento, TipoOperazione, CodiceCausale, CodiceCausaleDuplicazione, CodiceMagazzinoScarico,
                        CodiceMagazzinoCarico, Articolo.Code, Articolo.Famiglia + Articolo.Code, Articolo.Description, Quantità
                    );
                    // The label text is followed directly by the description, for example "Ultima
                    // lettura:" + "Vite" + " - " + "3" gives "Ultima lettura:Vite - 3".
                    this.ShowMessage(MasterDetail.App.BL.GetLabelText(this.ToString(), "AggiuntaArticolo", "Ultima lettura:") + Articolo.Description + " - " + Quantità.ToString());
                    Reset();
                    // Once hidden, the item panel stays hidden until Refresh rebuilds the views.
                    ViewArticolo = false;
                    ViewRilevazioni = false;
                }
            }

        }

        private void TxtQuantità_TextChange(string value)
        {
            try
            {

                // Setting a different value raises Stepper_ValueChanged, which writes the number
                // back into the text box in double.ToString form.
                txtQuantitàStepper.Value = Convert.ToDouble(value);
                Quantità_ValueChange();
            }
            catch
            {
                // Non-numeric text raises Alert only when a handler is attached and the text is
                // not blank, so clearing the box gives no warning.
                if (Alert != null && value.Trim() != "")
                {
                    Alert("Attenzione: indicare una quantità corretta");
                }
            }
        }

        /// <summary>
        /// Recupero la quantità del prodotto.
        /// </summary>
        public double GetQuantità()
        {
            try
            {
                return Convert.ToDouble(txtQuantità.Text);
            }
            catch
            {

            }
            return 0;

        }

        /// <summary>
        /// Resetto il messaggio e l'inserimento dei dati.
        /// </summary>
        public void Reset()
        { 

            // The parameter key is the enum value plus the Misc section byte. When the value
            // converts to 1, entry starts at quantity 1; any other value starts it at 0.
            if (Convert.ToInt32(MasterDetail.App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.ASK_MAGAZZINO_INVENTARIO_RILEVAZIONE_+(byte)EnDeviceParameterSection.Misc, EnDeviceParameterFuncion.AUTOCOMPLETE)) == 1)
            {
                txtQuantità.Text = "1";
                txtQuantitàStepper.Value = 1;
            }
            else
            {
                txtQuantità.Text = "0";
                txtQuantitàStepper.Value = 0;
            }
        }

        /// <summary>
        /// Mostra un messaggio.
        /// </summary>
        /// <param name="message">Messaggio da mostrare.</param>
        public void ShowMessage(string message)
        {
            // Only the most recent message is kept, because earlier labels are removed first.
            this.messageContent.Children.Clear();
            this.messageContent.IsVisible = true;
            Label lbl = new Label();
            lbl.Text = message;
            lbl.TextColor = Xamarin.Forms.Color.FromHex("#538552");
            this.messageContent.Children.Add(lbl);
        }

        #endregion
        #region Event
        /// <summary>
        /// Recupero la quantità inserita dall'utente.
        /// </summary>
        double QuantitàInserita
        {
            get
            {
                try
                {
                    // Same parse as GetQuantità: unparsable text counts as 0.
                    return Convert.ToDouble(txtQuantità.Text);
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gestione del cambio di quantità nel text box.
        /// </summary>
        private void Quantità_ValueChange()
        {

            // QuantitàTot ends up equal to the entered quantity; the method only raises warnings
            // and never changes the text or the stepper. For example, "-3" raises the below-zero
            // alert and "100000" raises the above-99999 alert.
            double QuantitàTot = 0;
            if (QuantitàInserita<=0)
            {
                QuantitàTot = 0;
            }
            QuantitàTot += QuantitàInserita;
            if (QuantitàTot < 0)
            {
                Alert("Attenzione: non è consentito indicare quantità inferiore a 0,00");
                return;
            }
            if (QuantitàTot > 99999)
            {
                Alert("Attenzione: quantità superiore a 99999");
                return;
            }
        }

        private void Stepper_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Mirrors the stepper into the text box and then runs the same range checks as typed
            // input.
            txtQuantità.Text = e.NewValue.ToString();
            Quantità_ValueChange();

        }
        #endregion
    }
}
