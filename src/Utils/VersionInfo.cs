/*
 * Gathers version and vendor details for the setup app: the file version of a COM server
 * registered by CLSID, the file version of an install's Anywhere.dll or TouchServer.dll under its
 * bin folder, whether that DLL's company name matches, and the OS caption from WMI. The helpers
 * share no state and query the registry, file system or WMI afresh on each call.
 */
using System.Diagnostics;
using System.Management;
using System.Windows;
using Microsoft.Win32;
using System.IO;

namespace Anywhere.SetupApp.Utils
{
    public static class VersionInfo
    {
        public static string GetOcxClientVersion()
        {
            try
            {
                // The key's default value holds the server DLL path; a missing key returns null,
                // and an empty value or unreadable file throws into the catch, which also returns
                // null.
                using (var key = Registry.ClassesRoot.OpenSubKey(@"CLSID\{A5F47C1E-7E6F-4A5C-9449-FD0B5119AA1C}\InProcServer32"))
                {
                    if (key != null)
                    {
                        return FileVersionInfo.GetVersionInfo(key.GetValue("").ToString()).FileVersion;
                    }
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        public static string GetAnywhereVersion(string path)
        {
            try
            {
                string dllPath = Path.Combine(path, "bin/Anywhere.dll");
                if (File.Exists(dllPath))
                {
                    return FileVersionInfo.GetVersionInfo(dllPath).FileVersion;
                   

                }
                else
                {
                    dllPath = Path.Combine(path, @"bin\TouchServer.dll");
                    return FileVersionInfo.GetVersionInfo(dllPath).FileVersion;
                }
                

            }
            catch { return "0.0.0.0"; }

        }

         /// <summary>
         /// True only if one of the two DLLs exists and its company name contains "melmetix",
         /// compared in lower case.
         /// </summary>
         public static bool IsAnywhere(string directoryPath)
        {
            try
            {
                string path = Path.Combine(directoryPath, "bin/Anywhere.dll");
                if (File.Exists(path))
                {
                    // A null CompanyName makes ToLowerInvariant throw, so the catch turns it into
                    // false.
                    return FileVersionInfo.GetVersionInfo(path).CompanyName.ToLowerInvariant().Contains("melmetix");
                }
                else
                {
                    path = Path.Combine(directoryPath, "bin/TouchServer.dll");
                    if (File.Exists(path))
                    {
                        return FileVersionInfo.GetVersionInfo(path).CompanyName.ToLowerInvariant().Contains("melmetix");
                    }
                }
            }
            catch {}
            return false;
        }


        public static string OSName()
        {
            using (var mos = new ManagementObjectSearcher("Select Caption from Win32_OperatingSystem"))
            using (var results = mos.Get())
            {
                foreach (var managementBaseObject in results)
                {
                    // Only the first result's Caption is used; no rows gives "Unknown", and WMI
                    // errors are not caught here, so they reach the caller.
                    return managementBaseObject["Caption"] as string;
                }
            }

            return "Unknown";
        }
    }
}
