using System.IO;

namespace Anywhere.SetupApp.Tests
{
    static class Installation
    {
        /// <summary>
        /// Makes an installed web application in the folder: bin/Anywhere.dll and a web.config.
        /// </summary>
        public static void Make(string path, string webConfig)
        {
            Directory.CreateDirectory(Path.Combine(path, "bin"));
            File.Copy(typeof(Installation).Assembly.Location, Path.Combine(path, "bin/Anywhere.dll"), true);
            File.WriteAllText(Path.Combine(path, "web.config"), webConfig);
        }
    }
}
