// Stand-in for Acr.BarCodes (not served on NuGet): the scanner asks the device screen for the code
// ("barcode" prompt); an empty answer is a cancelled scan.
using System;
using System.Threading.Tasks;
using Android.App;
using StandIn;

namespace Acr.BarCodes
{
    public class BarCodeResult
    {
        public BarCodeResult(bool success, string code) { Success = success; Code = code; }
        public bool Success { get; }
        public string Code { get; }
    }

    public class BarCodes
    {
        static Func<Activity> topActivity;

        public static BarCodes Instance { get; } = new BarCodes();

        public static void Init(Func<Activity> getTopActivity) => topActivity = getTopActivity;

        public async Task<BarCodeResult> Read()
        {
            var code = await DeviceScreen.Ask("barcode", "Scan a barcode", "the code read");
            return string.IsNullOrWhiteSpace(code) ? new BarCodeResult(false, null) : new BarCodeResult(true, code.Trim());
        }
    }
}
