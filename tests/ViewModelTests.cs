/*
 * Checks that SaveAnywhere writes an address that a fresh ViewModel reads back, and that it leaves
 * folders without an installation alone. The folder is relative to the working directory, where
 * the App.config setting also points. The constructor runs before each test and deletes any
 * leftover folder.
 */
using System.IO;
using Xunit;

namespace Anywhere.SetupApp.Tests
{
    public class ViewModelTests
    {
        // The folder named by AnywherePath in App.config.
        private const string AnywherePath = "Anywhere";

        public ViewModelTests()
        {
            if (Directory.Exists(AnywherePath))
            {
                Directory.Delete(AnywherePath, true);
            }
        }

        [Fact]
        public void SaveAnywhereWritesTheAddressThatTheNextStartReads()
        {
            // The "Other" entry before ServerAddress checks that neighbouring entries survive the
            // rewrite.
            Installation.Make(AnywherePath,
                "<configuration>\n  <appSettings>\n    <add key=\"Other\" value=\"kept\" />\n    <add key=\"ServerAddress\" value=\"old.example\" />\n  </appSettings>\n</configuration>");
            var vm = new ViewModel.ViewModel();
            Assert.Equal("old.example", vm.ServerAddress);

            vm.ServerAddress = "new.example";
            vm.SaveAnywhere();

            Assert.Equal("new.example", new ViewModel.ViewModel().ServerAddress);
            // An exact text match, so it depends on whitespace and formatting being preserved on
            // save.
            Assert.Contains("<add key=\"Other\" value=\"kept\" />", File.ReadAllText(Path.Combine(AnywherePath, "web.config")));
        }

        [Fact]
        public void SaveAnywhereAddsAMissingEntry()
        {
            Installation.Make(AnywherePath, "<configuration />");
            var vm = new ViewModel.ViewModel();
            // No appSettings element, so the constructor finds no entry.
            Assert.Null(vm.ServerAddress);

            vm.ServerAddress = "new.example";
            vm.SaveAnywhere();

            // SaveAnywhere had to create both appSettings and the entry for this read to succeed.
            Assert.Equal("new.example", new ViewModel.ViewModel().ServerAddress);
        }

        [Fact]
        public void NoInstallationGetsNoWebConfig()
        {
            // The folder exists but holds no bin/Anywhere.dll, so it does not count as an
            // installation.
            Directory.CreateDirectory(AnywherePath);
            var vm = new ViewModel.ViewModel { ServerAddress = "new.example" };

            vm.SaveAnywhere();

            Assert.False(File.Exists(Path.Combine(AnywherePath, "web.config")));
        }
    }
}
