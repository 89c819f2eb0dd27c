using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Protocol;
using SmtpServer.Storage;

namespace ALMEVIO.Core.Tests
{
    //a message as the server received it: its text, whether the session was upgraded to TLS, and the user name it was given
    public record Received(string Data, bool Secure, string User, string[] To);

    //the SMTP server of the tests, on 127.0.0.1 and the port of App.config, with STARTTLS on a self-signed certificate
    public class SmtpFixture : IDisposable
    {
        public readonly ConcurrentQueue<Received> Messages = new ConcurrentQueue<Received>();
        private readonly SmtpServer.SmtpServer Server;

        public SmtpFixture()
        {
            //make the certificate and accept it in the library's SMTP client, as its callers do
            using RSA Key = RSA.Create(2048);
            CertificateRequest Request = new CertificateRequest("CN=localhost", Key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            // valid from a day before to a day after now, so it is in date for the whole run
            X509Certificate2 Certificate = Request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            // the callback is process-wide, so it also governs the library's SMTP client; only a
            // certificate with this hash passes
            ServicePointManager.ServerCertificateValidationCallback = (Sender, Presented, Chain, Errors) => Presented.GetCertHashString() == Certificate.GetCertHashString();

            //start the server
            int Port = Convert.ToInt32(ConfigurationManager.AppSettings["SMTPPort"]);
            ISmtpServerOptions Options = new SmtpServerOptionsBuilder()
                .ServerName("localhost")
                .Endpoint(Builder => Builder.Endpoint(new IPEndPoint(IPAddress.Loopback, Port)).Certificate(Certificate).AllowUnsecureAuthentication(true))
                .Build();
            SmtpServer.ComponentModel.ServiceProvider Services = new SmtpServer.ComponentModel.ServiceProvider();
            Services.Add(new Store(Messages));
            // every user and password is accepted; the tests check only the user name
            Services.Add(new DelegatingUserAuthenticator((User, Password) => true));
            Server = new SmtpServer.SmtpServer(Options, Services);
            // not awaited: the server keeps listening in the background until Dispose shuts it
            // down
            Server.StartAsync(CancellationToken.None);
        }

        //the message that was sent with this subject, or null
        public Received Find(string Subject)
        {
            return Messages.SingleOrDefault(Message => Message.Data.Contains("Subject: " + Subject + "\r\n"));
        }

        public void Dispose()
        {
            Server.Shutdown();
        }

        //the store keeps each message; the server disposes its store after each message, so it is not the fixture
        private class Store : MessageStore
        {
            private readonly ConcurrentQueue<Received> Messages;

            public Store(ConcurrentQueue<Received> Messages)
            {
                this.Messages = Messages;
            }

            public override Task<SmtpResponse> SaveAsync(ISessionContext Context, IMessageTransaction Transaction, ReadOnlySequence<byte> Buffer, CancellationToken Token)
            {
                // each recipient is rebuilt as user@host so it compares with the addresses the
                // tests sent
                string[] To = Transaction.To.Select(Mailbox => Mailbox.User + "@" + Mailbox.Host).ToArray();
                Messages.Enqueue(new Received(Encoding.UTF8.GetString(Buffer.ToArray()), Context.Pipe.IsSecure, Context.Authentication.User, To));
                return Task.FromResult(SmtpResponse.Ok);
            }
        }
    }
}
