/*
 * Plain settable properties holding an availability flag with Message, Url and Parameters strings.
 */
namespace Anywhere.SetupApp.Serialization
{
    public class CheckUpdateResult
    {
        public bool Available { get; set; }
        public string Message { get; set; }
        public string Url { get; set; }
        public string Parameters { get; set; }
    }
}
