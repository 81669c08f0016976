using System;
using System.IO;
using Android.App;
using Android.OS;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages.Elevamobile;

namespace RenbeRex.GaltaZa.Droid
{
    /// <summary>
    /// Takes the customer's signature for firma (its signer and, when ModifyEnable is set, a new
    /// drawing) and hands it back through _importSignature, to which MainActivity hands callback.
    /// On this device the drawing is an image file chosen on the screen, then the signer's name is
    /// typed (none keeps the one there was); no file cancels, and the activity closes without
    /// calling back. A signature that may not be changed is only shown.
    /// </summary>
    [Activity]
    public class SignatureActivity : Activity
    {
        public static Firma firma;
        public static callbackDelegate callback;
        public static event SignatureSignedDelegate _importSignature;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var signature = firma ?? new Firma() { ModifyEnable = true };
            string title = "Firma" + (String.IsNullOrEmpty(signature.Firmatario) ? "" : ": " + signature.Firmatario);
            string path = await StandIn.DeviceScreen.Ask("signature", title, signature.ModifyEnable ? "image file of the signature drawn" : "read only");
            Finish();
            if (!signature.ModifyEnable || String.IsNullOrWhiteSpace(path))
                return;
            try
            {
                signature.FirmaImage = File.ReadAllBytes(path.Trim());
            }
            catch (Exception ex)
            {
                App.InsertLog(this.ToString(), "signature file", ex);
                return;
            }
            string signer = await StandIn.DeviceScreen.Ask("signer", "Firmatario", signature.Firmatario);
            if (!String.IsNullOrWhiteSpace(signer))
                signature.Firmatario = signer.Trim();
            if (_importSignature != null)
                _importSignature(signature);
        }
    }
}
