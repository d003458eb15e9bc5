/*
 * Drives the match menu panel. Four buttons under "model" each pass their play mode to
 * BallUI.modelEffect. The "menu" button starts BallUI's change effect and shows the mode buttons
 * again, and a label under "score" shows the score as blue:red. Open only asks PanelManager for
 * the panel; Awake wires the clicks once the view is built. PlayModel and ScoreSet check that
 * gameObject is set before they touch its children.
 */
using UnityEngine;

/// <summary>
/// The menu over the match: the score, the play-mode buttons, and the menu button that shows
/// them again.
/// </summary>
public class MenuUI : UILogicBase
{
    private static MenuUI _instance;
    public static MenuUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MenuUI();
            }
            return _instance;
        }
    }

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.MenuUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        AddModel("model/aivsai", EPlayModel.AivsAi);
        AddModel("model/bvsai", EPlayModel.BvsAi);
        AddModel("model/bvsred", EPlayModel.BvsRed);
        AddModel("model/baivs2ai", EPlayModel.BAIvs2Ai);
        mono.AddClick(transform.Find("menu").gameObject, (GameObject o) =>
        {
            BallUI.Instance.ShowChangeEffect();
            transform.Find("model").gameObject.SetActive(true);
        });
        ScoreSet(0, 0);
    }

    /// <summary>
    /// Each button gets its own lambda that captures its model, so a click passes that one mode.
    /// </summary>
    private void AddModel(string path, EPlayModel model)
    {
        mono.AddClick(transform.Find(path).gameObject, (GameObject o) =>
        {
            BallUI.Instance.modelEffect(model);
        });
    }

    /// <summary>
    /// Hides the mode buttons as play starts.
    /// </summary>
    public void PlayModel()
    {
        if (gameObject != null)
        {
            transform.Find("model").gameObject.SetActive(false);
        }
    }

    public void ScoreSet(int blue, int red)
    {
        if (gameObject != null)
        {
            // For example, ScoreSet(2, 1) shows "2:1", and Awake starts the label at "0:0".
            transform.Find("score").gameObject.GetComponent<UILabel>().text = blue + ":" + red;
        }
    }
}
