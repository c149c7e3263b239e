// Plays the Unity player's part: builds each scene in code, turns each line of standard input into input and runs a frame.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using EasyAR;
using Sample;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set by the quitting hook that Run installs; once true, Frame stops looping and Run reads no
    /// further line.
    /// </summary>
    static bool quit;
    static bool built;

    public static void Main() => Run(Console.In);

    /// <summary>
    /// Engine.scene is static, so clearing it lets each Run, as in the tests, start from an empty
    /// scene. LoadScene only records the name, so the Frame call that follows builds the start
    /// screen and runs its first frame.
    /// </summary>
    public static void Run(TextReader input)
    {
        Engine.scene.Clear();
        quit = false;
        Application.quitting = () => quit = true;
        SceneManager.builder = Build;
        SceneManager.LoadScene("ShouJieMian");
        Frame();
        string line;
        while (!quit && (line = input.ReadLine()) != null)
        {
            Command(line);
        }
        if (quit)
        {
            Console.WriteLine("quit");
        }
    }

    public static void Command(string line)
    {
        try
        {
            // An empty line splits into no parts, so a[0] throws IndexOutOfRangeException and the
            // line is reported as unreadable. Other exceptions, such as one thrown inside an
            // invoked method, are not caught here.
            Do(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("cannot read: " + line);
        }
        // The frame runs even after an unreadable line, so every line advances the game by at
        // least one frame.
        Frame();
    }

    // One more frame after a scene load starts the new scene before the next command.
    static void Frame()
    {
        while (!quit)
        {
            // This is reset on each pass. A first frame that loads yet another scene keeps the
            // loop going until a frame loads none or the game quits.
            built = false;
            Engine.Frame();
            if (!built)
            {
                return;
            }
        }
    }

    static void Do(string[] a)
    {
        // Argument i is parsed with the invariant culture, so "1.5" reads the same anywhere. A
        // missing argument throws IndexOutOfRangeException and a non-number throws
        // FormatException; Command catches both.
        Func<int, float> n = i => float.Parse(a[i], CultureInfo.InvariantCulture);
        switch (a[0])
        {
            case "press":
                // For "press SceneControl.OnAR", this takes the first component in scene order
                // whose type is named SceneControl, whether or not it is active, and calls its
                // public method OnAR. A name without a dot makes call[1] throw.
                string[] call = a[1].Split('.');
                Component c = Engine.scene.SelectMany(g => g.components).FirstOrDefault(k => k.GetType().Name == call[0]);
                MethodInfo method = c == null ? null : c.GetType().GetMethod(call[1]);
                if (method == null)
                {
                    Console.WriteLine("not in scene: " + a[1]);
                    return;
                }
                method.Invoke(c, null);
                break;
            case "click":
                Input.mousePosition = new Vector3(n(1), n(2), 0);
                Input.leftButtonDown = true;
                break;
            case "drag":
                float dx = n(1), dy = n(2);
                // One moved touch makes touchCount 1 for this frame, alongside the axis values.
                Input.axes["Mouse X"] = dx;
                Input.axes["Mouse Y"] = dy;
                Input.touches.Add(new Touch { phase = TouchPhase.Moved });
                break;
            case "pinch":
                // Two moved touches make touchCount 2. For example, "pinch 300 300 500 300" puts
                // them 200 apart.
                Touch first = new Touch { phase = TouchPhase.Moved, position = new Vector2(n(1), n(2)) };
                Touch second = new Touch { phase = TouchPhase.Moved, position = new Vector2(n(3), n(4)) };
                Input.touches.Add(first);
                Input.touches.Add(second);
                break;
            case "found":
            case "lost":
                // Find sees only active objects, so this fails in scenes built without a tracker,
                // such as JieXi. See reports found or lost to the targets the tracker loaded.
                GameObject tracker = GameObject.Find("ImageTracker");
                if (tracker == null)
                {
                    Console.WriteLine("not in scene: ImageTracker");
                    return;
                }
                tracker.GetComponent<ImageTrackerBaseBehaviour>().See(a[0] == "found");
                break;
            case "frame":
                break;
            case "show":
                // The words the split took apart are joined again, so "show Main Camera" finds
                // "Main Camera"; runs of spaces become one.
                Show(string.Join(" ", a.Skip(1)));
                break;
            default:
                throw new FormatException();
        }
    }

    static void Show(string name)
    {
        // Unlike GameObject.Find, this also looks at inactive objects. The printed line gets the
        // Bool, playing or sprite part only for components the object has.
        GameObject g = Engine.scene.FirstOrDefault(o => o.name == name);
        if (g == null)
        {
            Console.WriteLine("not in scene: " + name);
            return;
        }
        Transform parent = g.transform.parent;
        Animator animator = g.GetComponent<Animator>();
        AudioSource audio = g.GetComponent<AudioSource>();
        Button button = g.GetComponent<Button>();
        Console.WriteLine(name + ": active " + g.activeSelf + ", parent " + (parent == null ? "none" : parent.gameObject.name)
            + ", position " + g.transform.position
            + (animator == null ? "" : ", Bool " + animator.GetBool("Bool"))
            + (audio == null ? "" : ", playing " + audio.isPlaying)
            + (button == null ? "" : ", sprite " + (button.image.sprite == null ? "none" : button.image.sprite.name)));
    }

    /// <summary>
    /// The box collider has edge size and is centred on position, so size 2 at (0, 0, 10) spans z 9
    /// to 11.
    /// </summary>
    static GameObject Box(string name, string tag, Vector3 position, float size)
    {
        GameObject box = new GameObject(name);
        box.tag = tag;
        box.transform.position = position;
        box.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
        return box;
    }

    /// <summary>
    /// Engine.Frame calls this after destroying every object not marked kept. Components are added
    /// before their fields are set, so Awake sees unset fields, while Start, in the next frame,
    /// sees them set. Any name other than the first three gets the relic layout.
    /// </summary>
    static void Build(string name)
    {
        built = true;
        Console.WriteLine("scene: " + name);
        if (name == "ShouJieMian")
        {
            // The AudioSource is added first, so it is already there when BGM's Awake runs.
            new GameObject("BGM").AddComponent<AudioSource>().gameObject.AddComponent<BGM>();
            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<ShouJieMian>();
            canvas.AddComponent<ExitGame>();
            return;
        }
        GameObject cam = new GameObject("Main Camera");
        Camera camera = cam.AddComponent<Camera>();
        GameObject music = new GameObject("music");
        music.AddComponent<Image>();
        music.AddComponent<Button>();
        Sprite off = new Sprite { name = "JingYin" };
        Sprite on = new Sprite { name = "BuJingYin" };
        if (name == "QiChongGuan" || name == "JieXi")
        {
            // The model is straight ahead of the camera at the origin. A click at 400, 300 casts a
            // ray along +z that enters its box at z 9.
            GameObject model = Box("Model", "A", new Vector3(0, 0, 10), 2);
            model.AddComponent<Animator>();
            GameObject prefab = new GameObject("BGM01");
            // The prefab leaves the scene before any AddComponent, so its components get no Awake
            // and no frames, and Find cannot see it. Only Instantiate's copies enter the scene.
            Engine.scene.Remove(prefab);
            prefab.tag = "BGM01";
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<BGM01>();
            SceneControl control = cam.AddComponent<SceneControl>();
            control.mainCrma = camera;
            control.QiChongGuan = model;
            control.bgm01 = prefab;
            control.JingYin = off;
            control.BuJingYin = on;
            // JieXi stops here, so it has the model and its music but no tracker or image target.
            if (name == "JieXi")
            {
                return;
            }
            ImageTrackerBaseBehaviour tracker = new GameObject("ImageTracker").AddComponent<ImageTrackerBaseBehaviour>();
            GameObject target = new GameObject("ImageTarget");
            target.transform.position = new Vector3(0, 0, 10);
            SampleImageTargetBehaviour behaviour = target.AddComponent<SampleImageTargetBehaviour>();
            behaviour.Name = "QiChongGuan";
            behaviour.Path = Path.Combine(AppContext.BaseDirectory, "target.png");
            behaviour.Tracker = tracker;
            GameObject cubePos = new GameObject("CubePos");
            // CubePos follows the camera 5 units ahead. TuoKaPos has no parent, so its local pose
            // is its world pose, half a turn about y.
            cubePos.transform.parent = cam.transform;
            cubePos.transform.localPosition = new Vector3(0, 0, 5);
            GameObject tuoKaPos = new GameObject("TuoKaPos");
            tuoKaPos.transform.localPosition = new Vector3(0, -0.5f, 0);
            tuoKaPos.transform.localRotation = Quaternion.Euler(0, 180, 0);
            TuoKa1 tuoKa = new GameObject("TuoKa").AddComponent<TuoKa1>();
            tuoKa.cube = model;
            tuoKa.Target = target;
            tuoKa.TargetTransfrom = target.transform;
            tuoKa.cubePos = cubePos;
            tuoKa.TuoKaTransfrom = tuoKaPos.transform;
            return;
        }
        GameObject relic = Box("Relic", "A", new Vector3(0, 0, 0), 2);
        relic.AddComponent<Animator>();
        // The stand spans y -3.5 to -2.5 and the relic spans -1 to 1, so a click can hit either
        // one.
        Box("Stand", "B", new Vector3(0, -3, 0), 1);
        Controls controls = cam.AddComponent<Controls>();
        controls.target = relic;
        controls.audioSo = new GameObject("Music").AddComponent<AudioSource>();
        controls.JingYin = off;
        controls.BuJingYin = on;
        MouseScene mouse = cam.AddComponent<MouseScene>();
        mouse.mainCrma = camera;
        mouse.cube = relic;
        GameObject canvasOfRelic = new GameObject("Canvas");
        mainControl main = canvasOfRelic.AddComponent<mainControl>();
        main.WenZiJieXi = new GameObject("WenZiJieXi");
        main.TuPianZhanShi = new GameObject("TuPianZhanShi");
        main.DongHuaWuTi = relic;
        ZhaoPian pictures = canvasOfRelic.AddComponent<ZhaoPian>();
        for (int i = 1; i <= 8; i++)
        {
            GameObject img = new GameObject("img_" + i);
            img.SetActive(false);
            // Each picture starts hidden and goes into the ZhaoPian public field of the same name,
            // looked up by reflection.
            typeof(ZhaoPian).GetField(img.name).SetValue(pictures, img);
        }
        canvasOfRelic.AddComponent<DeBGM>();
        canvasOfRelic.AddComponent<ExitGame>();
    }
}
