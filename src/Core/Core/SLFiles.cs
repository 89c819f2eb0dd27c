/*
 * Appends lines of text to files, and SLFailSafe uses it to write its error log. The two-argument
 * WriteToFile resolves a bare file name against the configured log directory and writes only if
 * that directory already exists. The four-argument WriteToFile combines a directory and a name,
 * and can create the directory first. Failures go to SLFailSafe.HandleFault and come back as false
 * rather than being thrown.
 */
using System;
using System.Linq;
using ALMEVIO.Core;
using System.IO;

namespace ALMEVIO.Core
{
    public class SLFiles
    {

        public static bool WriteToFile(string FileName, string FileContent)
        {
            bool Success = false;

            try
            {
                //if the filename does not contain a directory, use the one from the configuration

                    if (string.IsNullOrEmpty(FileName) || !FileName.Contains(Path.DirectorySeparatorChar))
                    {
                        // A name with no separator, such as "ErrorLog.txt", becomes
                        // "C:\Logs\ErrorLog.txt" with the default setting, so LogFileDirectory has
                        // to end in a separator.
                        FileName = Properties.Settings.Default.LogFileDirectory + FileName;
                    }
                
                
                //check that the directory exists
                bool DirExists = SLFiles.CheckDirectoryExists(FileName);
                //write to the file
                if (DirExists == true)
                {
                    // File.AppendText creates the file when it is missing and appends otherwise.
                    // The directory itself is never created here, so a missing log directory gives
                    // false and nothing is written.
                    using (StreamWriter sw = File.AppendText(FileName))
                    {
                        sw.WriteLine(FileContent);
                    }
                    // Success is set only after the writer has been closed, so a failure while
                    // writing leaves it false.
                    Success = DirExists;
                }
            }
            catch(IOException IOProcError)
            {
                // The IOException overload of HandleFault is chosen here because of the catch
                // variable's type.
                ALMEVIO.Core.SLFailSafe.HandleFault(IOProcError);
            }
            catch(Exception Err)
            {
                ALMEVIO.Core.SLFailSafe.HandleFault(Err);
            }

            return Success;
        }

        public static bool WriteToFile(string DirectoryPath, string FileName, string FileContent, bool CreateDirectoryIfNotExists)
        {
            bool Success = false;

            try
            {
                //create the directory if it doesn't already exist
                bool DirExists = SLFiles.CheckDirectoryExists(DirectoryPath, CreateDirectoryIfNotExists);
                //write to the file
                if (DirExists == true)
                {
                    // Path.Combine adds a separator when one is needed, so "C:\Logs" and "a.txt"
                    // give "C:\Logs\a.txt".
                    using (StreamWriter sw = File.AppendText(Path.Combine(DirectoryPath, FileName)))
                    {
                        sw.WriteLine(FileContent);
                    }
                    Success = DirExists;
                }
            }
            catch (IOException IOProcError)
            {
                ALMEVIO.Core.SLFailSafe.HandleFault(IOProcError);
            }
            catch (Exception Err)
            {
                ALMEVIO.Core.SLFailSafe.HandleFault(Err);
            }

            return Success;
        }

        /// <summary>
        /// Expects a file path rather than a directory: it strips the text after the last separator
        /// and tests whether the rest is an existing directory.
        /// </summary>
        public static bool CheckDirectoryExists(string FileName)
        {
            bool blnItemExists = false;

            try
            {
                string[] strTemp = FileName.Split(Path.DirectorySeparatorChar);
                // For "C:\Logs\ErrorLog.txt", the last segment "ErrorLog.txt" has 12 characters,
                // which leaves "C:\Logs\". A name with no separator leaves an empty string, for
                // which Directory.Exists returns false.
                string strPath = FileName.Substring(0, FileName.Length - strTemp[strTemp.Length - 1].Length);
                blnItemExists = Directory.Exists(strPath);
            }
            catch (Exception Err)
            {
                // A null path throws on Split; the exception is logged and the result stays false.
                ALMEVIO.Core.SLFailSafe.HandleFault(Err);
            }

            return blnItemExists;
        }

        public static bool CheckDirectoryExists(string DirectoryPath, bool CreateIfNotExists)
        {
            bool blnItemExists = false;

            try
            {
                blnItemExists = Directory.Exists(DirectoryPath);

                // Creation is tried only when the caller asks for it, and CreateDirectory also
                // builds any missing parent directories.
                if (blnItemExists == false && CreateIfNotExists)
                {
                    DirectoryInfo CreatedDir = Directory.CreateDirectory(DirectoryPath);
                    // The returned DirectoryInfo reports whether the directory now exists, and
                    // that becomes the result.
                    blnItemExists = CreatedDir.Exists;
                }
            }
            catch (Exception Err)
            {
                ALMEVIO.Core.SLFailSafe.HandleFault(Err);
            }

            return blnItemExists;
        }

        /// <summary>
        /// Every member is static, so this public constructor has no effect.
        /// </summary>
        public SLFiles() { }
    }
}
