/*
 * Plays the part of the Unity player for MainMono. Build lays out every object MainMono's fields
 * point at and runs a first frame. Run then takes one typed line at a time and turns it into one
 * of these: engine time, touch or key input, a click on a UI control, a collision between two
 * boxes, or a printed report. Build must run before Run, since every command goes through Main.
 * The touch commands share m_fPressX, so release and click reuse the x of the last press or move.
 * A command that throws is printed, and the host keeps reading.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace proBrain2048.Host
{
    /// <summary>
    /// Unity's part: builds the objects that MainMono's fields name, as the scene would, adds
    /// MainMono, runs frames and turns typed commands into input.
    /// </summary>
    public class GameHost
    {
        const string USAGE = "commands: wait S | press X | move X | release | key K | click PATH | hit I J | show";

        readonly TextWriter m_out;
        /// <summary>
        /// The last x given to press or move. Release and click send their touches at this x too,
        /// and it stays 0 until the first press or move.
        /// </summary>
        float m_fPressX;

        public MainMono Main { get; private set; }

        public GameHost(TextWriter output)
        {
            m_out = output;
        }

        /// <summary>
        /// A new scene: the canvas with Normal and Tips, the groups, render textures, audio
        /// sources, data, camera and event system, then one frame, which runs MainMono.Start.
        /// </summary>
        public void Build()
        {
            EngineHost.Reset();
            // Portrait 1080 by 1920, the same size as the two render textures below.
            Screen.SetResolution(1080, 1920, false);
            Main = new GameObject("Main").AddComponent<MainMono>();
            // Normal and Tips must be direct children of the canvas, because __Click looks each
            // one up by name with Find.
            Main.m_tranCanvas = new GameObject("Canvas", typeof(RectTransform)).transform;
            new GameObject("Normal", typeof(RectTransform)).transform.SetParent(Main.m_tranCanvas, false);
            new GameObject("Tips", typeof(RectTransform)).transform.SetParent(Main.m_tranCanvas, false);
            Main.m_tranEffectGroup = new GameObject("EffectGroup").transform;
            Main.m_tranBg = new GameObject("Bg").transform;
            Main.m_tranBoxGroup = new GameObject("BoxGroup").transform;
            Main.m_renGet = new RenderTexture(1080, 1920, 24);
            Main.m_renWin = new RenderTexture(1080, 1920, 24);
            Main.m_auBG = __Audio("auBG");
            Main.m_auFront = __Audio("auFront");
            Main.m_auFront2 = __Audio("auFront2");
            Main.m_auFront3 = __Audio("auFront3");
            Main.m_auFront4 = __Audio("auFront4");
            Main.m_auFront5 = __Audio("auFront5");
            Main.m_auFrontLoop = __Audio("auFrontLoop");
            // With as, a resource that is missing or of another type leaves the field null instead
            // of throwing.
            Main.m_txtDataName = Resources.Load("Data/DataName") as TextAsset;
            Main.m_txtDataIcon = Resources.Load("Data/DataIcon") as TextAsset;
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();
            // This single frame runs MainMono.Start, so every field above must be assigned before
            // this call.
            EngineHost.Frame();
        }

        static AudioSource __Audio(string name)
        {
            return new GameObject(name).AddComponent<AudioSource>();
        }

        public void Run(string line)
        {
            // Empty entries are dropped, so extra spaces are harmless and a blank line does
            // nothing. Any exception, from parsing, a missing word or the game itself, is printed
            // in full, and the loop goes on.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            try
            {
                __Run(words);
            }
            catch (Exception e)
            {
                m_out.WriteLine("error: " + e);
            }
        }

        void __Run(string[] words)
        {
            switch (words[0])
            {
                case "wait":
                    // Advances engine time by S seconds, e.g. wait 0.5. The invariant culture
                    // means the decimal mark is always a dot.
                    EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "press":
                case "move":
                    m_fPressX = float.Parse(words[1], CultureInfo.InvariantCulture);
                    // press sends Began and move sends Moved at the new x, each in one frame. Both
                    // use onControl false, unlike the touches placed around a click.
                    __Frame(words[0] == "press" ? TouchPhase.Began : TouchPhase.Moved, false);
                    break;
                case "release":
                    __Frame(TouchPhase.Ended, false);
                    break;
                case "key":
                    // Key names ignore case, so key escape and key Escape both parse. The key is
                    // marked down, then one frame runs.
                    Input.SetKeyDown(Enum.Parse<KeyCode>(words[1], true));
                    EngineHost.Frame();
                    break;
                case "click":
                    __Click(words[1]);
                    break;
                case "hit":
                    // GetChild throws on an index outside the box group, and Run prints that as an
                    // error. The indices are the ones show lists.
                    GameObject a = Main.m_tranBoxGroup.GetChild(int.Parse(words[1])).gameObject;
                    GameObject b = Main.m_tranBoxGroup.GetChild(int.Parse(words[2])).gameObject;
                    // Both sides are sent, so each box's OnCollisionEnter gets the other box as
                    // its collision.
                    a.SendMessage("OnCollisionEnter", new Collision(b));
                    b.SendMessage("OnCollisionEnter", new Collision(a));
                    break;
                case "show":
                    __Show();
                    break;
                default:
                    m_out.WriteLine(USAGE);
                    break;
            }
        }

        void __Frame(TouchPhase phase, bool onControl)
        {
            // The touch state is set first, so the frame that follows reads it.
            Input.SetTouch(phase, m_fPressX, onControl);
            EngineHost.Frame();
        }

        /// <summary>
        /// PATH starts with the panel's name, under the canvas's Normal or Tips.
        /// </summary>
        void __Click(string path)
        {
            Transform control = null;
            // The path splits at its first slash, e.g. A/B/C gives panel A and rest /B/C. Each
            // layer is tried under the plain name, then under A(Clone). The first match wins, and
            // Normal is searched before Tips.
            foreach (string layer in new[] { "Normal", "Tips" })
            {
                Transform group = Main.m_tranCanvas.Find(layer);
                int slash = path.IndexOf('/');
                string rest = slash < 0 ? "" : "/" + path.Substring(slash + 1);
                string panel = slash < 0 ? path : path.Substring(0, slash);
                control = control ?? group.Find(panel + rest) ?? group.Find(panel + "(Clone)" + rest);
            }
            // A control that is found but inactive in the hierarchy is treated like a missing one,
            // so hidden panels cannot be clicked.
            if (control == null || !control.gameObject.activeInHierarchy)
            {
                m_out.WriteLine("no control on the screen at " + path);
                return;
            }
            // The click sits between a Began and an Ended touch, both with onControl true at the
            // last press x, and each runs in its own frame.
            __Frame(TouchPhase.Began, true);
            if (control.GetComponent<Toggle>() is Toggle toggle)
            {
                // Setting isOn to a new value fires the toggle's onValueChanged listeners. A
                // control with neither Toggle nor Button still gets the two touch frames.
                toggle.isOn = !toggle.isOn;
            }
            else
            {
                control.GetComponent<Button>()?.onClick.Invoke();
            }
            __Frame(TouchPhase.Ended, true);
        }

        void __Show()
        {
            m_out.WriteLine("canvas:");
            __ShowTree(Main.m_tranCanvas, "");
            m_out.WriteLine("boxes:");
            // Every box is printed with its child index, the same number hit takes, whether or not
            // it is active. Its children then pass through __ShowTree's active filter.
            for (int i = 0; i < Main.m_tranBoxGroup.childCount; i++)
            {
                Transform box = Main.m_tranBoxGroup.GetChild(i);
                m_out.WriteLine("  #" + i + " " + box.name + " at " + box.localPosition + __Details(box.gameObject));
                __ShowTree(box, "#" + i + "/");
            }
            m_out.WriteLine("audio:");
            foreach (AudioSource source in new[] { Main.m_auBG, Main.m_auFront, Main.m_auFront2, Main.m_auFront3, Main.m_auFront4, Main.m_auFront5, Main.m_auFrontLoop })
            {
                m_out.WriteLine("  " + source.name + ": " + (source.clip != null ? source.clip.name : "no clip") + (source.isPlaying ? " playing" : " stopped") + (source.loop ? " loop" : "") + (source.mute ? " muted" : ""));
            }
        }

        void __ShowTree(Transform parent, string prefix)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                // Only activeSelf is checked, so an inactive object is skipped together with its
                // whole subtree.
                if (child.gameObject.activeSelf)
                {
                    m_out.WriteLine("  " + prefix + child.name + __Details(child.gameObject));
                    __ShowTree(child, prefix + child.name + "/");
                }
            }
        }

        static string __Details(GameObject go)
        {
            string s = "";
            // Adds one entry per known component, in component order; other kinds add nothing. A
            // Rigidbody shows held when kinematic, else its velocity.
            foreach (Component c in go.GetComponents<Component>())
            {
                switch (c)
                {
                    case Text text: s += " text \"" + text.text + "\""; break;
                    case Image image: s += " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture); break;
                    case RawImage raw: s += " texture " + (raw.texture != null ? raw.texture.name : "none"); break;
                    case Toggle toggle: s += toggle.isOn ? " on" : " off"; break;
                    case Button _: s += " [button]"; break;
                    case MeshRenderer mesh: s += " texture " + (mesh.material.mainTexture != null ? mesh.material.mainTexture.name : "none"); break;
                    case Rigidbody body: s += body.isKinematic ? " held" : " velocity " + body.velocity; break;
                }
            }
            return s;
        }
    }
}
