/*
 * Offers a video for gold. The ok button calls ShowMovie(2) on the ad interface, and AdAward plays
 * a coin sound, pops a yellow "+ 1000" message and closes the panel.
 */
using UnityEngine;

public class GoldMovieUI : UILogicBase
{
    
    private static GoldMovieUI _instance;
    public static GoldMovieUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GoldMovieUI();
            }
            return _instance;
        }
    }

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.GoldMovieUI);
    }


    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);

        mono.AddClick(transform.Find("info/Button").gameObject, Close);
        mono.AddClick(transform.Find("info/ok").gameObject, ShowMovie);
    }

    void Close(GameObject go)
    {
        CloseUI();
    }

    void ShowMovie(GameObject go)
    {
        CyritecInterface.GetInstance().ShowMovie(2);
    }

    public void AdAward()
    {
        AudioTools.PlaySound("jinbi_soundpkg", 1, 1);
        // The message joins the localized gold word with a fixed amount.
        PopWordUI.Instance.Pop(Language.GetLanguage(Language.jinbi) + "+ 1000", Color.yellow);
        CloseUI();
    }
}
