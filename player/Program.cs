using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does Unity's part: builds the three scenes when the engine asks for them, boots
/// 00.SettingScene, then turns typed commands into taps, presses and drags, one a line.
/// </summary>
public static class Program
{
    /// <summary>The time each command lets pass after it.</summary>
    const float CommandTime = 1;

    static void Main()
    {
        Boot();
        string line;
        // QuitRequested is tested before each read, so a quit raised during Boot or the last
        // command stops the loop without waiting for more input; a null from ReadLine (end of
        // input) also ends it.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Run(line)) { }
    }

    /// <summary>A fresh engine; settings (platform, save folder, language, screen) go before the first scene.</summary>
    public static void Boot(Action settings = null)
    {
        // Reset comes first so that the settings callback writes into freshly restored statics
        // rather than having them overwritten afterwards.
        Engine.Reset();
        if (settings != null) settings();
        Engine.SceneBuilder = BuildScene;
        // LoadScene only queues the scene; it is built at the end of the first of the 100 frames
        // that Run(2) advances (2 s at 0.02 s a frame).
        SceneManager.LoadScene("00.SettingScene");
        Engine.Run(2);
    }

    /// <summary>Runs one command; false when the player should stop.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ');
        // Everything after the command word, with its inner spaces kept, because paths such as "UI
        // Root/TrashBox" contain spaces that Split breaks apart; an empty or blank line gives ""
        // as words[0].
        string rest = line.Trim().Substring(words[0].Length).Trim();
        GameObject go;
        switch (words[0])
        {
            case "":
                return true;
            case "click":
            case "press":
            case "release":
                if ((go = Target(rest)) == null) return true;
                // click sends OnPress true, then OnPress false, then OnClick; press sends only the
                // first and release only the second.
                if (words[0] != "release") go.SendMessage("OnPress", true);
                if (words[0] != "press") go.SendMessage("OnPress", false);
                if (words[0] == "click") go.SendMessage("OnClick");
                break;
            case "drag":
                // The last two words are the x and y delta and the words between them form the
                // path: "drag UI Root/TrashBox 10 -5" splits into 5 words, Take(2) rejoins "UI
                // Root/TrashBox", and the delta is (10, -5). At least a command, one path word and
                // two numbers are needed.
                if (words.Length < 4 || (go = Target(string.Join(" ", words.Skip(1).Take(words.Length - 3)))) == null) return true;
                go.SendMessage("OnDrag", new Vector2(Number(words[words.Length - 2]), Number(words[words.Length - 1])));
                break;
            case "slide":
                if (words.Length < 3 || (go = Target(string.Join(" ", words.Skip(1).Take(words.Length - 2)))) == null) return true;
                UISlider slider = go.GetComponent<UISlider>();
                if (slider == null)
                {
                    Console.WriteLine(go.name + " is not a slider.");
                    return true;
                }
                // The value goes through the slider's setter, which clamps it to 0..1 and runs
                // onChange only when the value actually changes.
                slider.value = Number(words[words.Length - 1]);
                break;
            case "type":
                TouchScreenKeyboard keyboard = TouchScreenKeyboard.current;
                if (keyboard == null || !keyboard.active)
                {
                    Console.WriteLine("No keyboard is open.");
                    return true;
                }
                keyboard.text = rest;
                // Two frames run with the text set and the keyboard still active before it is
                // closed.
                Engine.Step(2);
                keyboard.active = false;
                break;
            case "back":
                Engine.PressCancel();
                break;
            case "wait":
                // Only the asked-for time passes, without the extra CommandTime: "wait 0.5" gives
                // Round(0.5 / 0.02) = 25 frames.
                Engine.Run(Number(rest));
                return !Engine.QuitRequested;
            case "show":
                foreach (GameObject root in Engine.Roots) Show(root, 0);
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("Unknown command: " + words[0] + " (click, press, release, drag, slide, type, back, wait, show, quit)");
                return true;
        }
        // One second (50 frames) after each acting command, which is long enough for a scene load
        // requested by that command, since a load happens at the end of a frame.
        Engine.Run(CommandTime);
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same whatever the machine's locale; a word that is
    /// not a number makes float.Parse throw, and Run does not catch it.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static GameObject Target(string path)
    {
        // The whole slash path from a root is passed to GameObject.Find; when nothing is found,
        // the command is reported and skipped without advancing time.
        GameObject go = GameObject.Find(path);
        if (go == null) Console.WriteLine("No active object at " + path);
        return go;
    }

