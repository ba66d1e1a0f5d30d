/*
 * Reads and writes the ServerAddress entry of the web application's web.config, and checks an
 * update service for a newer version of this tool. The constructor loads the current address, and
 * SaveAnywhere later writes back whatever ServerAddress holds. Both run only when
 * VersionInfo.IsAnywhere accepts the folder named by the AnywherePath app setting, and both find
 * the entry through FindServerAddress. CheckForAppUpdate posts a JSON request to the UpdateUrl app
 * setting. If the reply offers an update and the user agrees, it starts the given program and
 * shuts the application down.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Xml.Linq;
using Anywhere.SetupApp.Serialization;
using Anywhere.SetupApp.Utils;

namespace Anywhere.SetupApp.ViewModel
{
    public class ViewModel
    {
        /// <summary>
        /// Folder of the installed web application.
        /// </summary>
        public string AnywherePath { get; } = ConfigurationManager.AppSettings["AnywherePath"];

        /// <summary>
        /// Stays null when there is no installation, no entry or no value attribute.
        /// </summary>
        public string ServerAddress { get; set; }

        private string WebConfigPath => Path.Combine(AnywherePath, "web.config");

        public ViewModel()
        {
            if (VersionInfo.IsAnywhere(AnywherePath))
            {
                // The string cast of an XAttribute gives null for a missing attribute, and ?.
                // covers a missing entry.
                ServerAddress = (string)FindServerAddress(XDocument.Load(WebConfigPath))?.Attribute("value");
            }
        }

        private static XElement FindServerAddress(XDocument config)
        {
            // When appSettings is absent, the null-conditional chain returns null. When several
            // entries carry the key, only the first is read and written.
            return config.Root.Element("appSettings")?.Elements("add")
                .FirstOrDefault(e => (string)e.Attribute("key") == "ServerAddress");
        }

        /// <summary>
        /// Writes the server address into the web.config of the installed web application.
        /// </summary>
        public void SaveAnywhere()
        {
            // With no installation, no web.config is created.
            if (!VersionInfo.IsAnywhere(AnywherePath))
            {
                return;
            }

            // PreserveWhitespace here and DisableFormatting on save keep untouched entries exactly
            // as written.
            var config = XDocument.Load(WebConfigPath, LoadOptions.PreserveWhitespace);
            var entry = FindServerAddress(config);
            if (entry == null)
            {
                var appSettings = config.Root.Element("appSettings");
                if (appSettings == null)
                {
                    config.Root.Add(appSettings = new XElement("appSettings"));
                }
                // Appended after any existing entries. This gives the later lookup an entry to
                // find even in a bare "<configuration />".
                appSettings.Add(entry = new XElement("add", new XAttribute("key", "ServerAddress")));
            }
            // A null ServerAddress removes the value attribute instead of writing an empty one.
            entry.SetAttributeValue("value", ServerAddress);
            config.Save(WebConfigPath, SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Asks the update service for a newer version and offers to install it.
        /// </summary>
        public void CheckForAppUpdate()
        {
            var request = new CheckUpdateRequest
            {
                AppVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                OS = VersionInfo.OSName(),
                OSVersion = Environment.OSVersion.Version.ToString(),
                SuiteVersion = VersionInfo.GetAnywhereVersion(AnywherePath)
            };

            CheckUpdateResult result;
            try
            {
                // UTF-8 applies to both the posted body and the decoded reply.
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    // UploadString sends a POST by default.
                    string reply = client.UploadString(ConfigurationManager.AppSettings["UpdateUrl"], JsonUtil.Serialize(request));
                    result = JsonUtil.Deserialize<CheckUpdateResult>(reply);
                }
            }
            catch (WebException)
            {
                // An unreachable update service does not keep the tool from starting.
                return;
            }

            // Because of the short-circuit, the dialog is shown only when Available is true.
            if (result.Available &&
                MessageBox.Show(result.Message, "Update", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Started before the shutdown, so the update can run after this tool has closed.
                Process.Start(result.Url, result.Parameters);
                Application.Current.Shutdown();
            }
        }
    }
}
