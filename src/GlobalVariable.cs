using System;

public class GlobalVariable
{
    /// <summary>
    /// Seconds an unreferenced asset is kept before it is unloaded.
    /// </summary>
    public static float g_fAssetKeepTime = 10f;

    /// <summary>
    /// The depends file in the data folder that DependResourceManager reads.
    /// </summary>
    public static string Resource_AssetBundle_Depends_Name = "ResDepends.txt";

    /// <summary>
    /// The SMTP server that feedback mail goes to: FEEDBACK_SMTP_HOST and FEEDBACK_SMTP_PORT in
    /// the environment, smtp.qq.com and SmtpClient's port 25 when they are unset.
    /// </summary>
    public static string FeedbackSmtpHost = Environment.GetEnvironmentVariable("FEEDBACK_SMTP_HOST") ?? "smtp.qq.com";
    public static int FeedbackSmtpPort = int.Parse(Environment.GetEnvironmentVariable("FEEDBACK_SMTP_PORT") ?? "25");

    /// <summary>
    /// The login for that server: FEEDBACK_SMTP_USER (the feedback mailbox when unset) and
    /// FEEDBACK_SMTP_PASSWORD in the environment, so no password ships with the game.
    /// </summary>
    public static string FeedbackSmtpUser = Environment.GetEnvironmentVariable("FEEDBACK_SMTP_USER") ?? "feedback@mailbox.example";
    public static string FeedbackSmtpPassword = Environment.GetEnvironmentVariable("FEEDBACK_SMTP_PASSWORD");
}
