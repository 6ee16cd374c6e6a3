// The host's part (DESIGN.md, "What the example holds"): the scene table and the builder that
// stand in for the scene files, the frame loop driven by commands read from standard input, and
// `show`, which prints what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using BT = MiroLor.BattleTime;
using BTC = MiroLor.BattleTime.Campaign;
using LXC = LorvoTix.BattleTime.Campaign;
using LXG = LorvoTix.BattleTime.Gameplay;
using LXM = LorvoTix.BattleTime.Multiplayer;
using BZ = MiroLor.Blitz;
using BZM = MiroLor.Blitz.Menu;
using BZG = MiroLor.Blitz.Game;

namespace Example
{
    /// <summary>A scene: its root components in creation order (views first, context last), and per
    /// field ("Type.field" or "field") the count of an array, the component a prefab carries,
    /// and the panel the field's widget sits in (panelMain when the view has one, unless said here
    /// for the field or for the whole view by its type's name; a name that is no panel: the view itself).</summary>
    public sealed class Scene
    {
        /// <summary>
        /// Build turns each type into a top-level object named after the type and fills it before
        /// making the next one, so the order given here is the order of creation.
        /// </summary>
        public readonly Type[] roots;
        /// <summary>
        /// Fill looks up "Type.field" first, then the bare field name; an array field with neither
        /// gets defaultCount elements. For example, "ViewPanel_Slots.slots" = 12 gives that view
        /// twelve slots, named slots0 to slots11.
        /// </summary>
        public Dictionary<string, int> counts { get; } = new Dictionary<string, int>();
        /// <summary>
        /// A prefab entry makes the field's object as an unparented asset that carries this
        /// component first. Fill also fills that component's own empty fields.
        /// </summary>
        public Dictionary<string, Type> prefabs { get; } = new Dictionary<string, Type>();
        /// <summary>
        /// Fill tries "Type.field", then "field", then the view's type name, and falls back to
        /// "panelMain". Only a panel field that already holds a GameObject becomes the parent.
        /// </summary>
        public Dictionary<string, string> panels { get; } = new Dictionary<string, string>();
        /// <summary>Per field, a component its scene object carries besides its own (a list's UIGrid).</summary>
        public Dictionary<string, Type> components { get; } = new Dictionary<string, Type>();
        /// <summary>Per "Type.member" of a root or "field.member" of a field's component, the value the
        /// scene file sets (a camera's size).</summary>
        public Dictionary<string, object> values { get; } = new Dictionary<string, object>();
        /// <summary>What else the scene file holds, made once the roots stand (a grid's own items).</summary>
        public Action setup;
        /// <summary>
        /// The roots array is stored as given and read in order by Build.
        /// </summary>
        public Scene(params Type[] roots) { this.roots = roots; }
    }

