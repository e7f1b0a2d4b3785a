// Stand-in for Syncfusion.Licensing (Syncfusion WinForms is not served here). It holds no
// key: a key handed to it is not kept, and it reports that no key is valid.
using System.Diagnostics;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
            Trace.WriteLine("Syncfusion stand-in: no licence key is valid here; the key given was not registered.");
        }
    }
}
