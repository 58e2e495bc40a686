/*
 * Runs as a COM component of the host application and ties settings, service registration and
 * plug-ins together. Initialize registers the settings type for user data, registers this object
 * as the ISceneGenerator service, loads the plug-ins and hands the PluginManager to
 * SceneGeneratorSettings so that deserialized settings reach the plug-ins. Scene creation has two
 * entry points, the menu handler OnTest with a file dialog and CreateScene with a given path, and
 * both delegate to PluginManager.Create. Both skip creation while Initialize has not yet set the
 * plug-in manager.
 */
using System;
using System.Linq;
using torneTec.XDeskFrameLib2;
using torneTec.Visualization3DLib;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using torneTec.MotionDesk.SceneGenerator.Interfaces;
using torneTec.Messages;
using System.IO;
using torneTec.Common.ServiceProvider;
using torneTec.Common.UserData;
using torneTec.MotionDeskDefinitionsLib;
using torneTec.SceneGenerator.Messages;


namespace torneTec.MotionDesk.SceneGenerator
{
    [ComVisible(true), ComDefaultInterface(typeof(ISceneGenerator))]
    public class SceneGenerator : IInteropBase, IInteropMenu, ISceneGenerator
    {

        private _Application m_Application = null;
        public Visualization_SceneGenerator m_Visualization_SceneGenerator = null;
        /// <summary>
        /// Stays null until Initialize runs, and both creation entry points do nothing while it is
        /// null.
        /// </summary>
        internal PluginManager plginMgr;
        #region Interface Initialization and Uninitialization
        /// <summary>
        /// Called after the components DevelopmentTool instance has been created.
        /// Use this function to do initialization stuff with the DevelopmentTool object.
        /// </summary>
        #region IInteropBase Members

        public void Initialize(_Application application)
        {
            MessageManager.Instance.Submit(new IDS_COMPONENT_INITIALIZED());
            // The same service provider is used both to fetch the user data manager and to
            // register this component.
            ServiceProvider serviceProvider = new ServiceProvider();

            // The cast with "as" yields null when the service is not an IDSUserDataManager, and
            // the next line would then throw.
            IDSUserDataManager userDataManager = serviceProvider.GetService(typeof(IDSUserDataManager).GUID) as IDSUserDataManager;
            userDataManager.RegisterUserData(UserSettingsLevel.User, typeof(SceneGeneratorSettings).GUID.ToString());

            m_Application = application;
            serviceProvider.RegisterService(this, typeof(ISceneGenerator).GUID);
            m_Visualization_SceneGenerator = new Visualization_SceneGenerator();

            //Load plugins from Plugin CinfigFile
            plginMgr = new PluginManager();
            // The returned dictionary is discarded because the manager keeps it in its own field.
            // If the config cannot be loaded, the exception leaves Initialize here, so the next
            // line is not reached.
            plginMgr.LoadPlugins();
            // Must follow loading: SceneGeneratorSettings.Deserialize calls SetUserSettingValues
            // through this static reference.
            SceneGeneratorSettings.mPluginManager = plginMgr;
        }

        public void Uninitialize()
        {
            // The application reference is released and the MessageManager disposed; the plug-in
            // manager and the COM objects stay referenced.
            m_Application = null;
            MessageManager.Instance.Dispose();
        }
        #endregion
        #endregion
        /// <summary>
        /// Called, if the menu item is invoked.
        /// </summary>
        #region IInteropMenu Members

        public void OnTest()
        {
            try
            {
                if (plginMgr != null)
                {
                    string RoadNetworkFile = System.Environment.GetEnvironmentVariable("DEVPATH") + "\\Roads\\PaderbornMaps.xml";

                    OpenFileDialog opnFileDialog = new OpenFileDialog();
                    opnFileDialog.Filter = "Road Files|*.xml";
                    opnFileDialog.Title = "Select a Road File";

                    // Cancelling the dialog ends the handler without any message or scene
                    // creation.
                    if (opnFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        RoadNetworkFile = opnFileDialog.FileName;

                        MessageManager.Instance.Submit(new IDS_SCENECREATION_STARTED());
                        Cursor.Current = Cursors.WaitCursor;
                        plginMgr.Create(RoadNetworkFile);
                        // If Create throws, this reset is skipped and control passes straight to
                        // the catch below.
                        Cursor.Current = Cursors.Default;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from the dialog or the plug-ins ends up here and is shown in a
                // message box rather than in the message log.
                MessageBox.Show("Exception occured while creating Geometry " + ex.Message);
            }
        }

        public bool OnUpdateTest()
        {
            //Always allow to access Test
            return true;
        }

        #endregion

        #region ISceneGenerator Members

        /// <summary>
        /// Unlike OnTest, this method checks that the file exists and has no exception handler. It
        /// submits the started message even when the file is missing, and it does nothing further
        /// when no plug-in manager exists.
        /// </summary>
        public void CreateScene(string roadNetworkFile)
        {
            MessageManager.Instance.Submit(new IDS_SCENECREATION_STARTED());

            if (File.Exists(roadNetworkFile))
            {
                if (plginMgr != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    plginMgr.Create(roadNetworkFile);
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                MessageManager.Instance.Submit(new IDS_FILE_NOT_FOUND_ERROR());
            }

        }

        #endregion
    }
}
