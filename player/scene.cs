/*
 * Builds a whole gear scene in code and plays it through text commands, one frame at a time. The
 * constructor clears every earlier object and makes the camera, the counter text, an inactive gear
 * template, a root gear, two speed buttons and an arrow. It then activates the top-level objects
 * and runs one frame. Command turns a line into Click, Wait or Key, and each of these advances the
 * scene through Frame, which sends Start once per object and then Update to every active one.
 * Picture prints the camera, each enabled sprite and every text. The quit flag, set on
 * Application.quitting, stops Key early and ends the program's read loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

public class scene
{
    public GameObject camera, prefab, arrow;
    public bool quit;
    /// <summary>
    /// The object the last click landed on, or null; enter and exit messages go out only when this
    /// changes.
    /// </summary>
    private GameObject hover;
    /// <summary>
    /// Objects already sent Start, so each gets it once, including clones made during play.
    /// </summary>
    private readonly HashSet<GameObject> started = new HashSet<GameObject>();

    public scene()
    {
        // Inactive objects are included, so a scene built after another in the same process starts
        // from no objects at all.
        foreach (Transform old in Object.FindObjectsOfType<Transform>(true))
        {
            Object.Destroy(old.gameObject);
        }
        // Any Application.Quit call sets quit, which stops Key and the program's read loop.
        Application.quitting += () => quit = true;
        camera = Make("Main Camera", null, 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<move_camera>().camera_speed = 10;
        camera.AddComponent<close_game>();
        GameObject counter = Make("counter", null, 0, 0);
        counter.AddComponent<TextMeshProUGUI>();
        // Built while prefab is still null, so the template's add circle clones the template
        // itself; later groups get the template. Once inactive, it is skipped by Frame, Click and
        // Picture.
        prefab = Group(null);
        prefab.SetActive(false);
        // Passing the counter makes this the root gear, at 10 rpm and with a turn counter.
        GameObject root = Group(counter);
        speed_up faster = Sprite("speed+", null, 1, -3, 0.5f).AddComponent<speed_up>();
        speed_up slower = Sprite("speed-", null, -1, -3, 0.5f).AddComponent<speed_up>();
        // The search stops at the first match, the group's inner sprite, which is its first child.
        faster.circle = slower.circle = root.GetComponentInChildren<rotation_manager>().gameObject;
        // As the tests show, each click moves the root by 5 rpm: 10 becomes 15, or 5 after two
        // lowers.
        faster.increase = slower.increase = 5;
        faster.plus = true;
        arrow = Sprite("arrow", null, 0, 0, 1);
        point pointer = arrow.AddComponent<point>();
        pointer.camera = camera;
        pointer.offset = -90;
        // Four empty markers, 10 units from the origin on each axis, handed to the arrow's point
        // component.
        pointer.upC = Make("up", null, 0, 10);
        pointer.downC = Make("down", null, 0, -10);
        pointer.leftC = Make("left", null, -10, 0);
        pointer.rightC = Make("right", null, 10, 0);
        // Setting already active top-level objects active again sends Awake and OnEnable, which
        // AddComponent did not send; the inactive template is not found and stays off.
        foreach (Transform loaded in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
        {
            loaded.gameObject.SetActive(true);
        }
        // This makes the first printed picture already reflect Start and one Update.
        Frame();
    }

    private GameObject Group(GameObject counter)
    {
        GameObject group = Make("gear", null, 0, 0);
        GameObject inner = Sprite("in", group, 0, 0, 2);
        inner.tag = "in_circle";
        rotation_manager gear = inner.AddComponent<rotation_manager>();
        GameObject outer = Sprite("out", group, 0, 0, 4);
        rotation_manager brother = outer.AddComponent<rotation_manager>();
        brother.isBrother = true;
        brother.brother = inner;
        GameObject ring = Sprite("ring", group, 0, 0, 1.2f);
        circle_manager add = Sprite("add", ring, 0, 0, 1).AddComponent<circle_manager>();
        add.prefab = prefab ?? group;
        add.outcircle = outer;
        add.other = ring;
        add.colorD = "#FFD700";
        add.valueOffset = 3;
        // The add circle and the inner gear both learn whether this is the root from whether a
        // counter was passed.
        add.root = gear.isRoot = counter != null;
        if (add.root)
        {
            gear.rpm = 10;
            rotate_counter turns = inner.AddComponent<rotate_counter>();
            turns.rotS = gear;
            turns.texto = counter;
        }
        else
        {
            // Only non-root gears get size buttons. Their positions are world ones here but kept
            // as offsets by cloning, so a gear cloned to (3, 0) has them at (4, -2.5) and (2,
            // -2.5).
            resize bigger = Sprite("size+", group, 1, -2.5f, 0.5f).AddComponent<resize>();
            resize smaller = Sprite("size-", group, -1, -2.5f, 0.5f).AddComponent<resize>();
            bigger.circle = smaller.circle = inner;
            bigger.plus = true;
        }
        return group;
    }

    private static GameObject Make(string name, GameObject parent, float x, float y)
    {
        var made = new GameObject(name);
        // The parent is set before the position, so x and y are world coordinates even under a
        // moved parent.
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    private static GameObject Sprite(string name, GameObject parent, float x, float y, float size)
    {
        GameObject sprite = Make(name, parent, x, y);
        // The scale is uniform; Click reads the x scale as the sprite's diameter.
        sprite.transform.localScale = new Vector3(size, size, size);
        sprite.AddComponent<SpriteRenderer>();
        return sprite;
    }

    public void Frame()
    {
        // Taking a snapshot of active objects means ones made during this frame wait for the next,
        // and all new ones get Start before any gets Update.
        GameObject[] active = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray();
        foreach (GameObject o in active)
        {
            if (started.Add(o))
            {
                o.SendMessage("Start");
            }
        }
        foreach (GameObject o in active)
        {
            o.SendMessage("Update");
        }
    }

    public void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing number counts as 0, so "wait" alone runs no frames and "click" alone clicks
        // the origin.
        float Number(int i) => words.Length > i ? float.Parse(words[i]) : 0;
        if (words.Length == 0)
        {
            return;
        }
        // Any argument that is not a number rejects the whole line, as with "D 1x".
        if (!words.Skip(1).All(w => float.TryParse(w, out _)))
        {
            Debug.Log("not a number in: " + line);
        }
        else if (words[0] == "click")
        {
            Click(Number(1), Number(2));
        }
        else if (words[0] == "wait")
        {
            Wait(Number(1));
        }
        else if (Enum.TryParse(words[0], true, out KeyCode key))
        {
            Key(key, Number(1));
        }
        else
        {
            Debug.Log("unknown command: " + line);
        }
    }

    public void Click(float x, float y)
    {
        // The hit is the enabled sprite whose centre lies within half its x scale of the point,
        // nearest centre first, with ties going to the smaller sprite. A click at 0 0 on a gear
        // picks its add circle (scale 1) over the ring (1.2), the inner circle (2) and the outer
        // circle (4).
        float Distance(Transform t) => MathF.Sqrt(MathF.Pow(t.position.x - x, 2) + MathF.Pow(t.position.y - y, 2));
        GameObject hit = Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.enabled).Select(s => s.transform)
            .Where(t => Distance(t) <= t.localScale.x / 2).OrderBy(Distance).ThenBy(t => t.localScale.x)
            .Select(t => t.gameObject).FirstOrDefault();
        if (hit != hover)
        {
            hover?.SendMessage("OnMouseExit");
            hit?.SendMessage("OnMouseEnter");
            hover = hit;
        }
        // Each click sends down and up together and then runs exactly one frame.
        hit?.SendMessage("OnMouseDown");
        hit?.SendMessage("OnMouseUp");
        Frame();
    }

    public void Key(KeyCode key, float seconds)
    {
        Input.held.Add(key);
        Input.pressed.Add(key);
        // At least one frame runs even for 0 seconds, so a bare "Escape" still delivers the press.
        // Pressed is cleared after the first frame, while held lasts to the end; "D 0.5" is 25
        // frames.
        for (int i = 0; i < Math.Max(1, Frames(seconds)) && !quit; i++)
        {
            Frame();
            Input.pressed.Clear();
        }
        Input.held.Clear();
    }

    public void Wait(float seconds)
    {
        // The count is rounded, so anything under 0.01 s runs no frame.
        for (int i = 0; i < Frames(seconds); i++)
        {
            Frame();
        }
    }

    private static int Frames(float seconds)
    {
        // With the 0.02 s frame time, 1 second gives 50 frames and 0.5 gives 25.
        return (int)MathF.Round(seconds / Time.deltaTime);
    }

    private static string Path(Transform t)
    {
        // Names run from the top object down, joined by slashes, such as gear/ring/add.
        return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
    }

    public string Picture()
    {
        Vector3 view = camera.transform.position;
        // Positions print with two decimals and angles with one; Program sets the invariant
        // culture, so the decimal point is a dot.
        var picture = new StringBuilder($"camera {view.x:F2} {view.y:F2}\n");
        foreach (SpriteRenderer sprite in Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.enabled))
        {
            Transform t = sprite.transform;
            Color c = sprite.color;
            rotation_manager gear = sprite.GetComponent<rotation_manager>();
            picture.Append($"{Path(t)} at {t.position.x:F2} {t.position.y:F2} scale {t.localScale.x:F2} angle {t.rotation.eulerAngles.z:F1}");
            // The rpm is added only for sprites that carry a rotation_manager, the inner and outer
            // gear circles.
            picture.AppendLine($" colour {c.r:F2} {c.g:F2} {c.b:F2}" + (gear == null ? "" : $" rpm {gear.rpm:F2}"));
        }
        foreach (TextMeshProUGUI text in Object.FindObjectsOfType<TextMeshProUGUI>())
        {
            picture.AppendLine(text.text);
        }
        return picture.ToString();
    }
}
