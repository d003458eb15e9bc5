// Stand-in for the feedback mailbox's SMTP server (smtp.qq.com), which cannot be reached here.
// It listens on localhost at a port, offers STARTTLS with a certificate made for localhost when it
// starts (and trusted through the CurrentUser Root store while it runs), takes any login, and
// saves each message it receives, as sent, into a .eml file in the folder it is given.
// By hand: dotnet run --project stubs/SmtpReplacement -- <port> <folder>
using System;
using System.Buffers;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using SmtpServer;
using SmtpServer.ComponentModel;
using SmtpServer.Protocol;
using SmtpServer.Storage;

public class SmtpReplacement
{
    private const string CertificateSubject = "CN=localhost, OU=SmtpReplacement";

    private SmtpServer.SmtpServer m_server;
    private X509Certificate2 m_trusted;

    public static int Main(string[] args)
    {
        SmtpReplacement replacement = SmtpReplacement.Start(int.Parse(args[0]), args[1]);
        Console.WriteLine("Listening on localhost:" + args[0] + ", saving into " + Path.GetFullPath(args[1]) + "; Enter stops.");
        Console.ReadLine();
        replacement.Stop();
        return 0;
    }

    public static SmtpReplacement Start(int port, string folder)
    {
        Directory.CreateDirectory(folder);
        SmtpReplacement replacement = new SmtpReplacement();
        X509Certificate2 certificate = CreateCertificate();
        replacement.m_trusted = Trust(certificate);
        ISmtpServerOptions options = new SmtpServerOptionsBuilder()
            .ServerName("localhost")
            .Endpoint(builder => builder
                .Endpoint(new IPEndPoint(IPAddress.Loopback, port))
                .Certificate(certificate))
            .Build();
        ServiceProvider services = new ServiceProvider();
        services.Add(new FolderMessageStore(folder));
        replacement.m_server = new SmtpServer.SmtpServer(options, services);
        replacement.m_server.StartAsync(CancellationToken.None);
        // The server binds its port in the background: wait until it listens.
        for (int i = 0; i < 100 && !IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(e => e.Port == port); i++)
        {
            Thread.Sleep(50);
        }
        return replacement;
    }

    public void Stop()
    {
        m_server.Shutdown();
        m_server.ShutdownTask.Wait();
        using (X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
        {
            store.Open(OpenFlags.ReadWrite);
            store.Remove(m_trusted);
        }
    }

    private static X509Certificate2 CreateCertificate()
    {
        using (RSA key = RSA.Create(2048))
        {
            CertificateRequest request = new CertificateRequest(CertificateSubject, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            DateTimeOffset now = DateTimeOffset.UtcNow;
            return request.CreateSelfSigned(now.AddMinutes(-5), now.AddDays(1));
        }
    }

    /// <summary>
    /// Adds the certificate (without its key) to the CurrentUser Root store, after taking out
    /// earlier ones of this replacement that have expired.
    /// </summary>
    private static X509Certificate2 Trust(X509Certificate2 certificate)
    {
        X509Certificate2 trusted = X509CertificateLoader.LoadCertificate(certificate.RawData);
        using (X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
        {
            store.Open(OpenFlags.ReadWrite);
            foreach (X509Certificate2 old in store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, CertificateSubject, false))
            {
                if (old.NotAfter < DateTime.Now)
                {
                    store.Remove(old);
                }
            }
            store.Add(trusted);
        }
        return trusted;
    }

    private class FolderMessageStore : MessageStore
    {
        private string m_folder;

        public FolderMessageStore(string folder)
        {
            m_folder = folder;
        }

        public override async Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
        {
            string path = Path.Combine(m_folder, DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-") + Guid.NewGuid().ToString("N") + ".eml");
            await File.WriteAllBytesAsync(path, buffer.ToArray(), cancellationToken);
            return SmtpResponse.Ok;
        }
    }
}
