// Stand-in for the host application, which creates the scene generator through COM: it registers
// its user data manager, initializes the component, loads the user settings, then either creates
// the scene of the road file given on the command line through the ISceneGenerator service or
// shows a main window whose menu holds "Test"; at exit it saves the user settings.
using System;
using System.IO;
using System.Windows.Forms;
using torneTec.Common.ServiceProvider;
using torneTec.Common.UserData;
using torneTec.MotionDesk.SceneGenerator;
using torneTec.MotionDeskDefinitionsLib;
using torneTec.XDeskFrameLib2;

namespace Host
{
    public class HostApplication : _Application
    {
    }

    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            ServiceProvider serviceProvider = new ServiceProvider();
            UserDataManager userDataManager = new UserDataManager(
                Path.Combine(Environment.GetEnvironmentVariable("TORNETEC_ROOT"), "MotionDesk", "UserSettings.xml"));
            serviceProvider.RegisterService(userDataManager, typeof(IDSUserDataManager).GUID);

            SceneGenerator sceneGenerator = new SceneGenerator();
            sceneGenerator.Initialize(new HostApplication());
            userDataManager.Load();

            if (args.Length > 0)
                ((ISceneGenerator)serviceProvider.GetService(typeof(ISceneGenerator).GUID)).CreateScene(args[0]);
            else
                Application.Run(MainWindow(sceneGenerator));

            userDataManager.Save();
            sceneGenerator.Uninitialize();
        }

        private static Form MainWindow(SceneGenerator sceneGenerator)
        {
            ToolStripMenuItem test = new ToolStripMenuItem("Test", null, (s, e) => sceneGenerator.OnTest());
            ToolStripMenuItem menu = new ToolStripMenuItem("Scene Generator", null, test);
            menu.DropDownOpening += (s, e) => test.Enabled = sceneGenerator.OnUpdateTest();

            MenuStrip menuStrip = new MenuStrip();
            menuStrip.Items.Add(menu);
            Form window = new Form { Text = "Scene Generator Host", MainMenuStrip = menuStrip };
            window.Controls.Add(menuStrip);
            return window;
        }
    }
}
