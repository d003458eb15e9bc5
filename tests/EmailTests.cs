/*
 * Drives the feedback email panel through its send button and checks both the pop-up message and
 * what reaches an SMTP server. WithReplacement starts SmtpReplacement on a free loopback port with
 * a fresh temporary folder. It points GlobalVariable's feedback host and port at that server and
 * hands the folder to the test. Its finally block closes the panel, restores the host and port,
 * stops the server and deletes the folder. Each test opens the panel with OpenEmail, fills the two
 * inputs found by path, clicks send and reads the PopWordUI label. The second test reads the mail
 * file straight after the click, so sending must finish within the click itself.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class EmailTests
{
    [Fact]
    public void SendWithoutSubjectOrContentPopsRedAndSendsNothing()
    {
        // Both validation failures must stop before any connection is made, so the folder stays
        // empty and PanelManager still returns the same open panel.
        WithReplacement((string folder) =>
        {
            GameObject panel = OpenEmail();
            Input(panel, "info/Input").value = "";
            Input(panel, "info/Input2").value = "content";
            TestGame.Click(panel.transform.Find("info/send").gameObject);
            AssertPopped(Language.GetLanguage(Language.qingtianxiezhuti), Color.red);

            Input(panel, "info/Input").value = "title";
            Input(panel, "info/Input2").value = "";
            TestGame.Click(panel.transform.Find("info/send").gameObject);
            AssertPopped(Language.GetLanguage(Language.qingtianxieneirong), Color.red);

            Assert.Empty(Directory.GetFiles(folder));
            Assert.Same(panel, PanelManager.Instance.GetPanel(EUILogicType.EmailUI));

            // A server that cannot be reached: the failure pops in red and the panel stays open.
            Input(panel, "info/Input2").value = "content";
            // FreePort hands back a port whose probe listener was already stopped, so nothing
            // listens there and the send to localhost (still set by WithReplacement) fails.
            GlobalVariable.FeedbackSmtpPort = FreePort();
            TestGame.Click(panel.transform.Find("info/send").gameObject);
            EngineLoop.RunFrame();
            // The pop text is the exception's string form, so only its type-name prefix is
            // checked, and the label is read directly after one frame instead of through
            // AssertPopped.
            UILabel label = PanelManager.Instance.GetPanel(EUILogicType.PopWordUI).transform.Find("label").gameObject.GetComponent<UILabel>();
            Assert.StartsWith("System.Net.Mail.SmtpException", label.text);
            Assert.Equal(Color.red, label.color);
            // 1.1 s is past the one-second delay after which a good send pops green, so this shows
            // a failed send never reports success.
            EngineLoop.RunSeconds(1.1f);
            GameObject pop = PanelManager.Instance.GetPanel(EUILogicType.PopWordUI);
            Assert.True(pop == null || pop.transform.Find("label").gameObject.GetComponent<UILabel>().color != Color.green);
            Assert.Same(panel, PanelManager.Instance.GetPanel(EUILogicType.EmailUI));
        });
    }

    [Fact]
    public void SendDeliversTheMailToTheServerClosesAndPopsSentASecondLater()
    {
        WithReplacement((string folder) =>
        {
            GameObject panel = OpenEmail();
            Input(panel, "info/Input").value = "Ball stuck";
            Input(panel, "info/Input2").value = "The ball stopped in the corner.";
            TestGame.Click(panel.transform.Find("info/send").gameObject);

            // Assert.Single proves exactly one message arrived; the headers end at the first CRLF
            // CRLF, so the body starts four characters after bodyStart.
            string mail = File.ReadAllText(Assert.Single(Directory.GetFiles(folder)));
            int bodyStart = mail.IndexOf("\r\n\r\n");
            string head = mail.Substring(0, bodyStart);
            // (?m) makes ^ and $ work per line, and since lines end in CRLF the \r before $ has to
            // be matched explicitly.
            Assert.Matches(@"(?m)^From: feedback@mailbox\.example\r$", head);
            Assert.Matches(@"(?m)^To: feedback@mailbox\.example\r$", head);
            // The Subject pattern also takes folded continuation lines (CRLF then space or tab) so
            // a long encoded subject is decoded whole; the expected value is the typed title, a
            // space, a fixed suffix and Application.version.
            Assert.Equal("Ball stuck 安卓" + Application.version, Decode(Regex.Match(head, @"(?m)^Subject: (.*(\r\n[ \t].*)*)").Groups[1].Value));
            Assert.Equal("The ball stopped in the corner.", mail.Substring(bodyStart + 4).TrimEnd());
            // On success the panel is closed at once, in the same click that sent the mail.
            Assert.Null(PanelManager.Instance.GetPanel(EUILogicType.EmailUI));

            // At 0.9 s the pop must not be green yet; after 0.1 s more, plus AssertPopped's own
            // frame, it is, which pins the success pop to about one second after sending.
            EngineLoop.RunSeconds(0.9f);
            GameObject pop = PanelManager.Instance.GetPanel(EUILogicType.PopWordUI);
            Assert.True(pop == null || pop.transform.Find("label").gameObject.GetComponent<UILabel>().color != Color.green);
            EngineLoop.RunSeconds(0.1f);
            AssertPopped(Language.GetLanguage(Language.youjianfasongchenggong), Color.green);
        });
    }

    /// <summary>
    /// The old host and port are saved before being overwritten so the finally block can put them
    /// back even when the test throws; the recursive delete also removes any mail files written.
    /// </summary>
    private static void WithReplacement(Action<string> test)
    {
        TestGame.Start();
        string folder = Path.Combine(Path.GetTempPath(), "EmailTests-" + Guid.NewGuid().ToString("N"));
        int port = FreePort();
        SmtpReplacement replacement = SmtpReplacement.Start(port, folder);
        string host = GlobalVariable.FeedbackSmtpHost;
        int oldPort = GlobalVariable.FeedbackSmtpPort;
        GlobalVariable.FeedbackSmtpHost = "localhost";
        GlobalVariable.FeedbackSmtpPort = port;
        try
        {
            test(folder);
        }
        finally
        {
            PanelManager.Instance.ClosePanel(EUILogicType.EmailUI);
            GlobalVariable.FeedbackSmtpHost = host;
            GlobalVariable.FeedbackSmtpPort = oldPort;
            replacement.Stop();
            Directory.Delete(folder, true);
        }
    }

    private static int FreePort()
    {
        // Binding to port 0 makes the system choose an unused port, read back from LocalEndpoint;
        // the probe is stopped so the port is left free for the caller.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>Decodes the header's UTF-8 encoded words (RFC 2047), as SmtpClient writes them.</summary>
    private static string Decode(string header)
    {
        // Each encoded word is =?utf-8?B?base64?= and is replaced by its decoded text; the
        // trailing \s* is consumed so words split over folded lines join without gaps, e.g.
        // =?utf-8?B?YWI=?= becomes ab.
        return Regex.Replace(header, @"=\?utf-8\?B\?([^?]*)\?=\s*", (Match m) => Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value)), RegexOptions.IgnoreCase);
    }

    private static GameObject OpenEmail()
    {
        EmailUI.Instance.Open();
        // Open may take several frames to create the panel, so up to 60 frames run until
        // PanelManager reports it; the result is null if it never appears.
        for (int i = 0; i < 60 && PanelManager.Instance.GetPanel(EUILogicType.EmailUI) == null; i++)
        {
            EngineLoop.RunFrame();
        }
        return PanelManager.Instance.GetPanel(EUILogicType.EmailUI);
    }

    private static UIInput Input(GameObject panel, string path)
    {
        return panel.transform.Find(path).gameObject.GetComponent<UIInput>();
    }

    private static void AssertPopped(string text, Color color)
    {
        // One frame lets the pop panel be created and its label filled before it is read.
        EngineLoop.RunFrame();
        UILabel label = PanelManager.Instance.GetPanel(EUILogicType.PopWordUI).transform.Find("label").gameObject.GetComponent<UILabel>();
        Assert.Equal(text, label.text);
        Assert.Equal(color, label.color);
    }
}
