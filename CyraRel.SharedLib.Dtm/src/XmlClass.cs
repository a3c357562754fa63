/*
 * Wraps an XmlDocument as a small name/value store: a root element holding section elements, each
 * holding Element nodes with Name and Value attributes. Callers set FileName and Root, load the
 * file, read or write entries in memory, then call CloseXml to save. After CloseXml the document
 * field is null, so the instance cannot load again.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace CyraRel.SharedLib.Dtm
{
    public class XmlClass
    {
        public XmlDocument xmlDocument = new XmlDocument();
        public string Root = "";
        public string FileName = "";

        /// <summary>
        /// Overwrites FileName with an empty document that holds only the root element. It creates
        /// the temp-path directory, not FileName's own directory, so FileName is expected to lie
        /// under that path.
        /// </summary>
        public void NewXmlDocument()
        {
            if (!Directory.Exists(Preferences.DtmsTempPath))
            {
                Directory.CreateDirectory(Preferences.DtmsTempPath);
            }
            XmlTextWriter xmlTextWriter = new XmlTextWriter(FileName, Encoding.UTF8);
            xmlTextWriter.WriteStartDocument(true);
            xmlTextWriter.WriteStartElement(Root);
            xmlTextWriter.WriteEndDocument();
            xmlTextWriter.Flush();
            xmlTextWriter.Close();
        }
        public void WriteToXml(string selection, string name, string value)
        {
            // Creating the file here also loads it when the in-memory document is still empty,
            // so DocumentElement is present when a section is appended.
            if (!File.Exists(FileName))
            {
                NewXmlDocument();
                if (xmlDocument.DocumentElement == null)
                {
                    LoadXml();
                }
            }
            if (xmlDocument.SelectSingleNode(Root+"/"+selection) == null)
            {
                xmlDocument.DocumentElement.AppendChild(xmlDocument.CreateElement(selection));
            }
            // The name is spliced into an XPath string literal, so it must not contain a single
            // quote. The descendant search finds the first matching Element anywhere under the
            // section.
            XmlNode xmlNode = xmlDocument.SelectSingleNode(Root+"/"+selection+"//Element[@Name='" + name + "']");
            if (xmlNode == null)
            {
                XmlElement xmlElement = xmlDocument.CreateElement("Element");
                xmlElement.SetAttribute("Name", name);
                xmlElement.SetAttribute("Value", value);

                xmlDocument.DocumentElement[selection].AppendChild(xmlElement);
            }
            else
            {
                // An existing entry keeps its position in the document; only its Value changes.
                xmlNode .Attributes["Name"].Value= name;
                xmlNode.Attributes["Value"].Value = value;
            }
        }
        public void LoadXml()
        {
            // Clearing the resolver stops loading from fetching external DTDs or entities.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(FileName);
        }
        public string ReadFromXml(string selection, string name, string defaultValue = "")
        {
            xmlDocument.SelectSingleNode(Root);
            xmlDocument.SelectSingleNode(Root+"/" + selection);
            XmlNode xmlNode = xmlDocument.SelectSingleNode(Root+"/" + selection + "//Element[@Name='" + name + "']");
            // A missing section or entry yields defaultValue. For example,
            // ReadFromXml("Properties", "Layout", "-1") returns "-1" on a freshly created file.
            if (xmlNode == null) return defaultValue;
            return xmlNode.Attributes["Value"].Value;
        }
        public void CloseXml(bool save)
        {
            if (save)
            {
                xmlDocument.Save(FileName);
            }
            xmlDocument = null;
        }
    }
}
