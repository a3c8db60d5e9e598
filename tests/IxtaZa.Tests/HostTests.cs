using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IxtaZa.Tests
{
    public class HostTests
    {
        [Fact]
        public void OpensHandWrittenDrawingAndSavesItBackUnchanged()
        {
            using (var h = new HostProcess("Loader.NET48.dll", "IxtaZa.Contracts.dll"))
            {
                string example = Path.Combine(HostProcess.BuildDir, "..", "stubs", "AutoCAD", "example.json");
                File.Copy(example, h.Path_("drawing.json"));
                string output = h.Run("drawing.json", "NETLOAD " + h.Path_("Loader.NET48.dll"), "SAVE saved.json");
                Assert.Contains("Saved saved.json", output);
                Assert.True(JToken.DeepEquals(JObject.Parse(File.ReadAllText(example)), JObject.Parse(File.ReadAllText(h.Path_("saved.json")))), output);
            }
        }
    }
}