    /// <summary>
    /// The scene table and the last tap stay in static state for the life of the process, so every
    /// scene load and command shares them.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// The keys are the names passed to Engine.LoadScene; Build refuses any name that is
        /// missing here.
        /// </summary>
        public static readonly Dictionary<string, Scene> scenes = new Dictionary<string, Scene>
        {
            ["Campaign"] = new Scene(typeof(LXC.ViewPanel_Navigator), typeof(BT.ViewPanel_DialogBox), typeof(BTC.ViewPanel_Map),
                typeof(BTC.ViewPanel_Heroes), typeof(BTC.ViewPanel_Products), typeof(BTC.ViewPanel_Awards), typeof(BTC.ViewPanel_Authors),
                typeof(BT.ViewPanel_Profile), typeof(BT.ViewPanel_Options), typeof(BT.ViewPanel_Notes), typeof(BT.ViewPanel_Slots),
                typeof(LXC.ContextView_Campaign))
            {
                values = { ["itemWalletCurrencyStars.currency"] = BT.Model_Wallet.Currency.Stars },
                counts = { ["ViewPanel_Slots.slots"] = 12 },
                prefabs =
                {
                    ["itemLeaderMissionRankPrefab"] = typeof(LXC.Item_Leader), ["itemLeaderCampaignRankPrefab"] = typeof(LXC.Item_Leader),
                    ["ViewPanel_Map.itemPrefab"] = typeof(LXC.ItemButton_Mission), ["ViewPanel_Heroes.itemPrefab"] = typeof(LXC.Item_Hero),
                    ["ViewPanel_Products.itemPrefab"] = typeof(LXC.Item_Product), ["ViewPanel_Awards.itemPrefab"] = typeof(LXC.Item_Award),
                    ["ViewPanel_Notes.itemPrefab"] = typeof(BT.Item_Note),
                },
                components =
                {
                    ["itemLeaderMissionRankList"] = typeof(UIGrid), ["itemLeaderCampaignRankList"] = typeof(UIGrid),
                    ["ViewPanel_Products.itemList"] = typeof(UIWrapContent),
                },
            },
            // The battle: the camera shows the map 1:1 (the screen's centre is the map's origin).
            ["Gameplay"] = new Scene(typeof(Camera), typeof(LXG.ViewPanel_Navigator), typeof(LXG.ViewPanel_LevelField),
                typeof(LXG.ViewPanel_LevelStart), typeof(LXG.ViewPanel_LevelTutorial), typeof(LXG.ViewPanel_LevelPause),
                typeof(BT.ViewPanel_Notes), typeof(LXG.ViewPanel_LevelEnd), typeof(BT.ViewPanel_DialogBox), typeof(LXG.ContextView_Gameplay))
            {
                values = { ["Camera.orthographicSize"] = 360f },
                prefabs = { ["ViewPanel_Notes.itemPrefab"] = typeof(BT.Item_Note) },
            },
            ["Multiplayer"] = new Scene(typeof(LXM.ViewPanel_MultiplayerControls), typeof(LXM.ViewPanel_SelectBattle),
                typeof(LXM.ViewPanel_FindOpponents), typeof(BT.ViewPanel_DialogBox), typeof(BT.ViewPanel_Options), typeof(BT.ViewPanel_Notes),
                typeof(BTC.ViewPanel_Products), typeof(LXM.ContextView_Multiplayer))
            {
                values = { ["itemWalletCurrencyStars.currency"] = BT.Model_Wallet.Currency.Stars },
                prefabs = { ["ViewPanel_Products.itemPrefab"] = typeof(LXC.Item_Product), ["ViewPanel_Notes.itemPrefab"] = typeof(BT.Item_Note) },
                components = { ["ViewPanel_Products.itemList"] = typeof(UIWrapContent) },
            },
            ["Main"] = new Scene(typeof(BZ.ViewLayout_Dialog), typeof(BZ.Main.ViewLayout_Splash), typeof(BZ.Main.ContextView_Main)),
            ["Menu-LowPoly"] = new Scene(typeof(BZ.ViewLayout_Dialog), typeof(BZM.ViewLayout_Background), typeof(BZM.ViewLayout_Controls),
                typeof(BZM.ViewLayout_Options), typeof(BZM.ViewLayout_Stats), typeof(BZM.ViewLayout_Account), typeof(BZM.ViewLayout_Awards),
                typeof(BZM.ViewLayout_Missions), typeof(BZM.ViewLayout_Notes), typeof(BZM.ViewLayout_Products), typeof(BZM.ContextView_Menu))
            {
                prefabs =
                {
                    ["ViewLayout_Stats.itemPrefab"] = typeof(BZM.Item_HeroStat), ["ViewLayout_Awards.itemPrefab"] = typeof(BZM.Item_Award),
                    ["ViewLayout_Missions.itemPrefab"] = typeof(BZM.Item_Mission), ["ViewLayout_Notes.itemPrefab"] = typeof(BT.Item_Note),
                    ["ViewLayout_Products.itemPrefab"] = typeof(LXC.Item_Product),
                },
            },
            ["Game-LowPoly"] = new Scene(typeof(Camera), typeof(BZ.ViewLayout_Dialog), typeof(BZG.ViewLayout_Level), typeof(BZG.ViewLayout_LevelUI),
                typeof(BZG.ViewLayout_Controls), typeof(BZG.ViewLayout_Briefing), typeof(BZG.ViewLayout_Tutorial), typeof(BZG.ViewLayout_Victory),
                typeof(BZG.ViewLayout_Defeat), typeof(BZG.ContextView_Game))
            {
                values = { ["Camera.orthographicSize"] = 360f },
                prefabs = { ["ViewLayout_LevelUI.itemPrefab"] = typeof(BZG.Item_Building), ["ViewLayout_Controls.itemNotePrefab"] = typeof(BT.Item_Note) },
                components = { ["ViewLayout_Controls.gridOptions"] = typeof(UITweener), ["ViewLayout_Controls.gridBoosts"] = typeof(UITweener) },
                panels =
                {
                    ["ViewLayout_Controls"] = "", ["ViewLayout_Controls.gridNotes"] = "panelHelp", ["ViewLayout_Controls.toolbarBlocker"] = "panelHelp",
                    ["toggleSimple"] = "panelHelp", ["toggleNormal"] = "panelHelp", ["toggleExpert"] = "panelHelp", ["toggleBrutal"] = "panelHelp",
                    ["toggleUnreal"] = "panelHelp", ["labelSimple"] = "panelHelp", ["labelNormal"] = "panelHelp", ["labelExpert"] = "panelHelp",
                    ["labelBrutal"] = "panelHelp", ["labelUnreal"] = "panelHelp", ["ViewLayout_Briefing.buttonPlay"] = "panelHelp",
                },
                // The boosts grid holds one button a boost, each with its Cost, Boost and Value labels.
                setup = () =>
                {
                    // The loop goes from the first boost up to, but not including, Count, so each
                    // boost gets one button named "Boost" plus its name.
                    for (var boost = (BZ.Enum_Boosts)0; boost < BZ.Enum_Boosts.Count; boost++)
                    {
                        // This runs only after every root exists, so ViewLayout_Controls and the
                        // gridBoosts object that Fill gave it can be found.
                        var go = Child(Object.FindObjectOfType<BZG.ViewLayout_Controls>().gridBoosts.gameObject, "Boost" + boost, typeof(UIButton));
                        foreach (var label in new[] { "Cost", "Boost", "Value" }) Child(go, label, typeof(UILabel));
                        // The boost is assigned only after the Cost, Boost and Value labels are in
                        // place under the button.
                        go.AddComponent<BZG.Item_Boost>().boost = boost;
                    }
                },
            },
        };
        /// <summary>
        /// The array length used when counts has no entry for the field.
        /// </summary>
        const int defaultCount = 4;

