/*
 * sends mails through SLEmail to the SMTP server of SmtpFixture and checks what that server
 * received; xUnit makes that server once and shares it with every test of the class. Each test
 * finds its message with Smtp.Find, which matches the whole subject line and throws when two
 * messages share it, so each subject here must differ from every other one sent in the class.
 * Sender names, user names and the TLS upgrade come from the configuration, and the tests read
 * them back from the received message
 */
using System.IO;
using Xunit;

namespace ALMEVIO.Core.Tests
{
    public class SLEmailTests : IClassFixture<SmtpFixture>
    {
        /// <summary>
        /// the one server of the class; its Messages keep every mail the tests send, in whatever
        /// order the tests ran
        /// </summary>
        private readonly SmtpFixture Smtp;

        public SLEmailTests(SmtpFixture Smtp)
        {
            this.Smtp = Smtp;
        }

        /// <summary>
        /// a mail from a fixed sender with an HTML body, to the given addresses in the order given
        /// </summary>
        private static EmailInfo Email(string Subject, params string[] To)
        {
            return new EmailInfo { EmailFrom = "sender@example.test", EmailTo = To, EmailSubject = Subject, EmailContents = "<p>Hello</p>" };
        }

        /// <summary>
        /// a new temporary file with text in it, so the attachment has both a name and content; it
        /// is left in the temp folder
        /// </summary>
        private static string Attachment()
        {
            string FileName = Path.GetTempFileName();
            File.WriteAllText(FileName, "attached");
            return FileName;
        }

        [Fact]
        public void SendMailUsesTheSettingsOverTls()
        {
            string Attached = Attachment();
            EmailInfo Details = Email("settings", "alice@example.test", "bob@example.test");
            // the empty second name is expected to come out as "Recepient 1" in the To header, as
            // asserted below
            Details.EmailToDisplayName = new string[] { "Alice", "" };
            Details.EmailAttachments = new string[] { Attached };

            Assert.True(SLEmail.SendMail(Details));

            Received Message = Smtp.Find("settings");
            Assert.True(Message.Secure);
            Assert.Equal("settings-user", Message.User);
            Assert.Equal(new[] { "alice@example.test", "bob@example.test" }, Message.To);
            Assert.Contains("From: \"Settings Sender\" <sender@example.test>", Message.Data);
            Assert.Contains("\"Alice\" <alice@example.test>, \"Recepient 1\" <bob@example.test>", Message.Data);
            Assert.Contains("Content-Type: text/html", Message.Data);
            Assert.Contains("name=" + Path.GetFileName(Attached), Message.Data);
        }

        [Fact]
        public void WebSendMailUsesTheAppSettingsOverTls()
        {
            Assert.True(SLEmail.SendMail(Email("web", "alice@example.test"), true));

            Received Message = Smtp.Find("web");
            Assert.True(Message.Secure);
            Assert.Equal("web-user", Message.User);
            Assert.Contains("From: \"Web Sender\" <sender@example.test>", Message.Data);
        }

        [Fact]
        public void WebSendMailWithSslUsesTheNamedCredentialKeys()
        {
            EmailInfo Details = Email("named keys", "alice@example.test");
            // the test expects the server to receive the user stored under these two keys,
            // "other-user"
            Details.UParamName = "OtherUsername";
            Details.PParamName = "OtherPassword";

            Assert.True(SLEmail.SendMail(Details, true, true));

            Received Message = Smtp.Find("named keys");
            Assert.True(Message.Secure);
            Assert.Equal("other-user", Message.User);
        }

        [Fact]
        public void MalformedSenderReturnsFalseAndLogsTheFault()
        {
            // the log's length before the call, so that only what this test appends is searched
            // below
            string ErrorLog = SLFilesTests.LogDirectory + "ErrorLog.txt";
            long Before = File.Exists(ErrorLog) ? new FileInfo(ErrorLog).Length : 0;
            EmailInfo Details = Email("malformed", "alice@example.test");
            Details.EmailFrom = "not an address";

            Assert.False(SLEmail.SendMail(Details));

            // the bad From address fails before anything reaches the server
            Assert.Null(Smtp.Find("malformed"));
            Assert.Contains("System.FormatException", File.ReadAllText(ErrorLog).Substring((int)Before));
        }

        [Fact]
        public void SendMailToSingleSendsWithOrWithoutAnAttachment()
        {
            string Attached = Attachment();

            Assert.True(SLEmail.SendMailToSingle("sender@example.test", "carol@example.test", "Carol", "single", "<p>Hi</p>", Attached));
            // "single bare" does not match Find("single"), which needs the subject line to end
            // right after the subject
            Assert.True(SLEmail.SendMailToSingle("sender@example.test", "carol@example.test", "Carol", "single bare", "<p>Hi</p>", null));

            Received Message = Smtp.Find("single");
            Assert.Equal(new[] { "carol@example.test" }, Message.To);
            Assert.Contains("\"Carol\" <carol@example.test>", Message.Data);
            Assert.Contains("name=" + Path.GetFileName(Attached), Message.Data);
            Assert.DoesNotContain("Content-Disposition: attachment", Smtp.Find("single bare").Data);
        }

        [Fact]
        public void SendMailToMultipleSendsToEveryAddress()
        {
            Assert.True(SLEmail.SendMailToMultiple("sender@example.test", new[] { "alice@example.test", "bob@example.test" }, new[] { "Alice", "Bob" }, "multiple", "<p>Hi</p>", null));

            Received Message = Smtp.Find("multiple");
            Assert.Equal(new[] { "alice@example.test", "bob@example.test" }, Message.To);
            Assert.Contains("\"Alice\" <alice@example.test>, \"Bob\" <bob@example.test>", Message.Data);
        }
    }
}
