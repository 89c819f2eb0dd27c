/*
 * Sends HTML email over SMTP and reports the outcome as a bool instead of throwing.
 * SendMailToSingle wraps one address into arrays for SendMailToMultiple, which packs its arguments
 * into an EmailInfo and calls the one-argument SendMail. That overload takes the host, port,
 * credentials and sender display name from the application settings class, while the two- and
 * three-argument overloads read them from the appSettings section through ConfigurationManager.
 * Each SendMail builds the message, adds the recipients and attachments, and sends it. On any
 * exception it passes the exception to SLFailSafe.HandleFault for logging and returns false.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Configuration;

namespace ALMEVIO.Core
{
    /// <summary>
    /// All members are static and no state is kept between calls, so each send builds its own
    /// client and message.
    /// </summary>
    public class SLEmail
    {
        /// <summary>
        /// Turns the one address and display name into one-element arrays. A null or empty
        /// attachment path becomes a null array, so no attachment is added. A null or empty display
        /// name later falls back to "Recepient 0".
        /// </summary>
        public static bool SendMailToSingle(string EmailFrom, string EmailTo, string EmailToDisplayName, string EmailSubject, string EmailContents, string EmailAttachment)
        {
            bool success = false;

            //send to the one address, with the attachment if there is one
            success = SendMailToMultiple(EmailFrom, new string[] { EmailTo }, new string[] { EmailToDisplayName }, EmailSubject, EmailContents, string.IsNullOrEmpty(EmailAttachment) ? null : new string[] { EmailAttachment });

            return success;
        }

        /// <summary>
        /// EmailTos and EmailToDisplayNames are matched by index. The result is whatever the
        /// settings-based SendMail returns, which is false when building or sending fails.
        /// </summary>
        public static bool SendMailToMultiple(string EmailFrom, string[] EmailTos, string[] EmailToDisplayNames, string EmailSubject, string EmailContents, string[] EmailAttachments)
        {
            bool success = false;

            //send the mail with the settings of the calling program
            success = SendMail(new EmailInfo { EmailFrom = EmailFrom, EmailTo = EmailTos, EmailToDisplayName = EmailToDisplayNames, EmailSubject = EmailSubject, EmailContents = EmailContents, EmailAttachments = EmailAttachments });

            return success;
        }
 
        /// <summary>
        /// Reads the host, port, credentials and sender display name from
        /// Properties.Settings.Default, so values not set in configuration fall back to the
        /// defaults declared in the settings class, such as port 587. EmailTo must not be null,
        /// because its length sizes the recipient array.
        /// </summary>
        public static bool SendMail(EmailInfo EmailDetails)
        {
            bool success = false;

            // Address parsing, port conversion, opening attachment files and the send itself all
            // happen inside this try, so any failure ends in the catch with success still false.
            try
            {
                //create SMTP Client object
                SmtpClient SLSmtpClient = new SmtpClient();

                //create a mssage object
                MailMessage Message = new MailMessage();

                //create the sender mail address object
                MailAddress from = new MailAddress(EmailDetails.EmailFrom, Properties.Settings.Default.EmailDisplayName);
                //crate the replyto mail address object
                MailAddress replyTo = new MailAddress(EmailDetails.EmailFrom, Properties.Settings.Default.EmailDisplayName);

                //create the receiver mail address object
                MailAddress[] to = new MailAddress[EmailDetails.EmailTo.Length];

                //configure the SMTP Client object
                SLSmtpClient.Host = Properties.Settings.Default.EmailHost;
                // The port setting is stored as a string. A non-numeric value makes
                // Convert.ToInt32 throw a FormatException, which the catch below handles.
                SLSmtpClient.Port = Convert.ToInt32(Properties.Settings.Default.EmailPort);
                SLSmtpClient.Credentials = new NetworkCredential(Properties.Settings.Default.EmailUsername, Properties.Settings.Default.EmailPassword);
                // SSL is always switched on in this overload; only the three-argument overload
                // lets the caller choose.
                SLSmtpClient.EnableSsl = true;

                //configure the message properties
                Message.Priority = MailPriority.High;
                // Sender and reply-to use the same caller-supplied address and the same configured
                // display name, so replies go back to EmailFrom.
                Message.From = from;
                Message.ReplyTo = replyTo;
                Message.Subject = EmailDetails.EmailSubject;
                Message.Body = EmailDetails.EmailContents;
                // Contents are marked as HTML, so any markup in EmailContents is rendered rather
                // than shown as text.
                Message.IsBodyHtml = true;

                
                // Builds one MailAddress per EmailTo entry. When EmailToDisplayName is not null,
                // it must have at least as many entries as EmailTo; otherwise indexing throws and
                // the send is abandoned through the catch.
                for (int i = 0; i < to.Length; i++)
                {
                    // The default name uses the zero-based index, so a third recipient without a
                    // name is shown as "Recepient 2".
                    string DisplayName = "Recepient " + i.ToString();

                    if(EmailDetails.EmailToDisplayName != null)
                    {
                        if (string.IsNullOrEmpty(EmailDetails.EmailToDisplayName[i]))
                        {
                            DisplayName = "Recepient " + i.ToString();
                        }
                        else
                        {
                            DisplayName = EmailDetails.EmailToDisplayName[i];
                        }
                    }

                    // An address that MailAddress cannot parse throws a FormatException here, and
                    // then no mail is sent to any recipient, because Send is never reached.
                    to[i] = new MailAddress(EmailDetails.EmailTo[i], DisplayName);

                    //add the receiver mail address to the message
                    Message.To.Add(to[i]);
                }

                
                // A null list means no attachments. Attachment opens each path as a file, so a
                // missing file throws before anything is sent.
                if(EmailDetails.EmailAttachments != null)
                {
                    for (int i = 0; i < EmailDetails.EmailAttachments.Length; i++)
                    {
                        Message.Attachments.Add(new Attachment(EmailDetails.EmailAttachments[i]));
                    }
                }

                //send the mail
                SLSmtpClient.Send(Message);

                //mail is sent
                success = true;
            }
            catch (Exception Err)
            {
                // The exception is logged through SLFailSafe and not rethrown, so callers see only
                // the false result.
                ALMEVIO.Core.SLFailSafe.HandleFault(Err);
            }

            return success;
        }

        /// <summary>
        /// Follows the same steps as the one-argument overload, but the host, port, credentials and
        /// sender display name come from the appSettings keys SMTPHost, SMTPPort, EmailUsername,
        /// EmailPassword and EmailDisplayName.
        /// </summary>
        public static bool SendMail(EmailInfo EmailDetails, bool Web)
        {
            bool success = false;

            try
            {
                //create SMTP Client object
                SmtpClient SLSmtpClient = new SmtpClient();

                //create a mssage object
                MailMessage Message = new MailMessage();

                //create the sender mail address object
                MailAddress from = new MailAddress(EmailDetails.EmailFrom, ConfigurationManager.AppSettings["EmailDisplayName"]);
                //crate the replyto mail address object
                MailAddress replyTo = new MailAddress(EmailDetails.EmailFrom, ConfigurationManager.AppSettings["EmailDisplayName"]);

                //create the receiver mail address object
                MailAddress[] to = new MailAddress[EmailDetails.EmailTo.Length];

                SLSmtpClient.Host = ConfigurationManager.AppSettings["SMTPHost"];
                // A missing appSettings key yields null, and Convert.ToInt32 turns a null SMTPPort
                // into 0 rather than throwing.
                SLSmtpClient.Port = Convert.ToInt32(ConfigurationManager.AppSettings["SMTPPort"]);
                // The credential key names are fixed here. The UParamName and PParamName fields of
                // EmailInfo are read only by the three-argument overload.
                SLSmtpClient.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["EmailUsername"], ConfigurationManager.AppSettings["EmailPassword"]);
                SLSmtpClient.EnableSsl = true;

                //configure the message properties
                Message.Priority = MailPriority.High;
                Message.From = from;
                Message.ReplyTo = replyTo;
                Message.Subject = EmailDetails.EmailSubject;
                Message.Body = EmailDetails.EmailContents;
                Message.IsBodyHtml = true;

                // Recipient naming matches the one-argument overload: display names are matched to
                // addresses by index and fall back to "Recepient " plus the index.
                for (int i = 0; i < to.Length; i++)
                {
                    string DisplayName = "Recepient " + i.ToString();

                    if (EmailDetails.EmailToDisplayName != null)
                    {
                        if (string.IsNullOrEmpty(EmailDetails.EmailToDisplayName[i]))
                        {
                            DisplayName = "Recepient " + i.ToString();
                        }
                        else
                        {
                            DisplayName = EmailDetails.EmailToDisplayName[i];
                        }
                    }

                    to[i] = new MailAddress(EmailDetails.EmailTo[i], DisplayName);

                    //add the receiver mail address to the message
                    Message.To.Add(to[i]);
                }


                // As above, a null list skips attachments, and a missing file throws before
                // sending.
                if (EmailDetails.EmailAttachments != null)
                {
                    for (int i = 0; i < EmailDetails.EmailAttachments.Length; i++)
                    {
                        Message.Attachments.Add(new Attachment(EmailDetails.EmailAttachments[i]));
                    }
                }

                //send the mail
                SLSmtpClient.Send(Message);

                //mail is sent
                success = true;
            }
            catch (Exception Err)
            {
                // The failure is logged and swallowed, and false is returned.
                ALMEVIO.Core.SLFailSafe.HandleFault(Err);
            }

            return success;
        }

        /// <summary>
        /// Works like the two-argument overload, except that the appSettings keys for the username
        /// and password come from EmailDetails.UParamName and PParamName, and SSL is set by the
        /// caller. With both fields left at their defaults, the same EmailUsername and
        /// EmailPassword keys are read as in the two-argument overload.
        /// </summary>
        public static bool SendMail(EmailInfo EmailDetails, bool Web, bool SSL)
        {
            bool success = false;

            try
            {
                //create SMTP Client object
                SmtpClient SLSmtpClient = new SmtpClient();

                //create a mssage object
                MailMessage Message = new MailMessage();

                //create the sender mail address object
                MailAddress from = new MailAddress(EmailDetails.EmailFrom, ConfigurationManager.AppSettings["EmailDisplayName"]);
                //crate the replyto mail address object
                MailAddress replyTo = new MailAddress(EmailDetails.EmailFrom, ConfigurationManager.AppSettings["EmailDisplayName"]);

                //create the receiver mail address object
                MailAddress[] to = new MailAddress[EmailDetails.EmailTo.Length];

                SLSmtpClient.Host = ConfigurationManager.AppSettings["SMTPHost"];
                SLSmtpClient.Port = Convert.ToInt32(ConfigurationManager.AppSettings["SMTPPort"]);
                // The fields hold key names, not credentials. Setting UParamName to "OtherUser",
                // for example, makes the username come from that appSettings key instead.
                SLSmtpClient.Credentials = new NetworkCredential(ConfigurationManager.AppSettings[EmailDetails.UParamName], ConfigurationManager.AppSettings[EmailDetails.PParamName]);
                // When SSL is false, the client does not enable encryption on the SMTP connection.
                SLSmtpClient.EnableSsl = SSL;

                //configure the message properties
                Message.Priority = MailPriority.High;
                Message.From = from;
                Message.ReplyTo = replyTo;
                Message.Subject = EmailDetails.EmailSubject;
                Message.Body = EmailDetails.EmailContents;
                Message.IsBodyHtml = true;

                // Uses the same index-matched recipient naming as the other overloads, with the
                // same requirement on the length of the display-name array.
                for (int i = 0; i < to.Length; i++)
                {
                    string DisplayName = "Recepient " + i.ToString();

                    if (EmailDetails.EmailToDisplayName != null)
                    {
                        if (string.IsNullOrEmpty(EmailDetails.EmailToDisplayName[i]))
                        {
                            DisplayName = "Recepient " + i.ToString();
                        }
                        else
                        {
                            DisplayName = EmailDetails.EmailToDisplayName[i];
                        }
                    }

                    to[i] = new MailAddress(EmailDetails.EmailTo[i], DisplayName);

                    //add the receiver mail address to the message
                    Message.To.Add(to[i]);
                }


                if (EmailDetails.EmailAttachments != null)
                {
                    for (int i = 0; i < EmailDetails.EmailAttachments.Length; i++)
                    {
                        Message.Attachments.Add(new Attachment(EmailDetails.EmailAttachments[i]));
                    }
                }

                //send the mail
                SLSmtpClient.Send(Message);

                //mail is sent
                success = true;
            }
            catch (Exception Err)
            {
                // The failure is logged and swallowed, and false is returned.
                ALMEVIO.Core.SLFailSafe.HandleFault(Err);
            }

            return success;
        }
    }

    /// <summary>
    /// Carries the message data into SendMail. Only EmailTo is required; the other arrays are
    /// optional.
    /// </summary>
    public class EmailInfo
    {
        public string EmailFrom;

        /// <summary>
        /// Its length sets the number of recipients, and each entry must be an address that
        /// MailAddress can parse.
        /// </summary>
        public string[] EmailTo;

        /// <summary>
        /// If null, every recipient gets a "Recepient n" name; otherwise entries are matched to
        /// EmailTo by index.
        /// </summary>
        public string[] EmailToDisplayName;

        public string EmailSubject;

        public string EmailContents;

        /// <summary>
        /// File paths to attach; null sends no attachments.
        /// </summary>
        public string[] EmailAttachments;

        /// <summary>
        /// These are appSettings key names, not values. Only the three-argument SendMail reads
        /// them, to look up the SMTP username and password.
        /// </summary>
        public string UParamName = "EmailUsername";
        public string PParamName = "EmailPassword";
    }
}
