/*
 * Plain settable properties holding application, operating system and suite version strings, plus
 * an optional Framework45 flag.
 */
namespace Anywhere.SetupApp.Serialization
{
    public class CheckUpdateRequest
    {
        public string AppVersion { get; set; }
        public string OS { get; set; }
        public string OSVersion { get; set; }
        public string SuiteVersion { get; set; }
        public bool? Framework45 { get; set; }
    }
}
