/*
 * Runs PluginManager.LoadPlugins against PluginConfig.xml files written by TestHost, whose plug-in
 * directory holds only Road.dll. The returned keys are the configured Index values of the plug-ins
 * that loaded.
 */
using System.Linq;
using torneTec.MotionDesk.SceneGenerator;
using Xunit;

namespace SceneGenerator.Tests
{
    public class PluginManagerTests
    {
        [Fact]
        public void AConfiguredPluginThatIsMissingIsReported()
        {
            TestHost host = new TestHost("<Plugin Name=\"Missing\" Index=\"0\"/><Plugin Name=\"Road\" Index=\"1\"/>");
            PluginManager pluginManager = new PluginManager();

            // The DLL at index 0 is absent, so only Road at index 1 loads. That failure is
            // reported, and Create still runs the remaining plug-in.
            string output = TestHost.Output(() => Assert.Equal(new[] { 1 }, pluginManager.LoadPlugins().Keys.ToArray()));
            string created = TestHost.Output(() => pluginManager.Create(host.RoadFile(1)));

            Assert.Contains("Error SceneGenerator 31.1 #3 IDS_SCENEGENERATOR_ERROR Log: ", output);
            Assert.Contains("Missing.dll doen´t exist", output);
            Assert.Contains("Road: ", created);
        }

        [Fact]
        public void APluginIsKeyedOnlyByItsOwnName()
        {
            // Roa is a prefix of Road, and the entry named Roa must not pick up Road.dll.
            TestHost host = new TestHost("<Plugin Name=\"Roa\" Index=\"0\"/><Plugin Name=\"Road\" Index=\"1\"/>");

            TestHost.Output(() => Assert.Equal(new[] { 1 }, new PluginManager().LoadPlugins().Keys.ToArray()));
        }
    }
}
