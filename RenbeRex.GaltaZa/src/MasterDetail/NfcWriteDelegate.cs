/*
 * Delegate for handlers that receive a Page_NFC_Scrittura page plus a CODE string.
 */
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;

namespace RenbeRex.GaltaZa.MasterDetail
{
    public delegate void NfcWriteDelegate(Page_NFC_Scrittura page, string CODE);
}
