/*
 * Keeps one user's alarm list in memory and mirrors it to an XML file in a given folder or the
 * current one. A constructor builds the file name from the first uuid entry and rejects names that
 * leave the folder. It then loads the file into AlAlarms or, when there is no file, writes an
 * empty one. IsAlarm, AddAlarm and DeleteAlarm change only the in-memory list, matched by name,
 * until SaveAlarms rewrites the whole file. FromString and ToString move the raw file text and
 * bypass AlAlarms, so after FromString the list keeps its old contents until a new Alarms is
 * built.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.IO;
using System.Xml;

namespace ClockMark
{
    /// <summary>
    /// One user's alarm list, kept in memory and in an XML file named after the user. AlAlarms
    /// stays null when the user is missing, the file name fails the folder check or the file can't
    /// be read, and then every method that needs the list returns false.
    /// </summary>
    public class Alarms
    {
        private string strPath;
        /// <summary>
        /// Full path of the alarm file. It stays null when uuid[0] is null or the folder check
        /// fails; ToString then returns null and FromString returns false.
        /// </summary>
        private string strFileName;
        private string strUser;
        private ArrayList alAlarms;

        public ArrayList AlAlarms
        {
            get { return alAlarms; }
            set { alAlarms = value; }
        }

        public Alarms(string[] uuid)
        {
            if (uuid[0] == null)
                return;

            strPath = Directory.GetCurrentDirectory();
            strUser = uuid[0];
            strFileName = strPath + Path.DirectorySeparatorChar + strUser + "Alarms.xml";
            if (!IsInFolder(strPath, strFileName))
            {
                Trace.WriteLine("Alarm file name is not valid.");
                strFileName = null;
                return;
            }
            this.AlAlarms = LoadAlarms();
            // With no file, an empty "Alarms" document is written so that later ToString calls
            // find a file. A file that can't be read is kept as it is.
            if (this.AlAlarms == null && !File.Exists(strFileName))
                CreateAlarmsList();
        }

        public Alarms(string path, string[] uuid)
        {
            if (uuid[0] == null)
                return;

            strPath = path;
            strUser = uuid[0];
            // Unlike the other constructor, this one appends no .xml extension, so for the same
            // folder and user the two constructors read and write different files.
            strFileName = strPath + Path.DirectorySeparatorChar + strUser + "Alarms";
            if (!IsInFolder(strPath, strFileName))
            {
                Trace.WriteLine("Alarm file name is not valid.");
                strFileName = null;
                return;
            }
            this.AlAlarms = LoadAlarms();
            if (this.AlAlarms == null && !File.Exists(strFileName))
                CreateAlarmsList();
        }

        private static bool IsInFolder(string folder, string fileName)
        {
            try
            {
                string baseFolder = Path.GetFullPath(folder + Path.DirectorySeparatorChar);
                string fullName = Path.GetFullPath(fileName);
                return fullName.Length > baseFolder.Length
                    && fullName.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase)
                    && fullName.IndexOfAny(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, baseFolder.Length) < 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Linear search using case-sensitive ordinal string equality, so a null name matches only
        /// an alarm whose Name is null. Returns false when the list was never loaded.
        /// </summary>
        public bool IsAlarm(string name)
        {
            if (this.AlAlarms == null)
                return false;

            foreach (Alarm aAlarm in this.AlAlarms)
            {
                if (aAlarm.Name == name)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Keeps names unique by refusing any name that IsAlarm already finds. The alarm is added
        /// only in memory until SaveAlarms runs. A null alarm throws when its Name is read.
        /// </summary>
        public bool AddAlarm(Alarm alarm)
        {
            if (this.AlAlarms == null)
                return false;
            else if (this.IsAlarm(alarm.Name))
                return false;

            this.AlAlarms.Add(alarm);

            return true;
        }

        /// <summary>
        /// Removes only the first alarm with that name. Returning right after Remove is required,
        /// because changing an ArrayList while foreach walks it makes the enumerator throw on its
        /// next step. Duplicate names can still come from a loaded file or the AlAlarms setter,
        /// since only AddAlarm checks names.
        /// </summary>
        public bool DeleteAlarm(string name)
        {
            if (this.AlAlarms == null)
                return false;

            foreach (Alarm aAlarm in this.AlAlarms)
            {
                if (aAlarm.Name == name)
                {
                    this.AlAlarms.Remove(aAlarm);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Overwrites any existing file with an empty list, and makes AlAlarms that empty list.
        /// </summary>
        private bool CreateAlarmsList()
        {
            try
            {
                XmlDocument outputDocument = new XmlDocument();

                XmlDeclaration xmldecl = outputDocument.CreateXmlDeclaration("1.0", "utf-8", null);
                outputDocument.AppendChild(xmldecl);

                XmlElement root = outputDocument.CreateElement("Alarms");
                outputDocument.AppendChild(root);

                // The file is written before AlAlarms is set, so when saving throws, AlAlarms
                // keeps its earlier value, which is null when this is called from a constructor.
                outputDocument.Save(strFileName);
                this.AlAlarms = new ArrayList();
            }
            catch (Exception except)
            {
                Trace.WriteLine("Could not create empty alarm list.");
                Trace.WriteLine(except.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills this.AlAlarms as it reads and also returns it. The constructors assign the return
        /// value, so on any failure the partly filled list is replaced by null. Every child element
        /// is required: a missing one makes SelectSingleNode return null, the next InnerText
        /// throws, and the whole file is rejected rather than just that alarm.
        /// </summary>
        private ArrayList LoadAlarms()
        {
            this.AlAlarms = new ArrayList();

            try
            {
                if (File.Exists(this.strFileName))
                {
                    XmlDocument inputDocument = new XmlDocument();
                    // With no resolver set, external resources the file references, such as a DTD,
                    // are not fetched.
                    inputDocument.XmlResolver = null;
                    inputDocument.Load(strFileName);

                    // Reads only Alarm elements directly under a root element named Alarms;
                    // anything else in the file is ignored.
                    foreach (XmlNode nextNode in inputDocument.SelectNodes("Alarms/Alarm"))
                    {
                        Alarm newAlarm = new Alarm();
                        
                        newAlarm.Name = nextNode.SelectSingleNode("Name").InnerText;
                        newAlarm.Description = nextNode.SelectSingleNode("Description").InnerText;

                        // These names match the text that SaveAlarms writes with
                        // Occurence.ToString(). Any other text falls back to Once.
                        switch (nextNode.SelectSingleNode("Occurence").InnerText)
                        {
                            case "Once":
                                newAlarm.Occurence = Occurence.Once;
                                break;
                            case "Minutely":
                                newAlarm.Occurence = Occurence.Minutely;
                                break;
                            case "Hourly":
                                newAlarm.Occurence = Occurence.Hourly;
                                break;
                            case "Daily":
                                newAlarm.Occurence = Occurence.Daily;
                                break;
                            case "Weekly":
                                newAlarm.Occurence = Occurence.Weekly;
                                break;
                            case "Monthly":
                                newAlarm.Occurence = Occurence.Monthly;
                                break;
                            case "Yearly":
                                newAlarm.Occurence = Occurence.Yearly;
                                break;
                            default:
                                newAlarm.Occurence = Occurence.Once;
                                break;
                        }

                        // Parsed with the current culture, the same culture SaveAlarms formats
                        // with. A file written under a different culture may fail to load or may
                        // load different dates.
                        newAlarm.OccurenceDate = DateTime.Parse(nextNode.SelectSingleNode("OccurenceDate").InnerText);
                        newAlarm.OccurenceTime = DateTime.Parse(nextNode.SelectSingleNode("OccurenceTime").InnerText);
                        newAlarm.OccurenceMinutes = UInt16.Parse(nextNode.SelectSingleNode("OccurenceMinutes").InnerText);

                        // Each of the first seven characters becomes its numeric character code,
                        // the inverse of SaveAlarms' Convert.ToChar. Text shorter than seven
                        // characters throws and rejects the file, and any extra characters are
                        // ignored.
                        string aDays = nextNode.SelectSingleNode("OccurenceDays").InnerText;
                        for (int index = 0; index < 7; index++)
                            newAlarm.OccurenceDays[index] = Convert.ToUInt16(aDays[index]);

                        // Boolean.Parse accepts True or False in any case, which covers what
                        // bool.ToString writes. Any other text rejects the file.
                        newAlarm.PlaySound = Boolean.Parse(nextNode.SelectSingleNode("PlaySound").InnerText);
                        newAlarm.PlaySoundFile = nextNode.SelectSingleNode("PlaySoundFile").InnerText;
                        newAlarm.ExecuteApplication = Boolean.Parse(nextNode.SelectSingleNode("ExecuteApplication").InnerText);
                        newAlarm.ExecuteApplicationFile = nextNode.SelectSingleNode("ExecuteApplicationFile").InnerText;
                        newAlarm.ShutdownPC = Boolean.Parse(nextNode.SelectSingleNode("ShutdownPC").InnerText);

                        this.AlAlarms.Add(newAlarm);
                    }
                }
                else
                {
                    Trace.WriteLine("Alarm file does not exist");
                    return null;
                }
            }
            catch (Exception except)
            {
                Trace.WriteLine("Could not load alarms.");
                Trace.WriteLine(except.Message);
                return null;
            }

            return this.AlAlarms;
        }

        /// <summary>
        /// Rebuilds the document from the in-memory list and overwrites the whole file. Elements
        /// are written in a fixed order, though LoadAlarms finds them by name. Returns false when
        /// the list was never loaded or when any step throws.
        /// </summary>
        public bool SaveAlarms()
        {
            if (this.AlAlarms == null)
                return false;

            try
            {
                XmlDocument outputDocument = new XmlDocument();

                // declaration
                XmlDeclaration xmldecl = outputDocument.CreateXmlDeclaration("1.0", "utf-8", null);
                outputDocument.AppendChild(xmldecl);

                // root
                XmlElement AlarmsElement = outputDocument.CreateElement("Alarms");
                outputDocument.AppendChild(AlarmsElement);

                foreach (Alarm aAlarm in this.AlAlarms)
                {
                    XmlElement alarmElement = outputDocument.CreateElement("Alarm");
                    AlarmsElement.AppendChild(alarmElement);

                    XmlElement property;
                    XmlText value;

                    property = outputDocument.CreateElement("Name");
                    value = outputDocument.CreateTextNode(aAlarm.Name);
                    property.AppendChild(value);
                    alarmElement.AppendChild(property);

                    property = outputDocument.CreateElement("Description");
                    value = outputDocument.CreateTextNode(aAlarm.Description);
                    property.AppendChild(value);
                    alarmElement.AppendChild(property);

                    property = outputDocument.CreateElement("Occurence");
                    value = outputDocument.CreateTextNode(aAlarm.Occurence.ToString());
                    property.AppendChild(value);
                    alarmElement.AppendChild(property);

                    property = outputDocument.CreateElement("OccurenceTime");
                    value = outputDocument.CreateTextNode(aAlarm.OccurenceTime.ToString());
                    property.AppendChild(value);
                    alarmElement.AppendChild(property);

                    property = outputDocument.CreateElement("OccurenceDate");
                    value = outputDocument.CreateTextNode(aAlarm.OccurenceDate.ToString());
                    property.AppendChild(value);
                    alarmElement.AppendChild(property);

                    property = outputDocument.CreateElement("OccurenceMinutes");
                    value = outputDocument.CreateTextNode(aAlarm.OccurenceMinutes.ToString());
                    property.AppendChild(value);
                    alarmElement.AppendChild(property);

                    // Each flag is stored as the character whose code equals its value, so a value
                    // of 1 becomes the character with code 1. Every ushort fits in a char, so the
                    // conversion cannot overflow. All seven positions of the '0' fill are
                    // overwritten.
                    char[] days = new char[7] { '0', '0', '0', '0', '0', '0', '0' };
                    for (int index = 0; index < 7; index++)
                        days[index] = Convert.ToChar(aAlarm.OccurenceDays[index]);
                    string aDays = new String(days);
                    property = outputDocument.CreateElement("OccurenceDays");
                    value = outputDocument.CreateTextNode(aDays);
                    property.AppendChild(value);
                    alarmElement.AppendChild(property);

                    property = outputDocument.CreateElement("PlaySound");
                    value = outputDocument.CreateTextNode(aAlarm.PlaySound.ToString());
                    property.AppendChild(value);
                    alarmElement.AppendChild(property);

                    property = outputDocument.CreateElement("PlaySoundFile");
                    value = outputDocument.CreateTextNode(aAlarm.PlaySoundFile.ToString());
                    property.AppendChild(value);
                    alarmElement.AppendChild(property);

                    property = outputDocument.CreateElement("ExecuteApplication");
                    value = outputDocument.CreateTextNode(aAlarm.ExecuteApplication.ToString());
                    property.AppendChild(value);
                    alarmElement.AppendChild(property);

                    property = outputDocument.CreateElement("ExecuteApplicationFile");
                    value = outputDocument.CreateTextNode(aAlarm.ExecuteApplicationFile.ToString());
                    property.AppendChild(value);
                    alarmElement.AppendChild(property);

                    property = outputDocument.CreateElement("ShutdownPC");
                    value = outputDocument.CreateTextNode(aAlarm.ShutdownPC.ToString());
                    property.AppendChild(value);
                    alarmElement.AppendChild(property);
                }

                outputDocument.Save(strFileName);
            }
            catch (Exception except)
            {
                Trace.WriteLine("Could not save alarms.");
                Trace.WriteLine(except.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Replaces the file with the given XML text after checking only that it is well-formed.
        /// Its elements are not checked against what LoadAlarms expects, and AlAlarms is not
        /// reloaded. Text that fails to parse leaves the file untouched and returns false, because
        /// parsing happens before Save.
        /// </summary>
        public bool FromString(string alarms)
        {
            try
            {
                XmlDocument outputDocument = new XmlDocument();
                // Set before InnerXml so that parsing the string does not fetch external resources
                // it references.
                outputDocument.XmlResolver = null;

                outputDocument.InnerXml = alarms;
                outputDocument.Save(strFileName);
            }
            catch (Exception except)
            {
                Trace.WriteLine("Could not convert xml string to settings.");
                Trace.WriteLine(except.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the file's text, not the in-memory list, so changes not yet saved with
        /// SaveAlarms are missing. Returns null when the file is missing, unreadable or not
        /// well-formed XML.
        /// </summary>
        public override string ToString()
        {
            try
            {
                XmlDocument outputDocument = new XmlDocument();
                outputDocument.XmlResolver = null;

                if (File.Exists(strFileName))
                {
                    outputDocument.Load(strFileName);

                    return outputDocument.InnerXml.ToString();
                }
                else
                {
                    Trace.WriteLine("Alarm file does not exist");
                    return null;
                }
            }
            catch (Exception except)
            {
                Trace.WriteLine("Could not convert alarms to xml string.");
                Trace.WriteLine(except.Message);
                return null;
            }
        }
    }
}
