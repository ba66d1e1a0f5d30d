/*
 * Exercises IIsDetect and VersionInfo against real registry hives and real temporary folders. The
 * tests create keys under HKEY_LOCAL_MACHINE and HKEY_CLASSES_ROOT and delete them at the end, so
 * they need rights to write there.
 */
using System;
using System.IO;
using Anywhere.SetupApp.Utils;
using Microsoft.Win32;
using Xunit;

namespace Anywhere.SetupApp.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void IIsDetectReadsTheInetStpKey()
        {
            const string inetStp = @"SOFTWARE\Microsoft\InetStp";
            using (var key = Registry.LocalMachine.CreateSubKey(inetStp))
            {
                // Any value counts: IsInstalled only checks that MajorVersion exists, and 10 is
                // arbitrary.
                key.SetValue("MajorVersion", 10);
            }
            Assert.True(IIsDetect.IsInstalled());

            using (var key = Registry.LocalMachine.OpenSubKey(inetStp, true))
            {
                // A key without the value must read as not installed.
                key.DeleteValue("MajorVersion");
            }
            Assert.False(IIsDetect.IsInstalled());

            // A missing key must read as not installed too. This covers the other null branch of
            // key?.GetValue.
            Registry.LocalMachine.DeleteSubKeyTree(inetStp);
            Assert.False(IIsDetect.IsInstalled());
        }

        [Fact]
        public void VersionInfoReadsTheInstalledDll()
        {
            string installed = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // The copied bin/Anywhere.dll is this test assembly, so the version it reports is the
            // test assembly's.
            Installation.Make(installed, "<configuration />");

            Assert.True(VersionInfo.IsAnywhere(installed));
            Assert.Equal("1.0.0.0", VersionInfo.GetAnywhereVersion(installed));
            Assert.False(VersionInfo.IsAnywhere(empty));
            Assert.Equal("0.0.0.0", VersionInfo.GetAnywhereVersion(empty));
        }

        [Fact]
        public void GetOcxClientVersionReadsTheRegisteredControl()
        {
            const string server = @"CLSID\{A5F47C1E-7E6F-4A5C-9449-FD0B5119AA1C}\InProcServer32";
            using (var key = Registry.ClassesRoot.CreateSubKey(server))
            {
                // The default value of InProcServer32 holds the registered DLL path. Here it
                // points at this test assembly, which reports 1.0.0.0.
                key.SetValue("", typeof(UtilsTests).Assembly.Location);
            }
            Assert.Equal("1.0.0.0", VersionInfo.GetOcxClientVersion());

            Registry.ClassesRoot.DeleteSubKeyTree(server);
            Assert.Null(VersionInfo.GetOcxClientVersion());
        }
    }
}
