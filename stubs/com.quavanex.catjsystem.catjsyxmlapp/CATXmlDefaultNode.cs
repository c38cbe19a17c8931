// Replacement of CATJSystem: com.quavanex.catjsystem.catjsyxmlapp.CATXmlDefaultNode, an element of a parsed XML file.
namespace com.quavanex.catjsystem.catjsyxmlapp
{
    using System.Xml;
    using java.util;

    public class CATXmlDefaultNode : CATXMLNode
    {
        public CATXmlDefaultNode(XmlElement element) : base(element) { }

        /** The child elements, empty rather than null. */
        public virtual Enumeration getChildren()
        {
            Vector children = new Vector();
            foreach (XmlNode child in _element.ChildNodes)
                if (child is XmlElement)
                    children.addElement(new CATXmlDefaultNode((XmlElement)child));
            return children.elements();
        }

        public virtual string getTag()
        {
            return _element.Name;
        }

        public virtual string getContent()
        {
            return _element.InnerText;
        }
    }
}
