// Stand-in for the Road plug-in, a separate product: it keeps the settings it is given and, on
// Create, reads the road network file and reports what it found in one line. It builds no geometry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SceneGeneratorPluginInterface;

namespace Road
{
    public class RoadPlugin : ISceneGeneratorPlugin
    {
        private readonly Dictionary<string, string> m_Settings = new Dictionary<string, string>();

        public void Initialize()
        {
        }

        public bool Create(string roadNetworkXML)
        {
            int roads = XDocument.Load(roadNetworkXML).Descendants().Count(e => e.Name.LocalName == "road");
            Console.WriteLine("Road: {0}: {1} roads; settings: {2}", roadNetworkXML, roads,
                string.Join(", ", m_Settings.Select(s => s.Key + "=" + s.Value)));
            return true;
        }

        public bool SetValue(string key, string value)
        {
            m_Settings[key] = value;
            return true;
        }
    }
}
