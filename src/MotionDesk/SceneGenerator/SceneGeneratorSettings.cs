using System;
using System.Collections.Generic;


using System.Runtime.InteropServices;
using System.Windows.Forms;

using torneTec.Common.Serialization;
using torneTec.Common.UserData;

using torneTec.XDeskFrameLib2;
using torneTec.Visualization3DLib;

using torneTec.MotionDesk.SceneGenerator.Interfaces;
using torneTec.Messages;
using torneTec.Common.ServiceProvider;

namespace torneTec.MotionDesk.SceneGenerator
{
    /// <summary>
    /// ClassInterfaceType.None exposes only the implemented interface to COM.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class SceneGeneratorSettings : IDSUserDataInternal
    {
        private IDSUserDataInternal m_Parent = null;

        private UserSettingsLevel m_UserLevelSettings = UserSettingsLevel.User;

        #region user data
        /// <summary>
        /// Defaults used when a key is missing from the stored settings and written back on
        /// Serialize.
        /// </summary>
        private int LOD = 1;
        private int StandardLength = 50;
        private int StandardSamples = 32;
        private int TransitionSlice = 32;
        /// <summary>
        /// Static, so all instances and the plug-in manager share one table; Deserialize empties
        /// and fills it, and Serialize writes its sampling keys back.
        /// </summary>
        public static Dictionary<string, string> mDUserSettingsData = new Dictionary<string, string>();
        /// <summary>
        /// Set by SceneGenerator.Initialize; Deserialize depends on it being non-null.
        /// </summary>
        public static PluginManager mPluginManager = null;
        #endregion
        #region IDSUserData Members

        public void Deserialize(IDSSerialize stream)
        {
            try
            {
                mDUserSettingsData.Clear();

                // First, open a section
                string key = "SceneGenerator";
                // An open result of 0 means success; otherwise nothing is read but the section is
                // still closed in finally.
                if (stream.OpenSection(ref key) == 0)
                {
                    //Read User Data
                    key = "LOD";
                    object value;
                    if (stream.ReadData(ref key, out value) == 0)
                    { 
                        mDUserSettingsData.Add(key, System.Convert.ToString(value)); 
                        // A value that does not convert to int throws after the string was already
                        // added, and the remaining keys are skipped.
                        LOD = System.Convert.ToInt32(value);

                        
                    }
                    key = "StandardLength";
                    if (stream.ReadData(ref key, out value) == 0)
                    {                        
                        mDUserSettingsData.Add(key, System.Convert.ToString(value));
                        StandardLength = System.Convert.ToInt32(value);
                    }

                    key = "StandardSamples";
                    if (stream.ReadData(ref key, out value) == 0)
                    {                     
                        mDUserSettingsData.Add(key, System.Convert.ToString(value));
                        StandardSamples = System.Convert.ToInt32(value);
                    }

                    key = "TransitionSlice";
                    if (stream.ReadData(ref key, out value) == 0)
                    {                        
                        mDUserSettingsData.Add(key, System.Convert.ToString(value));
                        TransitionSlice = System.Convert.ToInt32(value);
                    }

                    // The sampling keys from here on are only stored as strings for the plug-ins;
                    // they have no typed field, and Serialize writes them back from the table.
                    key = "LineSegmentSample";
                    if (stream.ReadData(ref key, out value) == 0)
                    {
                        mDUserSettingsData.Add(key, System.Convert.ToString(value));
                    }

                    key = "CircleSegmentSample";
                    if (stream.ReadData(ref key, out value) == 0)
                    {
                        mDUserSettingsData.Add(key, System.Convert.ToString(value));
                    }

                    key = "ClothoidSegmentSample";
                    if (stream.ReadData(ref key, out value) == 0)
                    {
                        mDUserSettingsData.Add(key, System.Convert.ToString(value));
                    }

                    key = "SplineSegmentSample";
                    if (stream.ReadData(ref key, out value) == 0)
                    {
                        mDUserSettingsData.Add(key, System.Convert.ToString(value));
                    }

                    key = "HeadingSample";
                    if (stream.ReadData(ref key, out value) == 0)
                    {
                        mDUserSettingsData.Add(key, System.Convert.ToString(value));
                    }
                    key = "SlopeSample";
                    if (stream.ReadData(ref key, out value) == 0)
                    {
                        mDUserSettingsData.Add(key, System.Convert.ToString(value));
                    }

                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // close the section
                stream.CloseSection();
            }

            // Runs after the section is closed and outside the try, so an exception from a null
            // manager or a plug-in reaches the caller.
            mPluginManager.SetUserSettingValues();

        }

        /// <summary>
        /// The DevelopmentTool settings level of this instance of the DevelopmentTool user settings.
        /// </summary>
        public UserSettingsLevel Level
        {
            get { return this.m_UserLevelSettings; }
            set { this.m_UserLevelSettings = value; }
        }

        /// <summary>
        /// Gets or set the parent of this instance of the DevelopmentTool user settings.
        /// </summary>
        /// <remarks>See the parent property description in the MotionDesk online help for more information about the parent property.</remarks>
        public IDSUserDataInternal Parent
        {
            get { return this.m_Parent; }
            set { this.m_Parent = value; }
        }

        /// <summary>
        /// Saves the user specific settings.
        /// </summary>
        /// <param name="stream"></param>
        /// <remarks>Important: Always check the return values of the methods on the IDSSerialize interface for possible errors. See online help for examples.</remarks>
        public void Serialize(IDSSerialize stream)
        {

            try
            {
                // save user settings
                string key = "SceneGenerator";
                // Both branches write the four typed values whether or not the section opened, so a
                // failed open writes them outside the section.
                if (stream.OpenSection(ref key) == 0)
                {

                    //Save DevelopmentTool-User-Settings
                    stream.WriteData("LOD", LOD);

                    stream.WriteData("StandardLength", StandardLength);

                    stream.WriteData("StandardSamples", StandardSamples);

                    stream.WriteData("TransitionSlice", TransitionSlice);

                    foreach (KeyValuePair<string, string> keyvalue in mDUserSettingsData)
                    {
                        if (keyvalue.Key.EndsWith("Sample"))
                            stream.WriteData(keyvalue.Key, keyvalue.Value);
                    }

                }
                else
                {
                    //Save DevelopmentTool-User-Settings
                    stream.WriteData("LOD", LOD);


                    stream.WriteData("StandardLength", StandardLength);


                    stream.WriteData("StandardSamples", StandardSamples);

                    stream.WriteData("TransitionSlice", TransitionSlice);
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                // close any opened sections
                stream.CloseSection();
            }

        }
        #endregion
    }
}
