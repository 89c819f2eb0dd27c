using System;
using System.Configuration;
using System.Net;

namespace ALMEVIO.Core.Example
{
    //calls each public job of the library once, with the recipients' addresses from the command line, and prints each result
    internal class Program
    {
        private const string Sender = "example@localhost";

        private static void Main(string[] Args)
        {
            //the example talks only to the local server of its App.config: accept that server's self-signed certificate
            ServicePointManager.ServerCertificateValidationCallback = (Source, Certificate, Chain, Errors) => true;

            //the log folder that App.config names for the library
            ClientSettingsSection Settings = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/ALMEVIO.Core.Properties.Settings");
            string LogFileDirectory = Settings.Settings.Get("LogFileDirectory").Value.ValueXml.InnerText;
            string LogFile = LogFileDirectory + "Example.log";

            //write to the log, creating its folder first
            Print("SLFiles.WriteToFile(DirectoryPath, FileName, FileContent, true)", SLFiles.WriteToFile(LogFileDirectory, LogFile, "example started " + DateTime.Now, true));
            Print("SLFiles.WriteToFile(FileName, FileContent)", SLFiles.WriteToFile("Example.log", "writing to the log folder of App.config"));

            //send the mails, the log attached to the three SendMail calls and SendMailToSingle
            EmailInfo Details = new EmailInfo { EmailFrom = Sender, EmailTo = Args, EmailSubject = "SLEmail.SendMail", EmailContents = "<p>Sent by <b>SLEmail.SendMail</b>.</p>", EmailAttachments = new string[] { LogFile } };
            Print("SLEmail.SendMail(EmailInfo)", SLEmail.SendMail(Details));
            Print("SLEmail.SendMail(EmailInfo, true)", SLEmail.SendMail(Details, true));
            Print("SLEmail.SendMail(EmailInfo, true, true)", SLEmail.SendMail(Details, true, true));
            Print("SLEmail.SendMailToSingle", SLEmail.SendMailToSingle(Sender, Args[0], "First recipient", "SLEmail.SendMailToSingle", "<p>Sent to one address.</p>", LogFile));
            Print("SLEmail.SendMailToMultiple", SLEmail.SendMailToMultiple(Sender, Args, null, "SLEmail.SendMailToMultiple", "<p>Sent to every address.</p>", null));
        }

        private static void Print(string Call, bool Result)
        {
            Console.WriteLine(Call + ": " + Result);
        }
    }
}
