/*
 * Gives each test a throwaway host environment. A temp root holds the plug-in directory, and the
 * manager that loads and saves the settings file is placed in the shared service registry. Helpers
 * capture standard output and answer modal windows by title. A test builds the TestHost before
 * SceneGenerator.Initialize so that both exist when Initialize runs. The environment variable, the
 * service registry and the console are process-wide, which is why the assembly turns off parallel
 * tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.ServiceProvider;
using torneTec.Common.UserData;
using torneTec.MotionDesk.SceneGenerator;
using torneTec.XDeskFrameLib2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SceneGenerator.Tests
{
    /// <summary>
    /// Plays the host's part: a TORNETEC_ROOT whose MotionDesk\bin holds the Road plug-in and a
    /// PluginConfig.xml, a registered user data manager, and the host's message output read back.
    /// </summary>
    internal class TestHost : _Application
    {
        /// <summary>
        /// A new GUID-named directory per instance, so each test has its own settings file and road
        /// file.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        public readonly UserDataManager UserData;

        /// <param name="pluginConfig">the Plugin elements of PluginConfig.xml; the shipped file when null</param>
        public TestHost(string pluginConfig = null)
        {
            string bin = Path.Combine(Root, "MotionDesk", "bin");
            Directory.CreateDirectory(bin);
            string here = AppDomain.CurrentDomain.BaseDirectory;
            // Road.dll, and PluginConfig.xml when none is given, must sit in the test's output
            // directory; File.Copy throws otherwise.
            File.Copy(Path.Combine(here, "Road.dll"), Path.Combine(bin, "Road.dll"));
            if (pluginConfig == null)
                File.Copy(Path.Combine(here, "PluginConfig.xml"), Path.Combine(bin, "PluginConfig.xml"));
            else
                File.WriteAllText(Path.Combine(bin, "PluginConfig.xml"), "<PluginConfig><Assemblies>" + pluginConfig + "</Assemblies></PluginConfig>");
            // This is process-wide, so the most recently created TestHost decides where the
            // plug-in manager looks.
            Environment.SetEnvironmentVariable("TORNETEC_ROOT", Root);

            UserData = new UserDataManager(SettingsFile);
            // The registry is static and keyed by GUID, so this replaces the manager registered by
            // any earlier test.
            new ServiceProvider().RegisterService(UserData, typeof(IDSUserDataManager).GUID);
            // The dictionary is static, so without this clear its contents would carry over from
            // one test to the next.
            SceneGeneratorSettings.mDUserSettingsData.Clear();
        }

        public string SettingsFile
        {
            get { return Path.Combine(Root, "UserSettings.xml"); }
        }

        public string RoadFile(int roads)
        {
            // The file name is fixed, so each call overwrites the last. For example, RoadFile(2)
            // writes two empty road elements, which the Road stub reports as 2 roads.
            string file = Path.Combine(Root, "roads.xml");
            File.WriteAllText(file, "<OpenDRIVE>" + string.Concat(Enumerable.Repeat("<road/>", roads)) + "</OpenDRIVE>");
            return file;
        }

        /// <summary>What the action writes to standard output, where the host's messages go.</summary>
        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally so that a failing assertion inside the action does not leave
                // the console redirected for later tests.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>Acts on the first window with that title that the action shows.</summary>
        public static void Answer(string title, Action<Form> answer, Action action)
        {
            // A Windows Forms timer ticks on the UI thread through the message loop. It can only
            // fire while the action is blocked in a modal window's loop, and it polls every 100
            // ms.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form window = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Text == title);
                if (window != null)
                {
                    // The timer stops before answering, so only the first matching window is
                    // handled and a long answer is not entered again on the next tick.
                    timer.Stop();
                    answer(window);
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposed in finally so that a timer which never fired cannot answer a window
                // shown by a later test.
                timer.Dispose();
            }
        }

        /// <summary>Answers the file dialog with that file.</summary>
        public static Action<Form> Open(string file)
        {
            return dialog =>
            {
                // The first combo box with empty text is taken as the file name box; First throws
                // when no such box exists.
                dialog.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = file;
                Click(dialog, "Open");
            };
        }

        public static void Click(Form window, string button)
        {
            // PerformClick raises the button's Click as a user click would; First throws when no
            // button has that text.
            window.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
        }
    }
}
