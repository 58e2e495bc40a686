// Stand-in for the host's serialization library: the stream that user settings classes read and
// write, here over one XML document (section = element, key = child element). 0 means success.
using System.Collections.Generic;
using System.Xml.Linq;

namespace torneTec.Common.Serialization
{
    public interface IDSSerialize
    {
        int OpenSection(ref string name);
        int ReadData(ref string key, out object value);
        int WriteData(string key, object value);
        int CloseSection();
    }

    public class XmlSerializeStream : IDSSerialize
    {
        private readonly bool m_Writing;
        private readonly Stack<XElement> m_Sections = new Stack<XElement>();

        /// <summary>
        /// Opening a missing section creates it when writing and fails when reading.
        /// </summary>
        public XmlSerializeStream(XElement root, bool writing)
        {
            m_Sections.Push(root);
            m_Writing = writing;
        }

        public int OpenSection(ref string name)
        {
            XElement section = m_Sections.Peek().Element(name);
            if (section == null)
            {
                if (!m_Writing)
                    return 1;
                section = new XElement(name);
                m_Sections.Peek().Add(section);
            }
            m_Sections.Push(section);
            return 0;
        }

        public int ReadData(ref string key, out object value)
        {
            XElement data = m_Sections.Peek().Element(key);
            value = data == null ? null : data.Value;
            return data == null ? 1 : 0;
        }

        public int WriteData(string key, object value)
        {
            m_Sections.Peek().SetElementValue(key, value);
            return 0;
        }

        public int CloseSection()
        {
            if (m_Sections.Count == 1)
                return 1;
            m_Sections.Pop();
            return 0;
        }
    }
}
