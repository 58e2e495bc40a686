/*
 * Loads the scene generator plug-ins listed in PluginConfig.xml under
 * TORNETEC_ROOT\MotionDesk\bin, creates and initializes each type that implements
 * ISceneGeneratorPlugin, and files it under its configured Index. Create then hands a road network
 * file to the plug-ins in ascending index order, and SetUserSettingValues forwards each entry of
 * the shared settings table the same way. LoadPlugins must run first, because the other two
 * methods read the plugins field it fills. SceneGenerator.Initialize makes that call and publishes
 * the manager to SceneGeneratorSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Reflection;
using System.IO;

using System.Xml.Linq;
using System.Xml.XPath;

using System.Windows.Forms;

using torneTec.MotionDesk.SceneGenerator.Interfaces;
using torneTec.Messages;
using SceneGeneratorPluginInterface;
using torneTec.SceneGenerator.Messages;


namespace torneTec.MotionDesk.SceneGenerator
{
    public class PluginManager
    {
        /// <summary>
        /// Keyed by the Index from PluginConfig.xml; Create and SetUserSettingValues take plug-ins
        /// in ascending index order, so the index of a missing DLL is skipped.
        /// </summary>
        private Dictionary<int, ISceneGeneratorPlugin> plugins;
        /// <summary>
        /// Maps each configured plug-in Name to its Index; LoadPlugins rebuilds it on every call.
        /// </summary>
        private Dictionary<string, int> pluginsIndex;

        /// <summary>
        /// Returns the same dictionary object that the field holds, so the caller sees the
        /// manager's own table.
        /// </summary>
        public Dictionary<int, ISceneGeneratorPlugin> LoadPlugins()
        {
            plugins = new Dictionary<int, ISceneGeneratorPlugin>();
            pluginsIndex = LoadPluginConfig();

            // One config entry means one DLL. A missing file only submits an error, and the loop
            // moves on to the next entry.
            foreach (KeyValuePair<string, int> IndexKvp in pluginsIndex)
            {
                // The plug-in DLL name is the config Name plus ".dll" in the MotionDesk bin folder
                // under TORNETEC_ROOT.
                string assemblyPath = Environment.GetEnvironmentVariable("TORNETEC_ROOT") + "\\MotionDesk\\bin\\" + IndexKvp.Key + ".dll";
                if (File.Exists(assemblyPath))
                {
                    Assembly dllPlugin = Assembly.LoadFile(assemblyPath);

                    foreach (Type type in dllPlugin.GetTypes())
                    {                            
                        // The interface is matched by its simple name. Every matching type is
                        // instantiated and initialized, even one that the index check below then
                        // drops.
                        if (type.GetInterface("ISceneGeneratorPlugin") != null)
                        {
                            ISceneGeneratorPlugin plugin = (ISceneGeneratorPlugin)Activator.CreateInstance(type);
                            plugin.Initialize();

                            //Check if are in configfile
                            foreach (string assemblyKey in pluginsIndex.Keys)
                            {
                                // The assembly's own name must equal the config name, so "Road"
                                // does not match "RoadMarks".
                                if (dllPlugin.GetName().Name.Equals(assemblyKey))
                                {
                                    // If one DLL holds two plug-in types, the first keeps the
                                    // index and the second instance is discarded. Two names that
                                    // share an Index keep only the plug-in loaded first.
                                    if (!plugins.ContainsKey(pluginsIndex[assemblyKey]))
                                    {
                                        plugins.Add(pluginsIndex[assemblyKey], plugin);
                                    }
                                }
                            }
                        }                            
                    }
                }
                else
                {
                    MessageManager.Instance.Submit(new IDS_SCENEGENERATOR_ERROR(assemblyPath + " doen´t exist"));
                }

            }

            return plugins;

        }

        
        /// <summary>
        /// Reads Plugin children of every element named Assemblies, at any depth and in any
        /// namespace. For example, &lt;Plugin Name="Road" Index="2"/&gt; gives ("Road", 2). A
        /// missing attribute, a repeated Name or an Index outside the Int16 range makes this method
        /// throw.
        /// </summary>
        private Dictionary<string, int> LoadPluginConfig()
        {
            string configPath = Environment.GetEnvironmentVariable("TORNETEC_ROOT") + "\\MotionDesk\\bin\\PluginConfig.xml";
            // A missing or malformed config file throws here; LoadPlugins does not catch it, so
            // the exception reaches its caller.
            XDocument xmlDoc = XDocument.Load(configPath);

            Dictionary<string, int> xmlPluginsIndex = new Dictionary<string, int>();

            List<XElement> assemblyChilds = (from x in xmlDoc.Descendants() where x.Name.LocalName == "Assemblies" select x.Elements()).SelectMany(x => x).ToList();        

            foreach (XElement xmlelement in assemblyChilds)
            {
                if (xmlelement.Name.LocalName.Equals("Plugin"))
                {
                    string name = xmlelement.Attribute("Name").Value;
                    string index = xmlelement.Attribute("Index").Value;
                    
                    xmlPluginsIndex.Add(name, Convert.ToInt16(index));
                }
            }

            return xmlPluginsIndex;
        }

        public void Create(string roadNetworkXML)
        {
            // With indices 3, 1 and 2, the plug-ins run as 1, 2, 3; if plug-in 2 returns false,
            // plug-in 3 is never called. Callers get no result.
            foreach (int i in plugins.Keys.OrderBy(index => index))
            {
                if (!plugins[i].Create(roadNetworkXML))
                {
                    break;
                }
            }

        }

        public void SetUserSettingValues()
        {
            // The entries come from the static table that SceneGeneratorSettings.Deserialize
            // fills.
            foreach (KeyValuePair<string, string> keyvalue in SceneGeneratorSettings.mDUserSettingsData)
            {
                foreach (int i in plugins.Keys.OrderBy(index => index))
                {
                    // A false return stops passing this key to higher indices, but the next key
                    // starts again at the lowest index.
                    if (!plugins[i].SetValue(keyvalue.Key, keyvalue.Value))
                        break;
                }
            }
        }
    }
}
