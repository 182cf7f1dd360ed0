/*
 * Builds each component by hand on new objects, steps the engine in fixed frames and checks what
 * the component visibly does: colour ripples and jumps, an animation restart, a respawn, a steady
 * turn, a level load on trigger entry, self-removal and a camera fitted between two markers. Every
 * test starts with Engine.Reset, so objects, hooks and the exception count of earlier tests don't
 * carry over.
 */
using System;
using UnityEngine;
using Xunit;

// The scene components that no scene of the game holds, each set up on the stand-in as a scene would.
public class SceneComponentTests
{
    /// <summary>
    /// Creates a named object, places it, then adds the listed component types in the given order.
    /// </summary>
    static GameObject Make(string name, Vector3 at, params Type[] comps)
    {
        var g = new GameObject(name);
        g.transform.position = at;
        foreach (var t in comps) g.AddComponent(t);
        return g;
    }

    /// <summary>
    /// Each frame is 1/60 s, so 60 frames make one second of game time.
    /// </summary>
    static void Run(int frames) { for (int i = 0; i < frames; i++) Engine.Frame(1 / 60f); }

    [Fact]
    public void EventListenersRippleColourOnClickAndJumpWithJ()
    {
        Engine.Reset();
        var a = Make("a", Vector3.zero, typeof(Renderer), typeof(Rigidbody), typeof(EventListenersScatteredCS));
        var b = Make("b", new Vector3(10, 0, 0), typeof(Renderer), typeof(Rigidbody), typeof(EventListenersScatteredCS));
        // One frame first, so both listeners are running before a is clicked.
        Run(1);
        a.SendMessage("OnMouseDown");
        Run(15);
        Assert.True(a.GetComponent<Renderer>().material.color.g < 0.9f);
        Assert.Equal(1f, b.GetComponent<Renderer>().material.color.g); // 10 units away: starts 0.5 s later
        // 15 + 45 frames put the check one second after the click, past b's half-second delay.
        Run(45);
        Assert.True(b.GetComponent<Renderer>().material.color.g < 0.9f);
        // Before J is pressed, the ripple has not moved b.
        Assert.Equal(0f, b.transform.position.z);
        Input.Press(KeyCode.J);
        Run(1);
        a.SendMessage("OnMouseDown");
        Run(30);
        Assert.True(a.transform.position.z > 1 && b.transform.position.z > 1);
        // A component that threw during any frame would raise this count.
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TestAnimBlendRestartsTheAnimationOnStart()
    {
        Engine.Reset();
        var g = Make("hero", Vector3.zero, typeof(Animator));
        // Half a second of play moves the animation well past 0.05, so a value under it afterwards
        // shows a restart.
        Run(30);
        g.AddComponent<TestAnimBlend>();
        Run(1);
        Assert.True(g.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 0.05f);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void SpawnerPutsAFallingBodyBackAtItsStart()
    {
        Engine.Reset();
        var g = Make("body", new Vector3(0, -3, 0), typeof(Rigidbody));
        var s = g.AddComponent<Spawner>();
        s.startPosition = new Vector3(1, 5, 2);
        Run(1);
        Assert.True((g.transform.position - s.startPosition).magnitude < 0.01f);
        // Over 120 frames (two seconds), back turns true only once the body has been below y 1 and
        // is later seen above 4.5, that is, put back at its start; min above -0.5 shows it never
        // fell far first.
        float min = 5; bool back = false;
        for (int i = 0; i < 120; i++)
        {
            Run(1);
            min = Math.Min(min, g.transform.position.y);
            back |= min < 1 && g.transform.position.y > 4.5f;
        }
        Assert.True(back && min > -0.5f);
    }

    [Fact]
    public void SwarmCenterTurnsSpeedDegreesASecond()
    {
        Engine.Reset();
        var g = Make("swarm", Vector3.zero);
        g.AddComponent<SwarmCenter>().speed = 90;
        Run(1);
        float y0 = g.transform.rotation.eulerAngles.y;
        Run(60);
        // Adding 360 and taking the remainder keeps a turn that wraps past 360 at 90; 90 degrees a
        // second for 60 frames gives 90, compared to one decimal place.
        Assert.Equal(90f, (g.transform.rotation.eulerAngles.y - y0 + 360) % 360, 1);
    }

    [Fact]
    public void LevelJumpLoadsItsLevelWhenEntered()
    {
        Engine.Reset();
        string loaded = null;
        // Records the requested level name instead of loading anything.
        Engine.LoadLevelByName = n => loaded = n;
        var jump = Make("jump", Vector3.zero, typeof(BoxCollider));
        jump.collider.isTrigger = true;
        jump.AddComponent<LevelJump>().levelName = "Forest";
        var mover = Make("player", new Vector3(5, 0, 0), typeof(BoxCollider));
        // At 5 units apart the boxes don't overlap, so no load may happen yet.
        Run(2);
        Assert.Null(loaded);
        mover.transform.position = new Vector3(0.5f, 0, 0);
        Run(1);
        // The hook is cleared before the asserts, so a failing assert can't leave it set for other
        // tests.
        Engine.LoadLevelByName = null;
        Assert.Equal("Forest", loaded);
        // Comparing with null uses the engine's destroyed-object equality, so this shows the jump
        // object was removed.
        Assert.True(jump == null);
    }

    [Fact]
    public void DestroyOnLoadRemovesItsObjectAtStart()
    {
        Engine.Reset();
        var g = Make("temp", Vector3.zero, typeof(DestroyOnLoad));
        Run(1);
        Assert.True(g == null);
    }

    [Fact]
    public void UIViewportFitsItsCameraBetweenTheMarkers()
    {
        Engine.Reset();
        var main = Make("main", Vector3.zero, typeof(Camera));
        main.tag = "MainCamera";
        var src = main.GetComponent<Camera>();
        src.orthographic = true;
        var tl = Make("tl", src.ViewportToWorldPoint(new Vector3(0.25f, 0.75f, 10)));
        var br = Make("br", src.ViewportToWorldPoint(new Vector3(0.5f, 0.25f, 10)));
        var cam = Make("map", Vector3.zero, typeof(Camera)).GetComponent<Camera>();
        cam.orthographic = true;
        var v = cam.gameObject.AddComponent<UIViewport>();
        v.topLeft = tl.transform; v.bottomRight = br.transform; v.fullSize = 4;
        Run(1);
        // Screen points of the map camera's lower-left and upper-right viewport corners.
        var ll = cam.WorldToScreenPoint(cam.ViewportToWorldPoint(new Vector3(0, 0, 10)));
        var ur = cam.WorldToScreenPoint(cam.ViewportToWorldPoint(new Vector3(1, 1, 10)));
        // The markers sit at viewport x 0.25 and 0.5 and y 0.25 and 0.75; on a 1024 by 614 screen
        // these give x 256 and 512 and y 153.5 and 460.5.
        Assert.True((ll - new Vector3(256, 153.5f, 10)).magnitude < 0.1f, ll.ToString());
        Assert.True((ur - new Vector3(512, 460.5f, 10)).magnitude < 0.1f, ur.ToString());
        // The rect spans half the screen's height, and half of fullSize 4 is 2.
        Assert.Equal(2f, cam.orthographicSize, 3);
    }
}
