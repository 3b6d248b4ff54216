using System;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Collections;

namespace ClockMarkServer
{
    public class User
    {
        public string UserName;
        public string Password;
        public DateTime LastLogin;
        
        public User()
        {
            LastLogin = DateTime.Now;
        }

        public User(string name, string pass, DateTime login)
        {
            UserName = name;
            Password = pass;
            LastLogin = login;
        }
    }

    public class Users
    {
        private string strPath;
        public ArrayList alUsers;

        public Users()
        {
            strPath = Directory.GetCurrentDirectory();
            alUsers = LoadUsers();
        }

        public Users(string strPath)
        {
            this.strPath = strPath;
            alUsers = LoadUsers();
        }

        public bool IsUser(string username)
        {
            if (alUsers == null)
                return false;
        
            foreach (User x in alUsers)
            {
                if (x.UserName == username)
                    return true;
            }
            return false;
        }
        
        public bool AddUser(string username, string password)
        {
            if (alUsers == null)
                return false;
                
            if (IsUser(username) == true)
                return false;

            User user = new User(username, password, DateTime.Now);                
            alUsers.Add(user);
            
            SaveSettings();
            return true;
        }

        public bool DeleteUser(string username)
        {
            if (alUsers == null)
                return false;
            
            foreach (User x in alUsers)
            {
                if (x.UserName == username)
                {
                    alUsers.Remove(x);
                    SaveSettings();
                    return true;
                }
            }
            return false;
        }

        public bool IsLoginValid(string username, string password)
        {
            bool bResult = false;

            if (alUsers == null)
                return bResult;

            foreach (User x in alUsers)
            {
                if (x.UserName == username)
                {
                    if (x.Password == password)
                        bResult = true;
                }
            }

            return bResult;
        }
        
        public ArrayList LoadUsers()
        {
            XmlTextReader reader = null;
            string strUserName = null;
            ArrayList Result = new ArrayList();
            
            try
            {
                string strPath = this.strPath + "\\ClockMarkUsers.xml";
                if (File.Exists(strPath) == true)
                {
                    // Load the reader with the data file and ignore all whitespace.
                    reader = new XmlTextReader(strPath);
                    reader.XmlResolver = null;
                    reader.WhitespaceHandling = WhitespaceHandling.None;

                    // Parse the file and collect each user node.
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {                        
                            strUserName = reader.Name;
                            User user = new User();
                            user.UserName = strUserName;
                            while (reader.MoveToNextAttribute())
                            {
                                if (reader.Name == "Password")
                                    user.Password = reader.Value;
                                else
                                {                       
                                    if (reader.Name == "LastLogin")
                                        user.LastLogin = DateTime.Parse(reader.Value);
                                }
                            }
                            if (strUserName != "Users")
                                Result.Add(user);
                        }
                    }
                }
                else
                {
                    Trace.WriteLine("File not Exist");
                }
                
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            // Close the reader after all nodes have been read.
            if (reader != null)
                reader.Close();
                
            return Result;
        }        

        public bool SaveSettings()
        {
            if (alUsers == null)
                return false;

            // Create creates a new Xmltext file, closing the exisistent one
            XmlTextWriter writer = new XmlTextWriter(strPath + "\\ClockMarkUsers.xml", null);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;

            // Start the XML file and insert the root node.
            writer.WriteComment("ClockMark users");
            writer.WriteStartElement("Users");
        
            foreach (User user in alUsers)
            {
                writer.WriteStartElement(user.UserName);
                writer.WriteAttributeString("Password", user.Password);
                writer.WriteAttributeString("LastLogin", user.LastLogin.ToString());
                writer.WriteEndElement();
            }
            
            // Close tags
            writer.Flush();
            writer.Close();
            
            return true;
        }        
    }
}
