using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartReachesTheMatchAndTheIdentifierCheckAsksToQuit()
    {
        TestGame.Start();

        Assert.Equal(eLogicStep.Logic_Main, GameManager.Instance.CurStep);
        Assert.NotNull(PanelManager.Instance.GetPanel(EUILogicType.BallUI));
        Assert.Equal(EPlayModel.AivsAi, Singleton<BallLogic>.Instance.playModel);
        Assert.True(Application.quitRequested);
    }
}
