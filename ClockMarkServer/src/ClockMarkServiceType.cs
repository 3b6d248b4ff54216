using System;
using System.Security.Permissions;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace ClockMarkServer
{
    public class ClockMarkServiceType: IClockMarkService
    {
        /// <summary>
        /// Each operation checks this for null before use, so a missing list makes every call fail
        /// quietly.
        /// </summary>
        internal Users users;
        
		public ClockMarkServiceType()
		{
		    users = new Users();

		    // Add console trace listener.
		    Trace.Listeners.Clear();
		    // Trace.Listeners is process-wide, so clearing it drops any default listeners and
		    // leaves console output only; each new instance resets it again.
		    Trace.Listeners.Add(new ConsoleTraceListener());

		    // Write method call to the console.
		    Trace.WriteLine("Constructing service.");            
		}

		public void Dispose()
		{
		    // Write method call to the console.
		    Trace.WriteLine("Constructing service.");            

		    GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Builds the path for a user's file, for example user "bob" and file "log.xml" giving
		/// "&lt;cwd&gt;\bob_log.xml". The combined name must have no directory part, and its
		/// resolved folder must equal the working directory. For example, "../x.xml" yields
		/// "bob_../x.xml", whose file name "x.xml" differs, so it throws; callers catch this in
		/// their general catch blocks.
		/// </summary>
		private static string GetUserFilePath(string userName, string xmlFileName)
		{
		    string strBasePath = Path.GetFullPath(Directory.GetCurrentDirectory());
		    string strFileName = userName + "_" + xmlFileName;
		    string strFilePath = Path.GetFullPath(strBasePath +
		        Path.DirectorySeparatorChar + strFileName);

		    if (Path.GetFileName(strFileName) != strFileName ||
		        !String.Equals(Path.GetDirectoryName(strFilePath), strBasePath, StringComparison.OrdinalIgnoreCase))
		    {
		        throw new UnauthorizedAccessException("File [" + strFileName + "] is not located in the data directory.");
		    }

		    return strFilePath;
		}

		public bool IsServiceUp()
		{
		    // Write method call to the console.
		    Trace.WriteLine("Service is up.");            
		    
		    return true;
		}
		
		public bool IsExistingUser(string[] uuid)
		{
		    // Only elements 0 and 1 are read, but the length must still be exactly four.
		    if ((uuid == null) || 
		        (uuid.Length != 4) ||
		        (uuid.LongLength <= 0) ||
		        (users == null))
		    {
		        return false;
		    }
		    else if (users.IsUser(uuid[0]) == true)
            {
                Trace.WriteLine("User [" + uuid[0] + "] exist.");
                return true;
            }
		    else
		    {
		        return false;
		    }
		}

		public bool IsUserLoginValid(string[] uuid)
		{
		    if ((uuid == null) || 
		        (uuid.Length != 4) ||
		        (uuid.LongLength <= 0) ||
		        (users == null))
		    {
		        return false;
		    }
		    else if (users.IsLoginValid(uuid[0], uuid[1]) == true)
            {
                Trace.WriteLine("User [" + uuid[0] + "] has valid login.");
                return true;
            }
		    else
		    {
		        return false;
		    }
		}

		/// <summary>
		/// Fails for a name that already exists. AddUser stores a salted hash of uuid[1] and
		/// rewrites the users file at once.
		/// </summary>
		public bool CreateNewUser(string[] uuid)
		{
		    if ((uuid == null) || 
		        (uuid.Length != 4) ||
		        (uuid.LongLength <= 0) ||
		        (users == null))
		    {
		        return false;
		    }
		    else if (users.IsUser(uuid[0]) == false && users.AddUser(uuid[0], uuid[1]) == true)
            {
                Trace.WriteLine("User [" + uuid[0] + "] has been created.");
                return true;
            }
		    else
		    {
		        return false;
		    }
		}

		/// <summary>
		/// Deleting requires the account's correct password, and DeleteUser rewrites the users
		/// file.
		/// </summary>
		public bool DeleteExistingUser(string[] uuid)
		{
		    if ((uuid == null) || 
		        (uuid.Length != 4) ||
		        (uuid.LongLength <= 0) ||
		        (users == null))
		    {
		        return false;
		    }
		    else if (users.IsUser(uuid[0]) == true &&
		        users.IsLoginValid(uuid[0], uuid[1]) == true &&
                users.DeleteUser(uuid[0]) == true)
            {
                Trace.WriteLine("User [" + uuid[0] + "] has been deleted.");
                return true;
            }
		    else
		    {
		        return false;
		    }
		}

        /// <summary>
        /// DateTime.MinValue stands for bad input, a failed login, a missing file and any exception
        /// alike, so callers cannot tell these cases apart.
        /// </summary>
        public DateTime GetXmlFileTimeStamp(string[] uuid, string xmlFileName)
        {
            if ((uuid == null) || 
                (uuid.Length != 4) ||
                (uuid.LongLength <= 0) || 
                (users == null))
            {
                return DateTime.MinValue;
            }
            else if (
                users.IsUser(uuid[0]) == false || 
                users.IsLoginValid(uuid[0], uuid[1]) == false)
            {
                return DateTime.MinValue;
            }
            else if (xmlFileName == null)
            {
                return DateTime.MinValue;
            }
            
            try
            {
			    string strFilePath = GetUserFilePath(uuid[0], xmlFileName);
 
				if (File.Exists(strFilePath))
				{
                    Trace.WriteLine("File [" + strFilePath + "] has timestamp [" + 
                        File.GetLastWriteTime(strFilePath) + "].");
				    return File.GetLastWriteTime(strFilePath);
                }
                else
                {
                    Trace.WriteLine("File [" + strFilePath + "] could not be found!");
                    return DateTime.MinValue;
                }
            }
            catch (Exception e)
            {
                // This also catches the UnauthorizedAccessException from GetUserFilePath, which is
                // why the raw name, not a path, is logged.
                Trace.WriteLine("File [" + xmlFileName + "] could not be found!" +
                    "\r\n" + e.Message);
                return DateTime.MinValue;
            }
        }
        
        public string GetXmlFile(string[] uuid, string xmlFileName)
        {
            if ((uuid == null) || 
                (uuid.Length != 4) ||
                (uuid.LongLength <= 0) || 
                (users == null))
            {
                return null;
            }
            else if (
                users.IsUser(uuid[0]) == false || 
                users.IsLoginValid(uuid[0], uuid[1]) == false)
            {
                return null;
            }
            else if (xmlFileName == null)
            {
                return null;
            }
            
            try
            {
			    XmlDocument xmlDoc = new XmlDocument();
			    // With no resolver, external DTDs and entities referenced by the file are not
			    // fetched while loading.
			    xmlDoc.XmlResolver = null;
			    string strFilePath = GetUserFilePath(uuid[0], xmlFileName);
 
				// Load the XML file.
				if (File.Exists(strFilePath))
				{
				    // Malformed XML throws here and ends in the catch block, returning null.
				    xmlDoc.Load(strFilePath);
                    Trace.WriteLine("Load file [" + strFilePath + "].");
                }
                else
                {
                    Trace.WriteLine("File [" + strFilePath + "] could not be loaded!");
                    return null;
                }

				// InnerXml reserializes the parsed document, so the returned text can differ in
				// formatting from the bytes on disk.
				return String.Copy(xmlDoc.InnerXml);
            }
            catch (Exception e)
            {
                Trace.WriteLine("File [" + xmlFileName + "] could not be loaded!" +
                    "\r\n" + e.Message);
                return null;
            }
        }

        public bool PutXmlFile(string[] uuid, string xmlFileName, string xmlFile)
        {
            if ((uuid == null) ||
                (uuid.Length != 4) ||
                (uuid.LongLength <= 0) ||
                (users == null))
            {
                return false;
            }
            else if (
                users.IsUser(uuid[0]) == false ||
                users.IsLoginValid(uuid[0], uuid[1]) == false)
            {
                return false;
            }
            else if (xmlFileName == null || xmlFile == null)
            {
                return false;
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                // Parsing happens before any file is touched, so malformed input throws and leaves
                // the stored file and its backups unchanged.
                xmlDoc.InnerXml = String.Copy(xmlFile);
                
			    string strFilePath = GetUserFilePath(uuid[0], xmlFileName);
 
				// Check if the XML file already exist.
				if (File.Exists(strFilePath))
				{
                    // Make a backup copy.
                    string strBackupPath = Path.GetDirectoryName(strFilePath) +
                        Path.DirectorySeparatorChar +
                        Path.GetFileNameWithoutExtension(strFilePath) + "." +
                        DateTime.Now.ToFileTime().ToString() +
                        Path.GetExtension(strFilePath);
                    
                    // The backup name puts the current file time before the extension, for example
                    // "bob_log.xml" becoming "bob_log.<filetime>.xml". A file with that name is
                    // deleted first because File.Copy without overwrite would throw.
                    if (File.Exists(strBackupPath))
                        File.Delete(strBackupPath);
                        
                    File.Copy(strFilePath, strBackupPath);
                    Trace.WriteLine("Backup file [" + strFilePath + "] to [" + strBackupPath + "].");
                }

				// Saving overwrites the file in place; its prior content survives only in the
				// backup made above.
				xmlDoc.Save(strFilePath);

                Trace.WriteLine("Save file [" + strFilePath + "].");
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteLine("File [" + xmlFileName + "] could not be saved!" +
                    "\r\n" + e.Message);
                return false;
            }
        }
    }
}
