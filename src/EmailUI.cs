using UnityEngine;
using System.Net.Mail;
using System.Net;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

public class EmailUI: UILogicBase
{
     
    private static EmailUI _instance;
    public static EmailUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EmailUI();
            }
            return _instance;
        }
    }

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.EmailUI);
    }


    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        mono.AddClick(transform.Find("AB/Button").gameObject, (GameObject o) =>
        {
            CloseUI();
        });
        mono.AddClick(transform.Find("info/send").gameObject, SendEmail);
        
    }

    void SendEmail(GameObject go)
    {
        string title = transform.Find("info/Input").gameObject.GetComponent<UIInput>().value;
        string desc = transform.Find("info/Input2").gameObject.GetComponent<UIInput>().value;

        if (string.IsNullOrEmpty(title))
        {
            PopWordUI.Instance.Pop(Language.GetLanguage(Language.qingtianxiezhuti), Color.red);
            return;
        }
        if (string.IsNullOrEmpty(desc))
        {
            PopWordUI.Instance.Pop(Language.GetLanguage(Language.qingtianxieneirong), Color.red);
            return;
        }
        using MailMessage mailobj = new MailMessage();

        mailobj.From = new MailAddress("feedback@mailbox.example");         //发送邮件的邮箱(地址) 

        mailobj.To.Add("feedback@mailbox.example");                        //收件箱地址(目的地) 

        string platStr = " 安卓";
        #if UNITY_IPHONE
               platStr = " 苹果";
        #endif        
        mailobj.Subject = title+ platStr + Application.version;            //邮件标题 

        mailobj.Body = desc;      //邮件内容

        using SmtpClient sc = new

        SmtpClient(GlobalVariable.FeedbackSmtpHost, GlobalVariable.FeedbackSmtpPort);        //指定发送方所使用的邮箱的smtp邮件服务器 

        sc.Credentials = new NetworkCredential(GlobalVariable.FeedbackSmtpUser, GlobalVariable.FeedbackSmtpPassword);  //指定登录服务器的用户名和口令 

        sc.EnableSsl = true;

        ServicePointManager.ServerCertificateValidationCallback = (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) =>
         {
             return sslPolicyErrors == SslPolicyErrors.None;
         };
        sc.SendCompleted += Client_SendCompleted;



        try
        {
            sc.Send(mailobj);
        }
        catch (SmtpException e)
        {
            // Send reports a refused or failed send by throwing; it is shown as SendAsync would.
            Client_SendCompleted(sc, new AsyncCompletedEventArgs(e, false, null));
            return;
        }

        CloseUI();
        Singleton<TimerManager>.Instance.Schedule(1, (Timer timer) =>
        {
            Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);
            PopWordUI.Instance.Pop(Language.GetLanguage(Language.youjianfasongchenggong), Color.green);
  

        });



    }


    private static void Client_SendCompleted(object sender, AsyncCompletedEventArgs e)
    {
        bool bsuccess = e.Error == null;
        if (!bsuccess)
        {
            Debug.LogError(e.Error);
            PopWordUI.Instance.Pop(e.Error.ToString(), Color.red);
        }
    }
}
