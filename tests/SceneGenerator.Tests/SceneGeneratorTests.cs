/*
 * Drives SceneGenerator through a TestHost the way the host does: it calls Initialize, then
 * creates scenes either through the ISceneGenerator service or through the Test menu command. That
 * command's file dialog and message box are answered from a timer. Results are read from standard
 * output, where both the messages and the Road stub's one line go.
 */
using System.IO;
using System.Xml.Linq;
using torneTec.Common.ServiceProvider;
using torneTec.MotionDeskDefinitionsLib;
using Xunit;

namespace SceneGenerator.Tests
{
    using SceneGenerator = torneTec.MotionDesk.SceneGenerator.SceneGenerator;

    public class SceneGeneratorTests
    {
        [Fact]
        public void InitializeRegistersTheServiceAndTheSettingsAndLoadsThePlugins()
        {
            TestHost host = new TestHost();
            SceneGenerator sceneGenerator = new SceneGenerator();

            string output = TestHost.Output(() => sceneGenerator.Initialize(host));

            Assert.Equal("Informational SceneGenerator 31.1 #1 IDS_COMPONENT_INITIALIZED Log", output.Trim());
            // A fresh ServiceProvider sees the same static registry, so this shows that Initialize
            // registered this very instance as the ISceneGenerator service.
            Assert.Same(sceneGenerator, new ServiceProvider().GetService(typeof(ISceneGenerator).GUID));
            Assert.NotNull(sceneGenerator.m_Visualization_SceneGenerator);
            // No settings file exists yet, so a SceneGenerator section can only come from a
            // settings class that Initialize registered with the user data manager.
            host.UserData.Save();
            Assert.NotNull(XElement.Load(host.SettingsFile).Element("SceneGenerator"));
            Assert.Contains("Road: ", TestHost.Output(() => sceneGenerator.CreateScene(host.RoadFile(1))));
            sceneGenerator.Uninitialize();
        }

        [Fact]
        public void TestCreatesTheSelectedRoadFileAndNothingOnCancel()
        {
            TestHost host = new TestHost();
            SceneGenerator sceneGenerator = new SceneGenerator();
            sceneGenerator.Initialize(host);
            string roadFile = host.RoadFile(2);
            // OnUpdateTest is what enables the host's Test menu item, and it must be true right
            // after Initialize.
            Assert.True(sceneGenerator.OnUpdateTest());

            string created = TestHost.Output(() => TestHost.Answer("Select a Road File", TestHost.Open(roadFile), sceneGenerator.OnTest));
            // Cancelling the file dialog must give no message and no plug-in run, hence the empty
            // output.
            string cancelled = TestHost.Output(() => TestHost.Answer("Select a Road File",
                dialog => TestHost.Click(dialog, "Cancel"), sceneGenerator.OnTest));

            Assert.Contains("IDS_SCENECREATION_STARTED", created);
            Assert.Contains("Road: " + roadFile + ": 2 roads", created);
            Assert.Equal("", cancelled);
        }

        [Fact]
        public void TestShowsAMessageBoxWhenCreationFails()
        {
            TestHost host = new TestHost();
            SceneGenerator sceneGenerator = new SceneGenerator();
            sceneGenerator.Initialize(host);
            string notXml = Path.Combine(host.Root, "broken.xml");
            File.WriteAllText(notXml, "no road");
            bool shown = false;

            // The outer Answer waits for a window with an empty title, the failure message box.
            // The inner Answer feeds the file dialog a file that is not XML, so loading it fails
            // during creation.
            TestHost.Answer("", messageBox => { shown = true; TestHost.Click(messageBox, "OK"); },
                () => TestHost.Answer("Select a Road File", TestHost.Open(notXml), sceneGenerator.OnTest));

            Assert.True(shown);
        }

        [Fact]
        public void CreateSceneServiceRunsThePluginsOnTheFile()
        {
            TestHost host = new TestHost();
            // The instance is not kept, so the call below reaches it only through the service
            // registry.
            new SceneGenerator().Initialize(host);
            string roadFile = host.RoadFile(2);

            string output = TestHost.Output(() =>
                ((ISceneGenerator)new ServiceProvider().GetService(typeof(ISceneGenerator).GUID)).CreateScene(roadFile));

            Assert.Contains("IDS_SCENECREATION_STARTED", output);
            Assert.Contains("Road: " + roadFile + ": 2 roads", output);
        }

        [Fact]
        public void CreateSceneReportsAMissingFile()
        {
            TestHost host = new TestHost();
            SceneGenerator sceneGenerator = new SceneGenerator();
            sceneGenerator.Initialize(host);

            string output = TestHost.Output(() => sceneGenerator.CreateScene(Path.Combine(host.Root, "none.xml")));

            Assert.Contains("Error SceneGenerator 31.1 #5 IDS_FILE_NOT_FOUND_ERROR MessageBox", output);
            Assert.DoesNotContain("Road: ", output);
        }
    }
}
