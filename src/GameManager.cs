/*
 * Keeps one logic scene object each for the login, main and battle steps. It sends the frame
 * update and the level-loaded event to the scene of the current step. ChangeLogicStep deactivates
 * the old step's scene before it activates the new one. The current step starts as Logic_Null,
 * which has no scene, so the first change deactivates nothing and Update does nothing until then.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one logic scene a step and runs the current one.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    private Dictionary<eLogicStep, LogicSceneBase> m_mapLogicScene = new Dictionary<eLogicStep, LogicSceneBase>()
    {
        { eLogicStep.Logic_Login, new LoginSceneLogic() },
        { eLogicStep.Logic_Main, new LogicMainScene() },
        { eLogicStep.Logic_Battle, new LogicBattleScene() },
    };

    private eLogicStep m_eCurStep = eLogicStep.Logic_Null;

    public eLogicStep CurStep
    {
        get { return m_eCurStep; }
    }

    public LogicSceneBase GetLogicScene(eLogicStep step)
    {
        LogicSceneBase scene = null;
        m_mapLogicScene.TryGetValue(step, out scene);
        return scene;
    }

    public void ChangeLogicStep(eLogicStep step)
    {
        // The old scene is looked up before the stored step changes, so the scene that was running
        // is the one deactivated.
        LogicSceneBase old = GetLogicScene(m_eCurStep);
        if (old != null)
        {
            old.Deactive();
        }
        m_eCurStep = step;
        Debug.Log("Logic step: " + step);
        GetLogicScene(step).Active();
    }

    public void Update()
    {
        LogicSceneBase scene = GetLogicScene(m_eCurStep);
        if (scene != null)
        {
            scene.Update();
        }
    }

    /// <summary>
    /// The loaded level goes to the current step, which then runs its OnInit.
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {
        LogicSceneBase scene = GetLogicScene(m_eCurStep);
        if (scene != null)
        {
            scene.OnLevelLoadEnd(level);
        }
    }
}
