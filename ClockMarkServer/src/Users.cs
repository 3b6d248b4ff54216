using System;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Collections;
using System.Security.Cryptography;

namespace ClockMarkServer
{
    public class User
    {
        public string UserName;
        // The password's salted hash, as written by Users.HashPassword.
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

            User user = new User(username, HashPassword(password, null), DateTime.Now);                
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
                    if (password != null && x.Password == HashPassword(password, x.Password))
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
                            strUserName = XmlConvert.DecodeName(reader.Name);
                            User user = new User();
                            user.UserName = strUserName;
                            while (reader.MoveToNextAttribute())
                            {
                                // A password stored in plain text is hashed here; the next save writes the hash.
                                if (reader.Name == "Password")
                                    user.Password = reader.Value.IndexOf(':') < 0 ? HashPassword(reader.Value, null) : reader.Value;
                                else
                                {                       
                                    if (reader.Name == "LastLogin")
                                        user.LastLogin = DateTime.Parse(reader.Value);
                                }
                            }
                            // Every element below the root is a user, whatever its name.
                            if (reader.Depth > 0)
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

                // A file that can't be read whole is not overwritten: without a list every save is refused.
                Result = null;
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

            try
            {
                // Start the XML file and insert the root node.
                writer.WriteComment("ClockMark users");
                writer.WriteStartElement("Users");

                // A user name that is no valid XML name, such as "1bob", is written encoded.
                foreach (User user in alUsers)
                {
                    writer.WriteStartElement(XmlConvert.EncodeLocalName(user.UserName));
                    writer.WriteAttributeString("Password", user.Password);
                    writer.WriteAttributeString("LastLogin", user.LastLogin.ToString());
                    writer.WriteEndElement();
                }

                // Close tags
                writer.Flush();
            }
            finally
            {
                writer.Close();
            }

            return true;
        }

        /// <summary>
        /// The password's PBKDF2 hash as "salt:hash" in Base64. The salt is read from the front
        /// of stored, or made anew when stored is null.
        /// </summary>
        public static string HashPassword(string password, string stored)
        {
            byte[] salt = new byte[16];
            if (stored == null)
                new RNGCryptoServiceProvider().GetBytes(salt);
            else
                salt = Convert.FromBase64String(stored.Split(':')[0]);

            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, 10000, HashAlgorithmName.SHA256))
                return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(pbkdf2.GetBytes(32));
        }
    }
}
