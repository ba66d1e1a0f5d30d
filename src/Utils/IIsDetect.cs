using Microsoft.Win32;

namespace Anywhere.SetupApp.Utils
{
    public static class IIsDetect
    {
        /// <summary>
        /// True when IIS has recorded its major version in the registry.
        /// </summary>
        public static bool IsInstalled()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\InetStp"))
            {
                return key?.GetValue("MajorVersion") != null;
            }
        }
    }
}
