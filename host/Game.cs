// Stand-in for the Unity player: builds the menu scene, runs frames at 60 per second and plays typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class Game
{
    const int Fps = 60;
    bool quit;
    /// <summary>
    /// The engine's exception count as last reported, so Run prints the notice only when that count
    /// has grown.
    /// </summary>
    int exceptions;

    public bool Quit => quit || Engine.QuitRequested;

    /// <summary>
    /// The engine is reset and the save loaded before the menu is made, so everything built
    /// afterwards sees a fresh engine and the loaded prefs. Arena.Build is hooked in as the level
    /// loader, and six frames (60 / 10) run so Start methods fire before the first command.
    /// </summary>
    public static Game Boot(string saveFile)
    {
        Engine.Reset();
        GameManager.sBuyIndex = -1;
        PlayerPrefs.Load(saveFile);
        Engine.LoadLevelByIndex = Arena.Build;
        // The project's layer collision matrix: hero shots and the aim sphere meet neither the hero, its
        // decoy copy (layer 0), pets, each other nor the pickup trigger; monsters do not meet each other.
        foreach (int l in new[] { 0, BattleBuild.Shot, LayerManager.PlayerLayer, LayerManager.PetLayer, LayerManager.PickupLayer })
            Physics.IgnoreLayerCollision(BattleBuild.Shot, l);
        Physics.IgnoreLayerCollision(LayerManager.MonsterLayer, LayerManager.MonsterLayer);
        MenuScene.Make();
        var g = new Game();
        g.Frames(Fps / 10);
        return g;
    }

    void Frames(int n)
    {
        // Each frame advances 1/60 s; the loop stops early once the engine asks to quit, so a long
        // wait is cut short.
        for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame(1f / Fps);
    }

    /// <summary>
    /// Splits on spaces, runs the command, then advances six frames unless quit was typed. Format,
    /// argument, index and null-reference errors become a 'cannot do' line; any other exception
    /// propagates. A blank command only reports new exceptions and the end. Once quitting, prefs
    /// are saved, and later calls return an empty string while Quit holds.
    /// </summary>
    public string Run(string command)
    {
        if (Quit) return "";
        var a = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var o = new StringBuilder();
        if (a.Length > 0)
        {
            try { Do(a, o); }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is NullReferenceException)
            {
                o.AppendLine("cannot do '" + command + "': " + e.Message);
            }
            if (!quit) Frames(Fps / 10);
        }
        if (Engine.ExceptionCount > exceptions)
        {
            exceptions = Engine.ExceptionCount;
            o.AppendLine("!! " + exceptions + " exception(s) logged so far (stderr)");
        }
        if (Quit)
        {
            PlayerPrefs.Save();
            o.AppendLine("saved; the game has ended");
        }
        return o.ToString();
    }

    void Do(string[] a, StringBuilder o)
    {
        // Path(tail) joins the words between the command and the last tail words, so names may
        // hold spaces: 'drag UI Root/Camera/Stick 10 -5' gives the path 'UI Root/Camera/Stick',
        // Num(2) = 10 and Num(1) = -5. Runs of spaces collapse to one.
        string Path(int tail) => string.Join(" ", a.Skip(1).Take(a.Length - 1 - tail));
        float Num(int fromEnd) => float.Parse(a[a.Length - fromEnd], CultureInfo.InvariantCulture);
        GameObject go = null;
        bool Find(int tail)
        {
            go = Resolve(Path(tail));
            if (go == null) o.AppendLine("no active object at '" + Path(tail) + "' (try show)");
            return go != null;
        }
        switch (a[0].ToLowerInvariant())
        {
            case "click": if (Find(0)) go.SendMessage("OnClick"); break;
            case "press":
                if (!Find(0)) break;
                // The press position is the object's screen point on the UI camera, so a following
                // drag moves lastTouchPosition on from there.
                UICamera.lastTouchPosition = UIManager.Instance.UICamera.WorldToScreenPoint(go.transform.position);
                go.SendMessage("OnPress", true);
                break;
            case "release": if (Find(0)) go.SendMessage("OnPress", false); break;
            case "drag":
                if (!Find(2)) break;
                var d = new Vector2(Num(2), Num(1));
                UICamera.lastTouchPosition += d;
                go.SendMessage("OnDrag", d);
                break;
            case "slide": if (Find(1)) go.GetComponent<UIProgressBar>().value = Num(1); break;
            case "pick": if (Find(1)) go.GetComponent<UIPopupList>().value = a[a.Length - 1]; break;
            // Key names match KeyCode without regard to case; an unknown name throws
            // ArgumentException and a missing one IndexOutOfRangeException, both reported by Run.
            case "key": Input.Press(Enum.Parse<KeyCode>(a[1], true)); break;
            // wait takes seconds: 'wait 1.5' runs 90 frames.
            case "wait": Frames((int)Math.Round(Num(1) * Fps)); break;
            // show with no path lists the whole UI tree; with a path, only that object's subtree.
            case "show": if (a.Length == 1) Show(UIManager.Instance.gameObject, o); else if (Find(0)) Show(go, o); break;
            case "world": World(o); break;
            case "quit": quit = true; break;
            default: o.AppendLine("unknown command '" + a[0] + "': click press release drag slide pick key wait show world quit"); break;
        }
    }

    // Active children with the names players type: same-named siblings get [n], n counted among those.
    static IEnumerable<(GameObject, string)> Kids(Transform t)
    {
        var all = (t == null ? Engine.Roots : Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject))
            .Where(g => g.activeSelf).ToList();
        return all.Select(g =>
        {
            var same = all.Where(s => s.name == g.name).ToList();
            return (g, same.Count > 1 ? g.name + "[" + same.IndexOf(g) + "]" : g.name);
        });
    }

    // A path from a root, or from the UI camera ("UI Root/Camera/") when it does not start at a root.
    static GameObject Resolve(string path)
    {
        return Walk(null, path) ?? Walk(UIManager.Instance.UICamera.transform, path);
    }

    static GameObject Walk(Transform from, string path)
    {
        GameObject go = null;
        foreach (var part in path.Split('/'))
        {
            // A trailing [n] picks the n-th active match and no index picks the first, so 'Hero'
            // and 'Hero[0]' reach the same object. Because only active objects are searched, a
            // path through a hidden screen fails.
            var m = Regex.Match(part, @"^(.*)\[(\d+)\]$");
            string name = m.Success ? m.Groups[1].Value : part;
            int n = m.Success ? int.Parse(m.Groups[2].Value) : 0;
            go = Kids(from).Select(k => k.Item1).Where(g => g.name == name).Skip(n).FirstOrDefault();
            if (go == null) return null;
            from = go.transform;
        }
        return go;
    }

    /// <summary>
    /// Rebuilds the path up to a root with the same [n] names that Walk reads, so printed paths can
    /// be typed back in. The object and each ancestor must be active in themselves, since Kids
    /// lists only those and First needs a match.
    /// </summary>
    static string PathOf(GameObject go)
    {
        var p = go.transform.parent;
        string own = Kids(p).First(k => k.Item1 == go).Item2;
        return p == null ? own : PathOf(p.gameObject) + "/" + own;
    }

    static void Show(GameObject top, StringBuilder o)
    {
        void Walk(GameObject go, string path)
        {
            var s = "";
            foreach (var c in go.GetComponents<MonoBehaviour>())
                switch (c)
                {
                    case UILabel l: s += " \"" + l.text?.Replace("\n", "\\n") + "\""; break;
                    case UISprite sp:
                        if (!string.IsNullOrEmpty(sp.spriteName)) s += " [" + sp.spriteName + "]";
                        if (sp.fillAmount < 1) s += " fill " + sp.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
                        break;
                    case UIProgressBar b: s += " value " + b.value.ToString("0.##", CultureInfo.InvariantCulture); break;
                    case UIPopupList p: s += " value " + p.value + " of " + string.Join("/", p.items); break;
                    // Button messages with an empty function name are left out, such as the
                    // dialog's handler-less OK message. Any trigger other than click or press
                    // prints as release.
                    case UIButtonMessage m when !string.IsNullOrEmpty(m.functionName):
                        s += " <" + (m.trigger == UIButtonMessage.Trigger.OnClick ? "click" : m.trigger == UIButtonMessage.Trigger.OnPress ? "press" : "release") + ": " + m.functionName + ">";
                        break;
                }
            // An object with nothing to show prints no line, but its children are still walked.
            if (s.Length > 0) o.AppendLine(path + ":" + s);
            foreach (var (k, n) in Kids(go.transform)) Walk(k, path + "/" + n);
        }
        Walk(top, PathOf(top));
        // The engine's GUI labels are added only to the full UI listing.
        if (top == UIManager.Instance.gameObject) foreach (var l in Engine.GuiLabels) o.AppendLine("gui: " + l);
    }

    /// <summary>
    /// Only x and z, the ground plane, to one decimal.
    /// </summary>
    static string At(Component c) => string.Format(CultureInfo.InvariantCulture, "at ({0:0.0}, {1:0.0})", c.transform.position.x, c.transform.position.z);

    static void World(StringBuilder o)
    {
        var gm = GameManager.Instance;
        if (Scene.CurrentScene == null || gm.CurrentPlayer == null) { o.AppendLine("no battle running"); return; }
        o.AppendLine(string.Format(CultureInfo.InvariantCulture, "time {0:0.0}s  kills {1}  gold {2}  magic {3:0.#}/{4:0.#}  runes {5}  equip {6}",
            Time.time, gm.KillNumber, gm.GoldNumber, gm.Magic, gm.maxMagic, gm.Runes, gm.currentEquipType));
        // Checks run in order, and the first match ends the descent: an enabled Player, then any
        // Monster (pets and greed pigs named apart), gold, dropped props and placed props.
        // Anything else is searched through its active children. A disabled Player falls through
        // to the later checks.
        void Walk(GameObject go)
        {
            var p = go.GetComponent<Player>();
            var m = go.GetComponent<Monster>();
            if (p != null && p.enabled) o.AppendLine("hero " + go.name + " " + At(p) + " lives " + p.Life);
            else if (m != null) o.AppendLine((m is Pet ? "pet " : m is GreedPig ? "greed pig " : "monster ") + go.name + " " + At(m) + " life " + m.Life);
            else if (go.GetComponent<Gold>() != null) o.AppendLine("gold " + At(go.transform));
            else if (go.GetComponent<SceneProp>() is SceneProp s) o.AppendLine("drop " + s.propType + " " + At(s));
            else if (go.GetComponent<Faker>() != null || go.GetComponent<SmallMine>() != null || go.GetComponent<SpiderWeb>() != null)
                o.AppendLine("prop " + go.name + " " + At(go.transform));
            else foreach (var (k, _) in Kids(go.transform)) Walk(k);
        }
        // Every active root except the UI root is walked, so the arena and the kept Main root are
        // both searched.
        foreach (var (r, _) in Kids(null)) if (r != UIManager.Instance.gameObject) Walk(r);
    }
}
