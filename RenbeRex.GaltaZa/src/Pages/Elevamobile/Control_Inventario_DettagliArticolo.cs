/*
 * Builds an inventory detail panel for one article. It loads the article's last reading and its
 * reading history from the inventory client, then lays out the article data, a quantity box paired
 * with a stepper, a running total, a zero-quantity override switch and a confirm button. Refresh
 * creates every child view, so it must run before any other member touches them; the constructor
 * calls it for that reason. Edits in the text box and in the stepper both go through
 * Quantità_ValueChange, which range-checks the value and updates the total. Confirming on a usable
 * article tries the insert and then raises ArticoloSalvato.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using RenbeRex.ElevApp.Model.Inventory;
using RenbeRex.Global.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_Inventario_DettagliArticolo : StackLayout
    {
        /// <summary>
        /// Override switch that lets a quantity of exactly 0 be saved; its row ForzaQuantità is
        /// shown only while the entered quantity is 0.
        /// </summary>
        Switch chkForzaQuantità;
        LabelValue_Detail lblForzaQuantità;
        StackLayout ForzaQuantità;
        StackLayout QuantitàTotale;
        /// <summary>
        /// Mirrors txtQuantità in both directions, bounded from 0 to 99999 in steps of 1.
        /// </summary>
        Stepper txtQuantitàStepper;
        RenbeRex.GaltaZa.Control.TextBox txtQuantità;
        LabelValue_Detail lblQuantità;
        LabelValue_Detail lblQuantitàTotale;
        /// <summary>
        /// Raised after the confirm button is tapped on an article not marked Inutilizzabile,
        /// whether or not a reading was actually inserted.
        /// </summary>
        public event Refresh ArticoloSalvato;
        public new Color BackgroundColor { get; private set; } 
        public event RenbeRex.GaltaZa.Pages.Elevamobile.ShowMessage Alert;
        public Article Articolo { get; set; }
        /// <summary>
        /// Last stored reading for the article, where -1 means none; loaded by Refresh and used as
        /// the base of the displayed total.
        /// </summary>
        public double UltimaRilevazione { get; set; }
        public int MagazzinoCode { get; set; }
        /// <summary>
        /// Reading number passed to the insert call.
        /// </summary>
        public int NumeroRilevazione { get; set; }
        /// <summary>
        /// Readings listed by ShowListaRilevazioni; entries equal to -1 are skipped.
        /// </summary>
        public List<double> Rilevazioni { get; set; }
        public RenbeRex.GaltaZa.BL.Control.TabContent messageContent { get; set; }
        public RenbeRex.GaltaZa.BL.Control.TabContent articoloContent { get; set; }
        public RenbeRex.GaltaZa.BL.Control.TabContent listContent { get; set; }
        /// <summary>
        /// Stores the inputs and calls Refresh. Refresh reloads Rilevazioni from the inventory
        /// client, so the list passed here is replaced. Any non-positive rilevazione, such as -3,
        /// is stored as 0.
        /// </summary>
        public Control_Inventario_DettagliArticolo(Article articolo, int rilevazione, List<double> rilevazioni, int magazzino)
        {
            Articolo = articolo;
            if (rilevazione > 0)
            {
                NumeroRilevazione = rilevazione;
            }
            else
            {
                NumeroRilevazione = 0;
            }
            Rilevazioni = rilevazioni;
            MagazzinoCode = magazzino;
            Refresh();
            
        }
        /// <summary>
        /// Proxy to the article panel's visibility; valid only after Refresh has created
        /// articoloContent.
        /// </summary>
        bool ViewArticolo
        {
            get
            {
                return articoloContent.IsVisible;
            }
            set
            {
                articoloContent.IsVisible = value;
            }
        }
        bool ViewRilevazioni {
            get { return listContent.IsVisible; }
            set { listContent.IsVisible = value; }
         }

        /// <summary>
        /// Rebuilds the whole panel from scratch. New panels and controls are created, and the
        /// handlers are attached to the new text box, stepper and button. The old children are
        /// cleared before the new panels are added, so calling this again discards any quantity
        /// typed so far.
        /// </summary>
        public void Refresh()
        {
            articoloContent = new BL.Control.TabContent(Color.FromHex("#fdf0d0"), Color.FromHex("#ecbc5a"), 2);
            //Carico l'ultima rilevazione per l'articolo specificato 
            UltimaRilevazione = App.BL.Client.client_Inventory.Get_Rilevazione(MagazzinoCode, Articolo.Family, Articolo.Code, "");
            Rilevazioni = App.BL.Client.client_Inventory.Get_Rilevazioni(MagazzinoCode, Articolo.Family, Articolo.Code, "");
            LabelValue_Detail lblArticolo = new LabelValue_Detail("Articolo:", Articolo.Family + "-" + Articolo.Code, "lblArticolo");
            LabelValue_Detail lblArticoloDescrizione = new LabelValue_Detail("", Articolo.Description, "lblArticoloDescrizione");
            LabelValue_Detail lblUM = new LabelValue_Detail("UM:", Articolo.Um, "lblUM");
            // The value text is overwritten just below, so a -1 reading shows as nessuna instead
            // of -1.
            LabelValue_Detail lblQuantitàPrecedente = new LabelValue_Detail("quantità rilevata in precedenza:", UltimaRilevazione.ToString(), "lblQuantitàPrecedente");
            if (UltimaRilevazione != -1)
            {
                lblQuantitàPrecedente.ValueText =  UltimaRilevazione.ToString();
            }
            else
            {
                lblQuantitàPrecedente.ValueText = "nessuna";
            }
            txtQuantitàStepper = new Stepper();
            txtQuantitàStepper.Value = 0.0000;
            txtQuantitàStepper.Minimum = 0;
            txtQuantitàStepper.Maximum = 99999;
            txtQuantitàStepper.Increment = 1;
            messageContent = new BL.Control.TabContent(Color.FromHex("#def0d6"),  Color.FromHex("#5d6358"), 2);
            listContent = new BL.Control.TabContent(Color.Transparent, Color.Transparent, 0);

            StackLayout qt = new StackLayout() { Orientation = StackOrientation.Horizontal };
            txtQuantità = new RenbeRex.GaltaZa.Control.TextBox("Quantità", "0", "", Color.FromHex("#4481ac"),null,80, 20);
            txtQuantità.TextChange += TxtQuantità_TextChange;
            this.txtQuantitàStepper.ValueChanged += Stepper_ValueChanged;
            qt.Children.Add(txtQuantità);
            qt.Children.Add(txtQuantitàStepper);

            #region forza quantità
            lblForzaQuantità = new LabelValue_Detail("Forza quantità = 0:", "", "lblForzaQuantità");
            chkForzaQuantità = new Switch();
            ForzaQuantità = new StackLayout() { Orientation = StackOrientation.Horizontal };
            #endregion
            
            QuantitàTotale = new StackLayout() { Orientation = StackOrientation.Horizontal };


            ForzaQuantità.Children.Add(lblForzaQuantità);
            ForzaQuantità.Children.Add(chkForzaQuantità);
            // The value starts as the unit of measure and is replaced by the sum once a quantity
            // change reaches aggiornaQuantitaTotale.
            lblQuantitàTotale = new LabelValue_Detail("quantità totale:", Articolo.Um, "lblQuantitàTotale");
            RenbeRex.GaltaZa.BL.Control.ImageButton btnConferma = new RenbeRex.GaltaZa.BL.Control.ImageButton(new BL.Control.ImageButtonItem() { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "btnConferma", "Conferma"), IconImage = "ico_menu_salva.png" });
            btnConferma.Tapped += BtnConferma_Tapped;


            articoloContent.Children.Add(lblArticolo);
            articoloContent.Children.Add(lblArticoloDescrizione);
            articoloContent.Children.Add(lblUM);
            articoloContent.Children.Add(lblQuantitàPrecedente);
            QuantitàTotale.Children.Add(lblQuantitàTotale);

            //la qunatità di non codiicati non si può rilevare
            if (Articolo.Description != "** Non codificato **") 
            {
                // The description match is exact and case-sensitive.
                QuantitàTotale.Children.Add(btnConferma);
            }
            articoloContent.Children.Add(qt);
            articoloContent.Children.Add(QuantitàTotale);
            articoloContent.Children.Add(ForzaQuantità);



            // Clearing first keeps repeated Refresh calls from stacking duplicate panels.
            this.Children.Clear();
            this.Children.Add(articoloContent);

            // The message panel stays hidden until ShowMessage is called; ShowListaRilevazioni,
            // just below, makes the list panel visible again.
            messageContent.IsVisible = false;
            listContent.IsVisible = false;
            this.Children.Add(messageContent);
            this.Children.Add(listContent);

            ViewArticolo = true;
            ViewRilevazioni = true; 
            ShowListaRilevazioni();
            // Reset runs last, after every control exists, so the device's default quantity is
            // applied to both the text box and the stepper.
            Reset();
        }

        /// <summary>
        /// Copies a parsable value to the stepper and validates it. Unparsable text raises Alert
        /// only when it is not blank and a handler is attached, so clearing the box is silent.
        /// Setting the stepper value can in turn raise Stepper_ValueChanged when the value differs.
        /// </summary>
        private void TxtQuantità_TextChange(string value)
        {
            try
            {
                txtQuantitàStepper.Value = Convert.ToDouble(value);
                Quantità_ValueChange();
            }
            catch
            {
                if (Alert != null && value.Trim() != "")
                {
                    Alert("Attenzione: indicare una quantità corretta");
                }

            }
        }

        //Conferma la lettura dell'articolo 
        private void BtnConferma_Tapped(object sender, BL.Control.ImageButtonEventArgs e)
        {
            //verifico se lo stato dell'articolo è utilizzabile, posso inserire l'atricolo per l'inventario
            if (Articolo.StatoArticolo != RenbeRex.AppMag.Model.EnStatoArticolo.Inutilizzabile) 
            {
                // ArticoloSalvato below fires even when this call inserts nothing, for example a
                // zero quantity with the override off.
                AggiungiArticoloAdInventario();
                if (ArticoloSalvato != null)
                {
                    ArticoloSalvato();
                }
            }
            else
            {
                //se lo stato dell'articolo è inutilizzabile segnalo che non è possibile procedere con la rilevazione
                RenbeRex.GaltaZa.MasterDetail.App.displayAlert(RenbeRex.GaltaZa.MasterDetail.App.BL.GetLabelText(this.ToString(), "Message_Inventario_ArticoloNonUtilizzabile", "Articolo definito non utilizzabile"), "", "Cancel");
            }
      

        }


        /// <summary>
        /// Any parse failure yields 0, which AggiungiArticoloAdInventario treats as a zero quantity
        /// that needs the override.
        /// </summary>
        private double GetQuantità() 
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


        //inserisco l'articolo nell'inventario
        private void AggiungiArticoloAdInventario() 
        {
            // Nothing is saved unless the article has both a family and a code.
            if (!string.IsNullOrEmpty(Articolo.Family) && !string.IsNullOrEmpty(Articolo.Code))
            {

                double Quantità = GetQuantità();
                bool forzaQuantità = chkForzaQuantità.IsToggled;
                // Saves when the quantity is positive, or exactly 0 with the override on. For
                // example, 0 with the switch off, or -2, skips the insert and leaves the panel
                // unchanged.
                if ((Quantità == 0 & forzaQuantità) | (Quantità > 0))
                {
                    List<Validation> notifica = App.BL.Client.client_Inventory.Insert_ArticoloInventario(MagazzinoCode, Articolo.Family, Articolo.Code, Quantità, NumeroRilevazione);
                    // Shows the text of the first returned validation after the last-reading
                    // label; this expects the list to hold at least one entry.
                    ShowMessage(RenbeRex.GaltaZa.MasterDetail.App.BL.GetLabelText(this.ToString(), "AggiuntaArticolo", "Ultima lettura:") + notifica[0].Text);

                    // Redraws the history from Rilevazioni as loaded by the last Refresh and
                    // resets the quantity. Both the article and list panels are then hidden,
                    // leaving only the message panel visible.
                    ShowListaRilevazioni();
                    Reset();
                    ViewArticolo = false;
                    ViewRilevazioni = false;

                }
            }
        }

        /// <summary>
        /// Restores the default quantity: 1 when the STATO_INVENTARIO_STEP_PEZZI / FINE device
        /// parameter converts to 1, otherwise 0. Both controls are set, so the stepper handler also
        /// recomputes the total when the value changes.
        /// </summary>
        public void Reset()
        {

            if (Convert.ToInt32(App.BL.Client.client_Users.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.STATO_INVENTARIO_STEP_PEZZI, RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.FINE)) == 1)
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
        /// Replaces any previous message with a single label and makes the message panel visible.
        /// </summary>
        public void ShowMessage(string message)
        {
            messageContent.Children.Clear();
            messageContent.IsVisible = true;
            Label val = new Label();
            val.Text = message;
            val.TextColor = Color.FromHex("#538552");
            this.messageContent.Children.Add(val);
        }

        public void ShowListaRilevazioni()
        {
            listContent.Children.Clear();
            listContent.IsVisible = true;
            // The counter advances for every entry, including skipped -1 values, so numbers match
            // positions in the source list. For example, [4, -1, 7] shows Rilevazione 1 = 4 and
            // Rilevazione 3 = 7.
            int i = 1;
            BL.Control.TabContent backListRilevazioni = new BL.Control.TabContent(Color.FromHex("#fdf0d0"), Color.FromHex("#f1be54"), 2);
            foreach (double ril in this.Rilevazioni)
            {
                if (ril != -1)
                {
                    Label val = new Label();
                    val.Text = "Rilevazione " + i + " = " + ril;
                    val.TextColor = Color.FromHex("#538552");
                    backListRilevazioni.Children.Add(val);
                }
                i++;

            }
            listContent.Children.Add(backListRilevazioni);
        }



        /// <summary>
        /// Current text box value as a number, or 0 when it does not parse.
        /// </summary>
        double QuantitàInserita
        {
            get
            {
                try
                {
                    return Convert.ToDouble(txtQuantità.Text);
                }
                catch
                {
                    return 0;
                }
            }
        }


        /// <summary>
        /// Range-checks the entered quantity; quantToInsert ends equal to QuantitàInserita. A value
        /// below 0 or above 99999 raises Alert and leaves the total as it was; otherwise the total
        /// is recomputed.
        /// </summary>
        private void Quantità_ValueChange()
        {

            double quantToInsert = 0;

            if (QuantitàInserita <= 0)
            {
                quantToInsert = 0;
            }

            quantToInsert = quantToInsert + QuantitàInserita;

            if (quantToInsert < 0)
            {
                this.Alert("Attenzione: non è consentito indicare quantità inferiore a 0,00");
                return;
            }
            if (quantToInsert > 99999)
            {
                this.Alert("Attenzione: quantità superiore a 99999");
                return;
            }

            aggiornaQuantitaTotale();
        }

        private void aggiornaQuantitaTotale()
        {
            // A missing previous reading (-1) counts as 0. For example, previous 5 and entered 3
            // show a total of 8, while no previous reading and entered 3 show 3.
            double PrecRil = UltimaRilevazione == -1 ? 0 : UltimaRilevazione;
            double quant = QuantitàInserita;
            lblQuantitàTotale.ValueText = (QuantitàInserita + PrecRil).ToString();
            //la funzione forza la quantità deve essere visibile solo se si ha come quantità 0 come rilevazione, perché allora ha senso utilizzarla 
            if (quant == 0) 
            {
                ForzaQuantità.IsVisible = true;
                // The switch is turned off each time the quantity lands on 0, so the override must
                // be set again after every such edit.
                chkForzaQuantità.IsToggled = false;
            }
            else
            {
                ForzaQuantità.IsVisible = false;
            }
           
        }
        /// <summary>
        /// Copies the stepper value into the text box and then validates it.
        /// </summary>
        private void Stepper_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            this.txtQuantità.Text = e.NewValue.ToString();
            Quantità_ValueChange();
        }



    }
}
