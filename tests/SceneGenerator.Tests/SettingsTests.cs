/*
 * Round-trips the SceneGenerator user settings. Values loaded from the settings XML must reach the
 * plug-ins through SetValue, and Save must write them back under the SceneGenerator section in the
 * same key order.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace SceneGenerator.Tests
{
    using SceneGenerator = torneTec.MotionDesk.SceneGenerator.SceneGenerator;

    public class SettingsTests
    {
        /// <summary>
        /// Ten key=value pairs, in the order that the Road stub prints them and that Save writes
        /// them. Splitting on ", " and then on "=" rebuilds the XML below.
        /// </summary>
        private const string Stored = "LOD=3, StandardLength=40, StandardSamples=16, TransitionSlice=8, LineSegmentSample=1, "
            + "CircleSegmentSample=2, ClothoidSegmentSample=3, SplineSegmentSample=4, HeadingSample=5, SlopeSample=6";

        [Fact]
        public void LoadedSettingsReachThePluginsAndSaveWritesThemBack()
        {
            TestHost host = new TestHost();
            SceneGenerator sceneGenerator = new SceneGenerator();
            sceneGenerator.Initialize(host);
            // The first load, with only LOD=1, makes the manager create and keep the settings
            // object. The second load must then overwrite LOD with 3 in that same object.
            new XElement("UserSettings", new XElement("SceneGenerator", new XElement("LOD", 1))).Save(host.SettingsFile);
            host.UserData.Load();
            XElement section = new XElement("SceneGenerator");
            foreach (string setting in Stored.Split(new[] { ", " }, System.StringSplitOptions.None))
                section.SetElementValue(setting.Split('=')[0], setting.Split('=')[1]);
            new XElement("UserSettings", section).Save(host.SettingsFile);

            host.UserData.Load();
            string output = TestHost.Output(() => sceneGenerator.CreateScene(host.RoadFile(0)));
            // Deleting the file makes Save start from an empty UserSettings root, so the
            // comparison sees only what the settings class writes.
            File.Delete(host.SettingsFile);
            host.UserData.Save();

            Assert.Contains("settings: " + Stored, output);
            Assert.Equal(Stored, string.Join(", ",
                XElement.Load(host.SettingsFile).Element("SceneGenerator").Elements().Select(e => e.Name + "=" + e.Value)));
        }
    }
}