        public static void Main(string[] args)
        {
            // Only errors and exceptions reach standard error; other log output is dropped, so
            // standard output carries only what commands print.
            Debug.logger = (type, message) => { if (type == LogType.Error || type == LogType.Exception) Console.Error.WriteLine(message); };
            // The first argument names the scene to start with, and "Main" is used when there is
            // none. A failure while loading is reported, and the process still goes on to read
            // commands.
            Guard(() => Play(args.Length > 0 ? args[0] : "Main"));
            string line;
            while (!Engine.quitRequested && (line = Console.ReadLine()) != null) Guard(() => Run(line, Console.Out));
            // When input runs out without a quit command, the engine is told to quit here.
            if (!Engine.quitRequested) Engine.Quit();
        }

        /// <summary>
        /// Prints the exception after "error: " on standard error and returns normally.
        /// </summary>
        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine("error: " + e); }
        }

        /// <summary>Makes the engine build scenes from the table and loads the named one.</summary>
        public static void Play(string scene)
        {
            // The builder is set before loading, so this load and any later one are built from the
            // scene table.
            Engine.sceneBuilder = Build;
            Engine.LoadScene(scene);
        }

        /// <summary>Builds the scene's roots in order; false when the table lacks the scene.</summary>
        static bool Build(string name)
        {
            // Show later reports a scene the engine records as missing as one that "can't be
            // built".
            if (!scenes.TryGetValue(name, out var scene)) return false;
            foreach (var type in scene.roots)
            {
                var c = new GameObject(type.Name).AddComponent(type);
                // Applies the "Type.member" values, such as Camera.orthographicSize = 360, before
                // the fields are filled.
                Set(c, type.Name, scene);
                Fill(c, scene);
            }
            // Runs after every root is built and filled, so setup can find any of them.
            scene.setup?.Invoke();
            return true;
        }

        /// <summary>
        /// Each key starting with name and a dot is stripped to the member name. A property is
        /// tried first, then a field; if neither exists the value is skipped. For example,
        /// "Camera.orthographicSize" with name "Camera" sets orthographicSize.
        /// </summary>
        static void Set(Component c, string name, Scene scene)
        {
            foreach (var v in scene.values.Where(v => v.Key.StartsWith(name + ".")))
            {
                string member = v.Key.Substring(name.Length + 1);
                if (c.GetType().GetProperty(member) is PropertyInfo p) p.SetValue(c, v.Value); else c.GetType().GetField(member)?.SetValue(c, v.Value);
            }
        }

        // The project's own classes (and the tests'): anything but the stand-ins and the framework.
        static bool Own(Type t) => t.Assembly != typeof(GameObject).Assembly && t.Assembly != typeof(object).Assembly;

        // The fields the inspector shows, declared in the project's own classes.
        static IEnumerable<FieldInfo> InspectorFields(Type type)
        {
            // Walks from the type up through its base types and stops at the first framework type.
            // DeclaredOnly keeps each level from listing inherited fields again. A field is taken
            // if it is public or marked SerializeField, is not hidden or NonSerialized, and is not
            // readonly.
            for (var t = type; t != null && Own(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(HideInInspector)) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        yield return f;
        }

        /// <summary>Gives each empty inspector field of the component what the scene file would.</summary>
        static void Fill(Component c, Scene scene)
        {
            // Panel fields come first, so each panel exists before the widgets placed in it. The
            // stable sort keeps the other fields in their listed order. For example, panelMain is
            // made under the view, then buttonPlay is made under panelMain.
            var fields = InspectorFields(c.GetType()).OrderBy(f => f.Name.StartsWith("panel") ? 0 : 1).ToList();
            foreach (var f in fields)
            {
                var value = f.GetValue(c);
                // A field that already holds a value is kept. An Object that tests false counts as
                // empty.
                if (value != null && !(value is Object o && !o)) continue;
                string key = c.GetType().Name + "." + f.Name;
                // The field-qualified key wins over the bare field name, for both prefabs and
                // carried components.
                if (!scene.prefabs.TryGetValue(key, out var prefab)) scene.prefabs.TryGetValue(f.Name, out prefab);
                if (!scene.components.TryGetValue(key, out var carried)) scene.components.TryGetValue(f.Name, out carried);
                if (!scene.panels.TryGetValue(key, out var panel) && !scene.panels.TryGetValue(f.Name, out panel) && !scene.panels.TryGetValue(c.GetType().Name, out panel)) panel = "panelMain";
                // A panel field is never nested in another panel. A named panel that is not a
                // GameObject field, or not yet made, leaves holder null.
                var holder = f.Name.StartsWith("panel") ? null : fields.FirstOrDefault(p => p.Name == panel)?.GetValue(c) as GameObject;
                // With no holder, the widget becomes a direct child of the view.
                var parent = holder ? holder : c.gameObject;
                var ft = f.FieldType;
                if (!ft.IsArray)
                {
                    // Fields that are not Unity objects, such as strings and numbers, are left
                    // alone.
                    if (Fillable(ft)) f.SetValue(c, Make(ft, f.Name, parent, prefab, carried, scene));
                    continue;
                }
                var element = ft.GetElementType();
                if (!Fillable(element)) continue;
                // The same two-key lookup as for prefabs; four elements when neither key is
                // present.
                if (!scene.counts.TryGetValue(key, out int n) && !scene.counts.TryGetValue(f.Name, out n)) n = defaultCount;
                var array = Array.CreateInstance(element, n);
                // Elements are named field plus index, so Set and Find see names like slots0.
                for (int i = 0; i < n; i++) array.SetValue(Make(element, f.Name + i, parent, prefab, carried, scene), i);
                f.SetValue(c, array);
            }
        }

        /// <summary>
        /// Accepts concrete Unity object types other than the bare base classes: GameObject, any
        /// component type, or an asset type with a public parameterless constructor.
        /// </summary>
        static bool Fillable(Type t) =>
            typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Object)
            && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour)
            && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) != null);

        // A child named after the field carrying the component (a prefab asset when the table says
        // so), or a placeholder asset.
        static Object Make(Type t, string name, GameObject parent, Type prefab, Type carried, Scene scene)
        {
            bool component = typeof(Component).IsAssignableFrom(t);
            if (!component && t != typeof(GameObject))
            {
                // An asset type is created directly and named after the field; no GameObject is
                // involved.
                var asset = (Object)Activator.CreateInstance(t, true);
                asset.name = name;
                return asset;
            }
            // A prefab, or anything under an asset parent, is made as an asset, so a prefab's
            // filled children are assets too.
            var go = prefab != null || parent.isAsset ? GameObject.CreateAsset(name) : new GameObject(name);
            // Prefab objects stay unparented; every other object is placed under its parent with
            // its local position kept.
            if (prefab == null) go.transform.SetParent(parent.transform, false);
            // Adds the prefab component, then the carried one, then the field's own type. Any type
            // the object already has is skipped, so a field typed as its own prefab component gets
            // only one.
            foreach (var type in new[] { prefab, carried, component ? t : null })
            {
                if (type == null || go.GetComponent(type)) continue;
                var c = go.AddComponent(type);
                // Only project components are filled in turn, for example an Item_Leader's labels.
                // Framework components such as UIGrid are not.
                if (Own(type)) Fill(c, scene);
            }
            // Values keyed by the field name apply here, for example
            // "itemWalletCurrencyStars.currency" = Stars.
            if (component) Set(go.GetComponent(t), name, scene);
            return component ? go.GetComponent(t) : go;
        }

        /// <summary>Runs one command line.</summary>
        public static void Run(string line, TextWriter output)
        {
            // The line splits into at most three words, so the third keeps its spaces. For
            // example, "touch Map 10 20 30 40" gives name Map and rest "10 20 30 40".
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "", name = words.Length > 1 ? words[1] : "", rest = words.Length > 2 ? words[2] : "";
            switch (command)
            {
                case "": break;
                case "frames":
                    // A missing or non-numeric count throws, and Guard reports it. A quit during
                    // the frames stops the count early.
                    for (int i = int.Parse(name); i > 0 && !Engine.quitRequested; i--) Engine.Frame();
                    break;
                case "click":
                    // Takes an enabled UIButton or any UIEventListener; a disabled button alone
                    // counts as not found.
                    var target = Find<MonoBehaviour>(name, c => c is UIButton b && b.isEnabled || c is UIEventListener);
                    // SendMessage delivers OnClick to every component on the object that handles
                    // it.
                    if (target) target.gameObject.SendMessage("OnClick"); else Missing(command, name);
                    break;
                case "toggle":
                    var toggle = Find<UIToggle>(name);
                    // Any text other than "on" turns the toggle off.
                    if (toggle) toggle.value = rest == "on"; else Missing(command, name);
                    break;
                case "slide":
                    var slider = Find<UIProgressBar>(name);
                    // Invariant culture means the value is always written with a dot, as in 0.5.
                    if (slider) slider.value = float.Parse(rest, CultureInfo.InvariantCulture); else Missing(command, name);
                    break;
                case "type":
                    var input = Find<UIInput>(name);
                    if (input) input.value = rest; else Missing(command, name);
                    break;
                case "touch":
                    // Numbers are read in x, y pairs, and an odd last number is dropped. With no
                    // pair, Touch fails on reading the first point and Guard reports the error.
                    var xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                    var listener = Find<UIEventListener>(name);
                    if (listener) Touch(listener.gameObject, Enumerable.Range(0, xy.Length / 2).Select(i => new Vector2(xy[2 * i], xy[2 * i + 1])).ToArray()); else Missing(command, name);
                    break;
                case "key":
                    // Key names are matched ignoring case. One frame runs right after the press so
                    // the engine processes it.
                    Input.PressKey(Enum.Parse<KeyCode>(name, true));
                    Engine.Frame();
                    break;
                // Takes "true" or "false", in any case; anything else throws and is reported.
                case "focus": Engine.Focus(bool.Parse(name)); break;
                case "pause": Engine.Pause(bool.Parse(name)); break;
                case "show": Show(output); break;
                case "quit": Engine.Quit(); break;
                // Unknown commands go to standard error, leaving standard output unchanged.
                default: Console.Error.WriteLine("unknown command: " + command); break;
            }
        }

        /// <summary>A new child of the parent, named name and carrying the component.</summary>
        static GameObject Child(GameObject parent, string name, Type component)
        {
            var go = new GameObject(name, component);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>
        /// Shared between taps to detect a double click. The -1 start means the first tap is always
        /// a single click.
        /// </summary>
        static GameObject lastClicked;
        static float lastClickTime = -1f;

        // A press at the first point, a drag through the others, the release at the last; a tap
        // (one point) clicks, and a second tap on the object in the same moment double-clicks.
        static void Touch(GameObject go, Vector2[] points)
        {
            // currentTouch.pos is set before each message, so handlers read the point that goes
            // with that message.
            UICamera.currentTouch.pos = points[0];
            go.SendMessage("OnPress", true);
            if (points.Length > 1) go.SendMessage("OnDragStart");
            for (int i = 1; i < points.Length; i++)
            {
                UICamera.currentTouch.pos = points[i];
                // Each drag carries the step from the previous point. For example, (0,0) then
                // (10,5) sends OnDrag with (10,5).
                go.SendMessage("OnDrag", points[i] - points[i - 1]);
            }
            go.SendMessage("OnPress", false);
            // A drag ends without a click and leaves the double-click state as it was.
            if (points.Length > 1) { go.SendMessage("OnDragEnd"); return; }
            go.SendMessage("OnClick");
            // For example, taps on the same object at 1.0 s and 1.1 s of real time give a double
            // click. Because lastClicked is then cleared, a third tap is a single click again.
            bool twice = lastClicked == go && Time.realtimeSinceStartup - lastClickTime < 0.25f;
            if (twice) go.SendMessage("OnDoubleClick");
            lastClicked = twice ? null : go;
            lastClickTime = Time.realtimeSinceStartup;
        }

        static void Missing(string command, string name) => Console.Error.WriteLine("no " + name + " to " + command);

        /// <summary>The first active, enabled component of type T (and test) on an object whose
        /// path ends with the given "A/B" names.</summary>
        public static T Find<T>(string path, Func<T, bool> test = null) where T : Component
        {
            // For example, "panelMain/buttonPlay" matches a buttonPlay object whose parent is
            // named panelMain, at any depth.
            var names = path.Split('/');
            // Only objects active in the hierarchy are searched. A Behaviour must also be enabled,
            // while other components pass on the test alone.
            return Engine.sceneObjects.Where(g => g.activeInHierarchy && Ends(g.transform, names))
                .SelectMany(g => g.GetComponents<T>())
                .FirstOrDefault(c => (!(c is Behaviour b) || b.enabled) && (test == null || test(c)));
        }

        static bool Ends(Transform t, string[] names)
        {
            // Compares names from the last one back while climbing parents. Running out of parents
            // before the names run out means no match.
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != names[i]) return false;
            return true;
        }

        /// <summary>The active scene, then each active root with its active widgets, one a line.</summary>
        public static void Show(TextWriter output)
        {
            // When the engine records a scene it could not build, only that is printed.
            if (Engine.missingScene != null) { output.WriteLine("scene " + Engine.missingScene + " can't be built"); return; }
            output.WriteLine("scene " + Engine.activeScene);
            // The active top-level objects are copied to a list before being printed.
            foreach (var root in Engine.sceneObjects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList())
            {
                output.WriteLine(root.name);
                foreach (var c in root.GetComponentsInChildren<MonoBehaviour>())
                {
                    // The order of the cases matters. A button prints even when its component is
                    // disabled. A bar prints its type name minus the first two letters, so
                    // UIProgressBar gives "progressbar", plus its colour if that is not white. A
                    // sprite whose right anchor lies right of its left anchor prints the gap, so
                    // 0.75 and 0.25 give "share 0.5".
                    string state = c switch
                    {
                        UILabel l when l.enabled => "\"" + l.text + "\"",
                        UIButton b => b.isEnabled ? "button enabled" : "button disabled",
                        UIToggle t when t.enabled => t.value ? "toggle on" : "toggle off",
                        UIProgressBar p when p.enabled => p.GetType().Name.Substring(2).ToLowerInvariant() + " " + p.value.ToString("0.##", CultureInfo.InvariantCulture)
                            + (p.foregroundWidget && p.foregroundWidget.color != Color.white ? " " + p.foregroundWidget.color : ""),
                        UISprite s when s.enabled && s.rightAnchor.relative > s.leftAnchor.relative => "share " + (s.rightAnchor.relative - s.leftAnchor.relative).ToString("0.##", CultureInfo.InvariantCulture) + " " + s.color,
                        _ => null,
                    };
                    // Widgets print indented by two spaces under their root, and components with
                    // no state are skipped.
                    if (state != null) output.WriteLine("  " + c.name + ": " + state);
                }
            }
        }
    }
}
