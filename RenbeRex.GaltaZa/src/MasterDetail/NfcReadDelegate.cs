/*
 * Delegate for handlers that receive the Page_NFC_Conferma page instance involved.
 */
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;

namespace RenbeRex.GaltaZa.MasterDetail
{
    public delegate void NfcReadDelegate(Page_NFC_Conferma page);
}
