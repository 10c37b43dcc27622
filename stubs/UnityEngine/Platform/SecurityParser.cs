// Stand-in for Mono.Xml.SecurityParser as Unity's runtime offers it (not the engine): parses XML
// text into a System.Security.SecurityElement tree. LoadXml does not throw: a parse failure is
// kept for GetParseException and ToXml then gives null.
using System;
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private SecurityElement root;
        private Exception parseException;

        public void LoadXml(string xml)
        {
            root = null;
            parseException = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml ?? string.Empty);
                root = Convert(doc.DocumentElement);
            }
            catch (Exception e)
            {
                parseException = e;
            }
        }

        public Exception GetParseException() { return parseException; }

        public SecurityElement ToXml() { return root; }

        private static SecurityElement Convert(XmlElement element)
        {
            SecurityElement result = new SecurityElement(element.Name);
            foreach (XmlAttribute attribute in element.Attributes)
                result.AddAttribute(attribute.Name, SecurityElement.Escape(attribute.Value));
            string text = string.Empty;
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child is XmlElement)
                    result.AddChild(Convert((XmlElement)child));
                else if (child is XmlText || child is XmlCDataSection)
                    text += child.Value;
            }
            if (text.Length > 0)
                result.Text = SecurityElement.Escape(text);
            return result;
        }
    }
}
