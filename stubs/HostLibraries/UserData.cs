// Stand-in for the host's user data library and its user data manager: components register the
// GUID of their settings class; when the host loads or saves, the manager creates that class
// once and calls Deserialize or Serialize on it with a stream over one user settings XML file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using torneTec.Common.Serialization;

namespace torneTec.Common.UserData
{
    /// <summary>
    /// A settings object is created on first use by scanning the loaded assemblies for a class
    /// whose Type.GUID.ToString() equals the registered string. It is then kept, so later loads
    /// fill the same object. Each Load and Save rereads the file, so sections written by other
    /// classes survive a save.
    /// </summary>
    public enum UserSettingsLevel { User }

    [Guid("0F6B2C84-3D1E-4A57-8B90-6E2F4C1D7A35")]
    public interface IDSUserDataManager
    {
        void RegisterUserData(UserSettingsLevel level, string guid);
    }

    public interface IDSUserDataInternal
    {
        void Deserialize(IDSSerialize stream);
        void Serialize(IDSSerialize stream);
        UserSettingsLevel Level { get; set; }
        IDSUserDataInternal Parent { get; set; }
    }

    public class UserDataManager : IDSUserDataManager
    {
        private readonly string m_File;
        private readonly Dictionary<string, UserSettingsLevel> m_Registered = new Dictionary<string, UserSettingsLevel>();
        private readonly Dictionary<string, IDSUserDataInternal> m_UserData = new Dictionary<string, IDSUserDataInternal>();

        public UserDataManager(string userSettingsFile)
        {
            m_File = userSettingsFile;
        }

        public void RegisterUserData(UserSettingsLevel level, string guid)
        {
            m_Registered[guid] = level;
        }

        public void Load()
        {
            XElement root = Root();
            foreach (string guid in m_Registered.Keys)
                UserData(guid).Deserialize(new XmlSerializeStream(root, false));
        }

        public void Save()
        {
            XElement root = Root();
            foreach (string guid in m_Registered.Keys)
                UserData(guid).Serialize(new XmlSerializeStream(root, true));
            root.Save(m_File);
        }

        private XElement Root()
        {
            return File.Exists(m_File) ? XElement.Load(m_File) : new XElement("UserSettings");
        }

        private IDSUserDataInternal UserData(string guid)
        {
            IDSUserDataInternal userData;
            if (!m_UserData.TryGetValue(guid, out userData))
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .First(t => t.IsClass && typeof(IDSUserDataInternal).IsAssignableFrom(t) && t.GUID.ToString() == guid);
                userData = (IDSUserDataInternal)Activator.CreateInstance(type);
                userData.Level = m_Registered[guid];
                m_UserData[guid] = userData;
            }
            return userData;
        }
    }
}
