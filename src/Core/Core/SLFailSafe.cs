/*
 * Logs exceptions by appending their full text, including the stack trace, to ErrorLog.txt through
 * SLFiles.WriteToFile, which places the file in the configured log directory. Both overloads do
 * the same work; the compiler picks the IOException one when the argument's static type is
 * IOException. Any exception raised while logging is swallowed, and false is returned.
 */
using System;
using System.IO;

namespace ALMEVIO.Core
{
    public class SLFailSafe
    {
        public static bool HandleFault(System.IO.IOException ExceptionObject)
        {
            bool Success = false;

            try
            {
                //log the error message
                Success = SLFiles.WriteToFile("ErrorLog.txt", ExceptionObject.ToString());
            }
            catch(Exception _Err)
            {
                //a handler fault occurred
            }

            return Success;
        }

        public static bool HandleFault(System.Exception ExceptionObject)
        {
            bool Success = false;

            try
            {
                //log the error message
                Success = SLFiles.WriteToFile("ErrorLog.txt", ExceptionObject.ToString());
            }
            catch (Exception _Err)
            {
                //a handler fault occurred
            }

            return Success;
        }
    }
}
