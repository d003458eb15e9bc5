/*
 * Drives single game components through EngineLoop frames and simulated seconds and checks their
 * timing: a long press sent with UICamera.Notify, HPEffect's draining fill, MoveToTarget's timed
 * move and EventBase's handler list. Each test builds its own GameObjects, destroys them at the
 * end and then runs one more frame.
 */
using UnityEngine;
using Xunit;

public class ComponentsTests
{
    [Fact]
    public void LangPressFiresOnceAfterAOneSecondPressAndNotOnAShorterOne()
    {
        GameObject go = new GameObject("press");
        int fired = 0;
        go.AddComponent<LangPressMono>().action = o => fired++;
        EngineLoop.RunFrame();
        UICamera.Notify(go, "OnPress", true);
        EngineLoop.RunSeconds(0.5f);
        UICamera.Notify(go, "OnPress", false);
        // The press is released at 0.5 s and a further second passes: a release before one second
        // cancels the press, so nothing fires.
        EngineLoop.RunSeconds(1f);
        Assert.Equal(0, fired);

        UICamera.Notify(go, "OnPress", true);
        EngineLoop.RunSeconds(1.1f);
        Assert.Equal(1, fired);
        // Holding on does not fire a second time.
        EngineLoop.RunSeconds(1.1f);
        Assert.Equal(1, fired);
        Object.Destroy(go);
        EngineLoop.RunFrame();
    }

    [Fact]
    public void HPEffectDrainsItsBarDownToTheTargetFill()
    {
        GameObject go = new GameObject("hp");
        UISprite bar = go.AddComponent<UISprite>();
        bar.fillAmount = 1f;
        // The first UISprite added is the bar that drains; the second, set to 0.5, is the target
        // it drains to.
        UISprite target = go.AddComponent<UISprite>();
        target.fillAmount = 0.5f;
        go.AddComponent<HPEffect>().target = target;
        EngineLoop.RunFrames(10);
        Assert.InRange(bar.fillAmount, 0.85f, 0.95f);
        EngineLoop.RunFrames(60);
        // The bar stops exactly at the target fill, with no overshoot.
        Assert.Equal(0.5f, bar.fillAmount);
        Object.Destroy(go);
        EngineLoop.RunFrame();
    }

    [Fact]
    public void MoveToTargetReachesTheTargetInTheGivenTimeAndStops()
    {
        GameObject go = new GameObject("mover");
        GameObject target = new GameObject("target");
        target.transform.localPosition = new Vector3(100, 0, 0);
        MoveToTarget move = go.AddComponent<MoveToTarget>();
        move.StartMove(target.transform, 0.5f);
        EngineLoop.RunSeconds(0.25f);
        // Halfway through 0.5 s the position is about half of 100; the range allows for frame
        // steps.
        Assert.InRange(go.transform.localPosition.x, 45f, 55f);
        EngineLoop.RunSeconds(0.3f);
        Assert.Equal(new Vector3(100, 0, 0), go.transform.localPosition);
        Assert.False(move.enabled);
        Object.Destroy(go);
        Object.Destroy(target);
        EngineLoop.RunFrame();
    }

    [Fact]
    public void EventBaseRunsAHandlerAddedTwiceOnceAndPassesTheParameter()
    {
        EventBase ev = new EventBase();
        string got = "";
        HandlerEvent first = p => got += "1" + p;
        ev.AddEvent(first);
        ev.AddEvent(first);
        ev.AddEvent(p => got += "2" + p);

        ev.Execute("x");
        Assert.Equal("1x2x", got);
        Assert.Equal(1, ev.DelEvent(first));
    }
}
