/*
 * Fixes the JSON shape exchanged with the update service, both for the request the tool sends and
 * for a reply that leaves out optional fields.
 */
using Anywhere.SetupApp.Serialization;
using Xunit;

namespace Anywhere.SetupApp.Tests
{
    public class JsonUtilTests
    {
        [Fact]
        public void RequestSerializesUnderItsPropertyNames()
        {
            string json = JsonUtil.Serialize(new CheckUpdateRequest
            {
                AppVersion = "1.0.0.0", OS = "Windows", OSVersion = "10.0", SuiteVersion = "2.0.0.0"
            });

            // Framework45 is never set, but it still appears as null. The keys come in the order
            // written here.
            Assert.Equal("{\"AppVersion\":\"1.0.0.0\",\"Framework45\":null,\"OS\":\"Windows\",\"OSVersion\":\"10.0\",\"SuiteVersion\":\"2.0.0.0\"}", json);
        }

        [Fact]
        public void ReplyWithoutUrlDeserializes()
        {
            // No Url key, as in a reply that offers no update.
            var result = JsonUtil.Deserialize<CheckUpdateResult>("{\"Available\":false,\"Message\":\"Up to date\"}");

            Assert.False(result.Available);
            Assert.Equal("Up to date", result.Message);
            // Absent fields are left at their default rather than causing an error.
            Assert.Null(result.Url);
        }
    }
}
