/*
 * Handles NFC intents whose MIME type matches the app's custom type. It reads the tag text from
 * the first record of the first NDEF message and sends it either to an external browser or into
 * the running app. OnCreate extracts the code and picks the route from a module setting.
 * ShareToBrowser and LoadNfcPage each pass control to another activity, and LoadNfcPage finishes
 * this one once the code is handed off.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Java.IO;
using Java.Lang;
using Android.Nfc;
using System.Text;
using RenbeRex.GaltaZa.MasterDetail;

namespace RenbeRex.GaltaZa.Droid
{
    public class NFCActivityHttp : Activity
    {
        /// <summary>
        /// Only intents whose Type equals this string exactly are processed; any other type leaves
        /// the activity open with nothing done.
        /// </summary>
        public const string ViewApeMimeType =  "application/vnd.renberex.galtaza";

        private ImageView _imageView;
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (Intent == null) { return; }
           
            var mimeType = Intent.Type ?? System.String.Empty;
            if (ViewApeMimeType.Equals(mimeType))
            {
                var t = (Android.Nfc.Tag)Intent.GetParcelableExtra(Android.Nfc.NfcAdapter.ExtraTag);
                var countr = t.GetId();
                 string id = BitConverter.ToString(countr).Replace("-", string.Empty);

                var rawMessages = Intent.GetParcelableArrayExtra(NfcAdapter.ExtraNdefMessages);
                Android.OS.IParcelable[] contexts =  Intent.GetParcelableArrayExtra(NfcAdapter.ExtraTag);
                // Only the first record of the first NDEF message is read, and its raw payload
                // bytes are decoded as ASCII with no prefix stripped.
                var message= (NdefMessage)rawMessages[0];   
                var record = message.GetRecords()[0];
                string code= System.Text.Encoding.ASCII.GetString(record.GetPayload());


                // A module value of "0" sends the code to the external browser as a query
                // parameter; any other value routes it inside the app.
                if (App.BL.GetModule_Value(RenbeRex.GaltaZa.Data.DataModel.EnModulo.EnModulo_NFC_EXTERNAL_BROWSER) == "0")
                  ShareToBrowser("http://www.fieldservice.example/interventi/x.aspx?i=" + code);
                else LoadNfcPage(code);
                
            }
            

        }
        

        private void ShareToBrowser(string url)
        {
            // Adds a scheme when one is missing so that Uri.Parse gives a URL an ACTION_VIEW
            // intent can resolve.
            if (!url.StartsWith("http"))
            {
                url = "http://" + url;
            }

            var uri = Android.Net.Uri.Parse(url);
            var intent = new Intent(Intent.ActionView);

            intent.SetData(uri);
            StartActivity(intent);
        }

        private void LoadNfcPage(string code)
        {
            Android.Content.Context appContext = null;
            // The cast throws if the Forms context is not a MainActivity, and the catch then
            // leaves appContext null so the fallback branch runs.
            try
            {
                appContext = (MainActivity)Xamarin.Forms.Forms.Context;
            }
            catch
            {

            }
            // With no live MainActivity, a new VIEW intent with the host MIME type carries the
            // code in the "NFC" extra to whichever activity handles that type.
            if (appContext == null || (appContext!=null && ((Android.App.Activity)appContext).IsFinishing==true))
            {
                Intent nextScreen = new Intent(Intent.ActionView);
                nextScreen.SetType("application/vnd.renberex.galtaza.host");
                nextScreen.PutExtra("NFC", code);
                StartActivity(nextScreen);
            }
            else
            {
                // In a running app, the code is delivered only while the NFC confirmation page is
                // set.
                if (App.Page_Confirm_NFC != null)
                {
                    ((RenbeRex.GaltaZa.BL.Pages.Elevamobile.Page_NFC_Conferma)App.Page_Confirm_NFC).NFC_Letto(code);

                }

            }
            // Finishing on both branches keeps this activity from staying on the back stack.
            this.Finish();
        }
        
    }
}
