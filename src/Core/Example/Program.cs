using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace ALMEVIO.Core.Example
{
    //calls each public job of the library once, with the recipients' addresses from the command line, and prints each result
    internal class Program
    {
        private const string Sender = "example@localhost";

        private static void Main(string[] Args)
        {
            //accept a certificate that the system trusts, or the local server's self-signed one, cert.pem in the working folder as the README makes it
            X509Certificate2 LocalCertificate = File.Exists("cert.pem") ? X509Certificate2.CreateFromPem(File.ReadAllText("cert.pem")) : null;
            // with no cert.pem LocalCertificate is null, and only certificates the system trusts
            // are accepted
            ServicePointManager.ServerCertificateValidationCallback = (Source, Certificate, Chain, Errors) => Errors == SslPolicyErrors.None || (LocalCertificate != null && Certificate.GetCertHashString() == LocalCertificate.GetCertHashString());

            //the log folder that App.config names for the library
            ClientSettingsSection Settings = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/ALMEVIO.Core.Properties.Settings");
            // the raw text is joined to the file name without a separator, so it must end in one,
            // e.g. "TestLogs/" + "Example.log" = "TestLogs/Example.log"
            string LogFileDirectory = Settings.Settings.Get("LogFileDirectory").Value.ValueXml.InnerText;
            string LogName = "Example.log";
            string LogFile = LogFileDirectory + LogName;

            //write to the log, creating its folder first
            Print("SLFiles.WriteToFile(DirectoryPath, FileName, FileContent, true)", SLFiles.WriteToFile(LogFileDirectory, LogName, "example started " + DateTime.Now, true));
            Print("SLFiles.WriteToFile(FileName, FileContent)", SLFiles.WriteToFile(LogName, "writing to the log folder of App.config"));

            //send the mails, the log attached to the three SendMail calls and SendMailToSingle
            EmailInfo Details = new EmailInfo { EmailFrom = Sender, EmailTo = Args, EmailSubject = "SLEmail.SendMail", EmailContents = "<p>Sent by <b>SLEmail.SendMail</b>.</p>", EmailAttachments = new string[] { LogFile } };
            Print("SLEmail.SendMail(EmailInfo)", SLEmail.SendMail(Details));
            Print("SLEmail.SendMail(EmailInfo, true)", SLEmail.SendMail(Details, true));
            Print("SLEmail.SendMail(EmailInfo, true, true)", SLEmail.SendMail(Details, true, true));
            // needs at least one address on the command line: with none, Args[0] throws
            Print("SLEmail.SendMailToSingle", SLEmail.SendMailToSingle(Sender, Args[0], "First recipient", "SLEmail.SendMailToSingle", "<p>Sent to one address.</p>", LogFile));
            // null display names and no attachment
            Print("SLEmail.SendMailToMultiple", SLEmail.SendMailToMultiple(Sender, Args, null, "SLEmail.SendMailToMultiple", "<p>Sent to every address.</p>", null));
        }

        private static void Print(string Call, bool Result)
        {
            Console.WriteLine(Call + ": " + Result);
        }
    }
}
