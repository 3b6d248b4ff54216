using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Xml;

namespace ClockMark.Properties
{
    /// <summary>
    /// The settings as one XML document, one element per setting: the text that Upload, Download
    /// and Synchronize send to and take from the server as "Settings.xml".
    /// </summary>
    internal sealed partial class Settings
    {
        public override string ToString()
        {
            XmlDocument outputDocument = new XmlDocument();

            XmlDeclaration xmldecl = outputDocument.CreateXmlDeclaration("1.0", "utf-8", null);
            outputDocument.AppendChild(xmldecl);

            XmlElement root = outputDocument.CreateElement("Settings");
            outputDocument.AppendChild(root);

            foreach (SettingsProperty property in this.Properties)
            {
                XmlElement element = outputDocument.CreateElement(property.Name);
                element.InnerText = Convert.ToString(this[property.Name], CultureInfo.InvariantCulture);
                root.AppendChild(element);
            }

            return outputDocument.InnerXml;
        }

        /// <summary>
        /// Sets each setting that the document holds. Malformed XML or a value of the wrong type
        /// returns false before anything is set.
        /// </summary>
        public bool FromString(string settings)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();

            try
            {
                XmlDocument inputDocument = new XmlDocument();
                inputDocument.XmlResolver = null;
                inputDocument.InnerXml = settings;

                foreach (SettingsProperty property in this.Properties)
                {
                    XmlNode node = inputDocument.SelectSingleNode("Settings/" + property.Name);
                    if (node != null)
                        values[property.Name] = Convert.ChangeType(node.InnerText, property.PropertyType, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception except)
            {
                Trace.WriteLine("Could not convert xml string to settings.");
                Trace.WriteLine(except.Message);
                return false;
            }

            foreach (KeyValuePair<string, object> value in values)
                this[value.Key] = value.Value;

            return true;
        }
    }
}
