// Replacement of CATJSystem: com.quavanex.catjsystem.CATXMLNode, an XML file parsed by System.Xml.
namespace com.quavanex.catjsystem
{
    using System.Xml;
    using com.quavanex.catjsystem.catjsyxmlapp;

    public class CATXMLNode
    {
        protected readonly XmlElement _element;

        protected CATXMLNode(XmlElement element)
        {
            _element = element;
        }

        /** Parses the file: its root element, null when it can't. */
        public static CATXMLNode createNode(java.io.File file)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file.getPath());
                return new CATXmlDefaultNode(doc.DocumentElement);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public virtual CATXMLNode getFirstChild()
        {
            foreach (XmlNode child in _element.ChildNodes)
                if (child is XmlElement)
                    return new CATXmlDefaultNode((XmlElement)child);
            return null;
        }

        public virtual string getAttr(string name, string defaultValue)
        {
            return _element.HasAttribute(name) ? _element.GetAttribute(name) : defaultValue;
        }

        public virtual bool tagIs(string tag)
        {
            return _element.Name == tag;
        }
    }
}
