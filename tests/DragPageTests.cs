/*
 * Tests DragPage's swipe handling on a bare object. Touches are fed one phase per frame, and a
 * sibling component records the PageUp and PageDown messages the swipe handling sends. A page turn
 * also plays the DragPage clip on the game manager's audio source.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DragPageTests : GameTest
{
    class Pages : MonoBehaviour
    {
        public readonly List<string> turns = new List<string>();
        void PageUp(GameObject go) { turns.Add("up"); }
        void PageDown(GameObject go) { turns.Add("down"); }
    }

    /// <summary>
    /// Each phase lasts exactly one frame, so the component sees Began, Moved and Ended on separate
    /// updates.
    /// </summary>
    static void Touch(TouchPhase phase, float x, float y)
    {
        Input.touches.Clear();
        Input.touches.Add(new Touch { phase = phase, position = new Vector2(x, y) });
        Engine.Frame();
        Input.touches.Clear();
    }

    static void Swipe(float dx, float dy)
    {
        Touch(TouchPhase.Began, 300, 300);
        // A tap skips Moved and ends where it began.
        if (dx != 0 || dy != 0) Touch(TouchPhase.Moved, 300 + dx, 300 + dy);
        Touch(TouchPhase.Ended, 300 + dx, 300 + dy);
    }

    Pages MakePage(out DragPage drag)
    {
        StartGame();
        var go = new GameObject("map");
        drag = go.AddComponent<DragPage>();
        return go.AddComponent<Pages>();
    }

    AudioSource Sound { get { return GameManager.GetInstance().GetComponent<AudioSource>(); } }

    [Fact]
    public void HorizontalSwipesTurnPagesWithTheDragSound()
    {
        Pages pages = MakePage(out _);

        // A rightward swipe turns up and a leftward one turns down.
        Swipe(120, 30);
        Assert.Equal(new[] { "up" }, pages.turns);
        Assert.Equal("DragPage", Sound.clip.name);
        Assert.True(Sound.isPlaying);
        Swipe(-80, 10);
        Assert.Equal(new[] { "up", "down" }, pages.turns);
    }

    [Fact]
    public void TapsShortOrSteepSwipesAndOpenOptionsTurnNothing()
    {
        Pages pages = MakePage(out DragPage drag);

        // A tap, a 40-pixel swipe, a swipe steeper than it is wide, and any swipe while options is
        // set all leave no turn and no clip.
        Swipe(0, 0);
        Swipe(40, 0);
        Swipe(60, 90);
        drag.options = new GameObject("options");
        Swipe(200, 0);

        Assert.Empty(pages.turns);
        Assert.Null(Sound.clip);
    }
}
