/*
 * Covers three small effect components built in code and driven frame by frame: WaveEffect
 * collecting and muting particle systems, AniFinish hiding an object when its sprite animation
 * stops, and ChatMaopao queuing chat text behind one animation.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
    static ParticleSystem Particles(GameObject go, float rate)
    {
        var ps = go.AddComponent<ParticleSystem>();
        ps.emissionRate = rate;
        return ps;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    [Fact]
    public void WaveEffectCollectsParticlesDepthFirstAndRestoresTheirRates()
    {
        var root = new GameObject("wave");
        var a = Child(root, "a");
        var a1 = Child(a, "a1");
        var b = Child(root, "b");
        // The expected order is root, a, a1, b: depth first, with a child's whole subtree before
        // its next sibling.
        var expected = new[] { Particles(root, 5), Particles(a, 7), Particles(a1, 9), Particles(b, 11) };

        var wave = root.AddComponent<WaveEffect>();

        Assert.Equal(expected, wave.particles_1);
        // Hiding sets every rate to 0. Showing reactivates the object and puts back each rate as
        // it was before hiding.
        wave.SetHide();
        Assert.All(expected, ps => Assert.Equal(0f, ps.emissionRate));
        root.SetActive(false);
        wave.SetShow();
        Assert.True(root.activeSelf);
        Assert.Equal(new[] { 5f, 7f, 9f, 11f }, expected.Select(ps => ps.emissionRate));

        // particles set before Awake may leave an empty slot, which hiding and showing pass over
        var set = new GameObject("set");
        set.SetActive(false);
        var setWave = set.AddComponent<WaveEffect>();
        // The list is assigned while the object is inactive, before collection happens, and the
        // null slot stays through hide and show.
        setWave.particles_1 = new[] { Particles(Child(set, "c"), 3), null };
        set.SetActive(true);
        setWave.SetHide();
        Assert.Equal(0f, setWave.particles_1[0].emissionRate);
        setWave.SetShow();
        Assert.Equal(3f, setWave.particles_1[0].emissionRate);
    }

    [Fact]
    public void AniFinishHidesTheObjectOnceTheAnimationStops()
    {
        var go = new GameObject("effect");
        var anim = go.AddComponent<UISpriteAnimation>();
        // The three-frame animation does not loop, so within a few frames it stops and is
        // disabled, and AniFinish then deactivates the object.
        anim.frames = 3;
        anim.loop = false;
        go.AddComponent<AniFinish>();

        Engine.Frame();
        Assert.True(go.activeSelf);
        Engine.Frames(5);

        Assert.False(anim.enabled);
        Assert.False(go.activeSelf);
    }

    [Fact]
    public void ChatMaopaoShowsQueuedMessagesOneAnimationAtATime()
    {
        var go = new GameObject("maopao");
        var bubble = go.AddComponent<ChatMaopao>();
        bubble.animation = go.AddComponent<Animation>();
        bubble.textLabel = go.AddComponent<UILabel>();

        // Only "first" and the long text reach the label; the null and the repeated "first" are
        // not shown.
        bubble.AddMSG(null);
        bubble.AddMSG("first");
        bubble.AddMSG("first");
        bubble.AddMSG(new string('x', 50));
        Engine.Frame();
        Assert.Equal("first", bubble.textLabel.text);
        Engine.Frame();
        Assert.Equal("first", bubble.textLabel.text);

        // The next message appears only after the current animation has stopped, and a
        // 50-character text is cut to 45 characters plus four dots.
        Assert.True(Engine.RunUntil(() => !bubble.animation.isPlaying, 5));
        Engine.Frame();
        Assert.Equal(new string('x', 45) + "....", bubble.textLabel.text);
        // Adding the text just shown again does not start another animation.
        bubble.AddMSG(new string('x', 50));
        Assert.True(Engine.RunUntil(() => !bubble.animation.isPlaying, 5));
        Engine.Frame();
        Assert.False(bubble.animation.isPlaying);
    }
}
