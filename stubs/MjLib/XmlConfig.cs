// Stand-in for MjLib.XmlConfig, the vendor's file-backed settings (see README).
// One XML file per object: <config><item key="..." value="..." /></config>, saved on each SetValue.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MjLib
{
    public class XmlConfig : IConfigManager
    {
        private readonly string m_path;
        private XDocument m_doc;
        private bool m_isLastValueDefault;

        public XmlConfig(string _path)
        {
            m_path = _path;
            try
            {
                if (File.Exists(m_path)) m_doc = XDocument.Load(m_path);
            }
            catch (Exception)
            {
                m_doc = null;
            }
            if (m_doc == null || m_doc.Root == null) m_doc = new XDocument(new XElement("config"));
        }

        public string GetID()
        {
            return Path.GetFileNameWithoutExtension(m_path);
        }

        private XElement Find(string _key)
        {
            return m_doc.Root.Elements("item").FirstOrDefault(e => (string)e.Attribute("key") == _key);
        }

        public string GetValue(string _key, string _defaultValue)
        {
            XElement e = Find(_key);
            m_isLastValueDefault = e == null;
            if (e == null) return _defaultValue;
            return (string)e.Attribute("value") ?? string.Empty;
        }

        public bool SetValue(string _key, string _value)
        {
            XElement e = Find(_key);
            if (e == null)
            {
                e = new XElement("item", new XAttribute("key", _key ?? string.Empty));
                m_doc.Root.Add(e);
            }
            e.SetAttributeValue("value", _value ?? string.Empty);
            try
            {
                string dir = Path.GetDirectoryName(m_path);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                m_doc.Save(m_path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsLastValueDefault()
        {
            return m_isLastValueDefault;
        }
    }
}