    /// <summary>The active objects as an indented tree, with what each shows.</summary>
    static void Show(GameObject go, int depth)
    {
        // An object whose own active flag is off is left out together with its whole subtree.
        if (!go.activeSelf) return;
        StringBuilder line = new StringBuilder(new string(' ', depth * 2) + go.name);
        // Only details that differ from their defaults are appended (zero position, white colour,
        // full alpha, no flip), which keeps each line short.
        if (go.transform.localPosition != Vector3.zero) line.Append(" at " + go.transform.localPosition);
        UIWidget widget = go.GetComponent<UIWidget>();
        UISprite sprite = widget as UISprite;
        if (sprite != null && sprite.spriteName != null) line.Append(" sprite=" + sprite.spriteName);
        if (sprite != null && sprite.flip != UIBasicSprite.Flip.Nothing) line.Append(" flip=" + sprite.flip);
        if (widget != null && widget.color != Color.white) line.Append(" color=" + widget.color);
        if (widget is UILabel label) line.Append(" text=\"" + label.text + "\"");
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null && panel.alpha != 1) line.Append(" alpha=" + panel.alpha);
        UISlider slider = go.GetComponent<UISlider>();
        if (slider != null) line.Append(" value=" + slider.value);
        Camera camera = go.GetComponent<Camera>();
        if (camera != null) line.Append(" camera " + (camera.enabled ? "on " : "off ") + camera.rect);
        Console.WriteLine(line);
        // Children are printed one level deeper, indented two more spaces.
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1);
    }

    static void BuildScene(string name)
    {
        switch (name)
        {
            case "00.SettingScene":
                Make("SettingScene").AddComponent<SettingScene>();
                break;
            case "01.TitleScene":
                TitleScene title = Make("TitleScene").AddComponent<TitleScene>();
                Make("TitleScene/Title").AddComponent<UISprite>();
                // Tapping BG runs TitleScene's TouchBG through the button's onClick list;
                // EventDelegate looks the method up by name, private ones included.
                EventDelegate.Add(Make("TitleScene/BG").AddComponent<UIButton>().onClick, new EventDelegate(title, "TouchBG"));
                break;
            case "02.GameScene":
                GameObject game = Make("GameScene");
                game.AddComponent<GameScene>();
                game.AddComponent<AdsManager>();
                Make("Character Root/Character", new Vector3(8, 0, 0));
                // "02.Hair/02.Hair_B" nests Hair_B under the Hair object, because Make walks the
                // path one name at a time; Accessory, made on the next line, gets no sprite.
                foreach (string part in new[] { "01.Face", "02.Hair", "02.Hair/02.Hair_B", "03.Top", "04.Bottom", "05.Socks", "06.Shoes", "08.Body" })
                    Make("Character Root/Character/" + part).AddComponent<UISprite>();
                Make("Character Root/Character/07.Accessory");
                Make("Character Root/09.BG").AddComponent<UISprite>();
                Make("Character Root/Col").AddComponent<UIButton>();
                Make("UI Root/Camera").AddComponent<Camera>();
                GameObject trash = Make("UI Root/TrashBox", new Vector3(0, -400, 0));
                trash.AddComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                // A 120-by-120 box, so that the engine's overlap check can report other boxes
                // entering and leaving the trash box.
                trash.AddComponent<BoxCollider>().size = new Vector3(120, 120, 1);
                // The parts list starts shut, 660 up; the settings list 330 down.
                Make("UI Root/UI/PartsList/Buttons", new Vector3(0, 660, 0));
                // Each button is named with the member's value in two digits: a member with value
                // 3 gives "03." followed by the member name. Shop is added after them as 10.
                foreach (ePARTS_TYPE type in Enum.GetValues(typeof(ePARTS_TYPE)))
                    Make("UI Root/UI/PartsList/Buttons/" + ((int)type).ToString("00") + "." + type).AddComponent<UIButton>();
                Make("UI Root/UI/PartsList/Buttons/10.Shop").AddComponent<UIButton>();
                Make("UI Root/UI/OpenPartsList").AddComponent<UIButton>();
                Make("UI Root/UI/OpenPartsList/Img").AddComponent<UISprite>();
                GameObject list = Make("UI Root/UI/List");
                list.AddComponent<UISprite>().width = 250;
                list.AddComponent<UIScrollView>();
                Make("UI Root/UI/List/Grid").AddComponent<UIPanel>();
                Make("UI Root/OpenSettingList").AddComponent<UIButton>();
                Make("UI Root/OpenSettingList/Img").AddComponent<UISprite>();
                Make("UI Root/SettingList/Buttons", new Vector3(0, -330, 0));
                foreach (string button in new[] { "FullScreen", "Reset", "Setting", "Load", "Save" })
                    Make("UI Root/SettingList/Buttons/" + button).AddComponent<UIButton>();
                Make("UI Root/SaveSlotList/Left").AddComponent<UIButton>();
                Make("UI Root/SaveSlotList/Right").AddComponent<UIButton>();
                break;
            default:
                // Engine.LoadNow calls this at the end of a frame, so an unknown scene name throws
                // out of the frame loop.
                throw new ArgumentException("The player has no scene named " + name);
        }
    }

    /// <summary>The object at a path from a root, made (with any missing ones along it) when absent.</summary>
    static GameObject Make(string path, Vector3 position = default(Vector3))
    {
        string[] parts = path.Split('/');
        // Roots are matched by name, so later paths reuse an existing root: "UI Root/Camera" and
        // "UI Root/TrashBox" share one "UI Root". Only the first root with that name is ever used.
        GameObject go = Engine.Roots.FirstOrDefault(r => r.name == parts[0]) ?? new GameObject(parts[0]);
        for (int i = 1; i < parts.Length; i++)
        {
            Transform child = go.transform.Find(parts[i]);
            if (child == null)
            {
                child = new GameObject(parts[i]).transform;
                child.parent = go.transform;
            }
            go = child.gameObject;
        }
        // Only the last object on the path is placed, and always, even if it already existed;
        // objects created along the way stay at zero. Making "Character Root/Character/01.Face"
        // therefore leaves Character at (8, 0, 0).
        go.transform.localPosition = position;
        return go;
    }
}
