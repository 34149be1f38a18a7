// The console host: plays Unity's part for the game's scripts. It builds the scene in code, as Unity
// would load it, runs the frame loop and delivers typed input, one command a line:
//   NAME METHOD [ARG]  a click, press/release or drop: METHOD on the active object NAME (a name, or a
//                      path a/b ending in it), or on the screen above the button NAME that it is wired to;
//                      ARG is another object, a number, a word or a GameState
//   wait S             runs S seconds of game time
//   show NAME          prints the object's state
// After each command it prints the navigation stack, bottom to top.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using GameState = GameNavigationController.GameState;

public static class Host
{
    // Rewards and purchases come from the ad network and the store, never from a click.
    static readonly string[] callbacks = { "WatchVedioSuccessfully", "RewardUser", "OnPurchaseComplete", "ProcessPurchase", "VideoWatched" };
    /// <summary>
    /// Matched against the field name, so every element of an array field listed here starts
    /// inactive too, and the scripts must switch these on before a command can reach them.
    /// </summary>
    static readonly string[] hidden = { "flourParticle", "flourBowl", "oilDrop", "FruitInBowl",
        "mixtureinBowl", "NextButton", "timer", "cakeShaper2", "doorOpen", "shapeMakerGesture", "button2Gesture" };
    // The scene's click wiring: a screen whose field holds the button (or the grid of buttons) takes the method
    // only as a touch on that button, while it is active and its collider, where it has one, is on.
    static readonly Dictionary<string, string> wiring = new Dictionary<string, string>
    {
        ["OnCLickNextButton"] = "NextButton", ["ovenButton1"] = "button1", ["ovenButton2"] = "button2", ["DoorClosed"] = "doorClosed",
        ["DoorOpenClicked"] = "doorOpen", ["OnPouringButtonClick"] = "PuringButton", ["DoughButtonClicked"] = "ItemsInDoughGrid",
        ["CreamButtonClicked"] = "ItemsInCreamGrid", ["DecoButtonClicked"] = "ItemsIntopingGrid"
    };

    /// <summary>
    /// Each exception a command throws is printed as one line and the loop goes on, so a bad line
    /// never ends the session.
    /// </summary>
    public static void Main()
    {
        Build();
        PrintStack();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    /// <summary>
    /// Order matters: the tagged GameManager made here is the one Panel finds for its dictionaries,
    /// and navigation.panels must be filled before the controller's Start pushes MainMenu, since
    /// PushPanel indexes that array.
    /// </summary>
    public static void Build()
    {
        Engine.Reset();
        new GameObject("GameManager") { tag = "GameManager" }.AddComponent<GameManager>();
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        // Set before Fill, which fills only null fields, so the source sits on the manager itself
        // rather than on a child named after the field.
        sound.inGameLoopAudioSource = sound.gameObject.AddComponent<AudioSource>();
        Fill(sound, sound.gameObject);
        GameNavigationController navigation = new GameObject("GameNavigationController").AddComponent<GameNavigationController>();
        new GameObject("InAppPurchases").AddComponent<InAppPurchases>();
        new GameObject("AdManager").AddComponent<AdManager>();
        new GameObject("Purchaser").AddComponent<Purchaser>();
        EmitShineParticles shine = new GameObject("EmitShineParticles").AddComponent<EmitShineParticles>();
        Fill(shine, shine.gameObject);
        // Entry i becomes state (GameState)i, so this order must follow the enum; BasePanel serves
        // both MainMenu (0) and Store (9).
        Type[] screens = { typeof(BasePanel), typeof(SelectionScrene), typeof(MixingScene), typeof(FillingPanel), typeof(BakingScene),
            typeof(RoundCakeDecoration), typeof(FlowerCakeDecoration), typeof(HeartCakeDEco), typeof(WatchVideoPopup), typeof(BasePanel), typeof(CongratzPopup) };
        navigation.panels = screens.Select((script, i) => Panel(script, (GameState)i)).ToArray();
        Engine.Step(0);
    }

    /// <summary>
    /// Any first word but wait or show is taken as an object name, so "bowl Foo" tries Foo on bowl;
    /// words after the third are dropped.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line or a lone word does nothing and prints nothing, not even the stack.
        if (words.Length < 2) return;
        // The invariant culture makes "0.5" half a second under any locale; a non-number throws to
        // Main.
        if (words[0] == "wait") Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "show") Show(Find(words[1], false));
        else Deliver(words[0], words[1], words.Length > 2 ? words[2] : null);
        Engine.Step(0);
        PrintStack();
    }

    /// <summary>The object at that name or path: the top panel's first, then any active one, then an inactive one of the panels, top down.</summary>
    public static GameObject Find(string path, bool activeOnly = true)
    {
        List<BasePanel> stack = Singleton<GameNavigationController>.Instance.stack;
        // Paths match from the root, and the leading "/" keeps "ab" from matching "b":
        // "bowl/contents0" matches ".../bowl/contents0" but not ".../bigbowl/contents0".
        List<GameObject> found = Engine.Objects.Where(o => PathOf(o).EndsWith("/" + path)).ToList();
        // Passes: an active match under the top panel, then any active match, then, only when
        // activeOnly is false, the first match under a stack panel, top down, which is how
        // inactive children are reached.
        return found.FirstOrDefault(o => o.activeInHierarchy && Under(o, stack.LastOrDefault())) ?? found.FirstOrDefault(o => o.activeInHierarchy)
            ?? (activeOnly ? null : Enumerable.Reverse(stack).SelectMany(panel => found.Where(o => Under(o, panel))).FirstOrDefault());
    }

    static void Deliver(string name, string method, string arg)
    {
        GameObject target = Find(name);
        bool delivered = false;
        // The ?.enabled == true test is false when there is no collider, so OnTriggerEnter needs a
        // collider that is on.
        if (target != null && !callbacks.Contains(method) && (method != "OnTriggerEnter" || target.GetComponent<Collider>()?.enabled == true))
        {
            foreach (MonoBehaviour script in Receivers(target, method))
            {
                MethodInfo found = Engine.FindMethod(script.GetType(), method);
                if (found == null) continue;
                // Every parameter is built from the one ARG word; a method without parameters
                // ignores it.
                object[] arguments = found.GetParameters().Select(p => Argument(p.ParameterType, arg)).ToArray();
                // An unresolved argument, such as an unknown object, a missing component or a
                // string with no ARG, gives null and skips this script.
                if (arguments.Contains(null)) continue;
                // DoNotWrapExceptions brings the script's own exception and message to Main; every
                // receiver with the method is called, not only the first.
                found.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                delivered = true;
            }
        }
        if (!delivered) Console.WriteLine("nothing took " + method + " on " + name);
    }

    // The target's own scripts, but a wired method goes from its button to the screen above that holds it.
    static IEnumerable<MonoBehaviour> Receivers(GameObject target, string method)
    {
        // Only a collider that exists and is off blocks a wired method.
        bool touchable = target.GetComponent<Collider>()?.enabled != false;
        var receivers = new List<MonoBehaviour>();
        for (Transform step = target.transform; step != null; step = step.parent)
            foreach (MonoBehaviour script in step.GetComponents<MonoBehaviour>())
            {
                // A script lacking the wired field, or holding null there, counts as unwired.
                object button = wiring.TryGetValue(method, out string field) ? script.GetType().GetField(field)?.GetValue(script) : null;
                // Unwired, only the target's own scripts qualify; wired, a script anywhere up the
                // chain qualifies when its field holds this object, or an array holding it, and
                // the target is touchable. Example: DoughButtonClicked on a dough grid button
                // reaches the decoration script whose ItemsInDoughGrid holds that button.
                if (button == null ? step == target.transform : touchable && (button == (object)target || button is GameObject[] grid && grid.Contains(target)))
                    receivers.Add(script);
            }
        return receivers;
    }

    static object Argument(Type type, string text)
    {
        // Object arguments may be inactive, as Find gets activeOnly false.
        if (type == typeof(GameObject)) return Find(text, false);
        if (typeof(Component).IsAssignableFrom(type)) return Find(text, false)?.GetComponent(type);
        // Case-sensitive: for a GameState parameter "MixingScene" gives 2, while "mixingscene"
        // throws ArgumentException.
        if (type.IsEnum) return Enum.Parse(type, text);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Show(GameObject target)
    {
        if (target == null) { Console.WriteLine("no such object"); return; }
        UITexture texture = target.GetComponent<UITexture>();
        UIWidget widget = target.GetComponent<UIWidget>();
        UILabel label = target.GetComponent<UILabel>();
        // UITexture and UILabel are widgets too, so a texture also prints size, alpha and fill,
        // and a label size, alpha and text.
        Console.WriteLine(FormattableString.Invariant($"{PathOf(target)}: active {target.activeInHierarchy}, position {target.transform.position}")
            + (texture != null && texture.mainTexture != null ? $", texture {texture.mainTexture.name} {texture.mainTexture.width}x{texture.mainTexture.height}" : "")
            + (widget != null ? FormattableString.Invariant($", size {widget.width}x{widget.height}, alpha {widget.alpha}") : "")
            + (texture != null ? FormattableString.Invariant($", fill {texture.fillAmount}") : "")
            + (label != null ? ", text " + label.text : ""));
    }

    static void PrintStack()
    {
        Console.WriteLine("[" + string.Join(" > ", Singleton<GameNavigationController>.Instance.stack.Select(p => p.state)) + "]");
    }

    static string PathOf(GameObject target)
    {
        // A root A gives "/A" and its child B "/A/B"; the leading slash lets Find match a root's
        // whole name.
        return (target.transform.parent == null ? "" : PathOf(target.transform.parent.gameObject)) + "/" + target.name;
    }

    static bool Under(GameObject target, BasePanel top)
    {
        // False for a null top, from an empty stack; an object counts as under itself.
        for (Transform step = target.transform; step != null && top != null; step = step.parent)
            if (step == top.transform) return true;
        return false;
    }

    // One inactive prefab per state, carrying its script and what its fields and code use.
    static BasePanel Panel(Type script, GameState state)
    {
        GameObject root = new GameObject(state.ToString());
        // The prefab stays inactive; PushPanel shows copies of it.
        root.SetActive(false);
        BasePanel panel = (BasePanel)root.AddComponent(script);
        panel.state = state;
        // States 8 to 10, Store included, are popups, so ShowTop keeps the screen beneath them
        // shown.
        panel.isPopup = state >= GameState.WatchVideoPopUp;
        GameManager game = Singleton<GameManager>.Instance;
        switch (panel)
        {
            case SelectionScrene _:
                for (int cake = 0; cake < 3; cake++) Child(root, cake.ToString());
                break;
            case MixingScene mixing:
                BuildMixing(mixing);
                break;
            case FillingPanel filling:
                // Three points per shape at x 0, 100 and 200; only y differs: -20, -30, -40.
                filling.roundMixturePos = Positions(-20);
                filling.flowerMixturePos = Positions(-30);
                filling.heartMixturePos = Positions(-40);
                break;
            case RoundCakeDecoration _:
                // The number picks the picture folder "cake N" (round 1, flower 3, heart 2); the
                // lists go dough, cream, topping, the grid order BuildDecoration uses.
                BuildDecoration(panel, 1, game.roundL1DoughDec, game.roundL1CreamDec, game.roundL1topingDec);
                break;
            case FlowerCakeDecoration _:
                BuildDecoration(panel, 3, game.flowerL1DoughDec, game.flowerL1CreamDec, game.flowerL1topingDec);
                break;
            case HeartCakeDEco _:
                BuildDecoration(panel, 2, game.heartL1DoughDec, game.heartL1CreamDec, game.heartL1topingDec);
                break;
            case CongratzPopup _:
                // TweenAlpha writes the alpha of a UIWidget on its own object, so the popup needs
                // one; once played, it fades from 1 to 0.
                root.AddComponent<UIWidget>();
                ((TweenAlpha)Add(root, typeof(TweenAlpha))).to = 0f;
                break;
        }
        // Runs after the building above, so fields already set keep their objects.
        Fill(panel, root);
        // Receivers refuses wired clicks where the collider is off, and Add left these off, so the
        // doors and button1 start touchable; button2 stays off.
        if (panel is BakingScene baking)
            foreach (GameObject touched in new[] { baking.doorOpen, baking.doorClosed, baking.button1 }) touched.GetComponent<BoxCollider>().enabled = true;
        return panel;
    }

    static void BuildMixing(MixingScene mixing)
    {
        GameObject root = mixing.gameObject, bowl = Child(root, "bowl");
        bowl.tag = "bowl";
        // Added directly, not through Add, so this collider starts on.
        bowl.AddComponent<BoxCollider>();
        mixing.PuringButton = Child(root, "PuringButton", false);
        // Nine slots, 0 to 8; tools repeat, and only slot 8, the Mixture, gets a spoon.
        Type[] tools = { typeof(BakingPowder), typeof(BowlFruit), typeof(Milk), typeof(Milk), typeof(BakingPowder), typeof(Milk), typeof(BowlFruit), typeof(Milk), typeof(Mixture) };
        // All go through Add, so the collider, the controller and the five tweens start off;
        // GetComponent finds only the first tween of each kind.
        Type[] parts = { typeof(ToolController), typeof(BoxCollider), typeof(UIDragObject), typeof(TweenRotation), typeof(TweenRotation), typeof(TweenPosition), typeof(TweenPosition), typeof(TweenPosition) };
        mixing.onScreenItems = new GameObject[tools.Length];
        for (int i = 0; i < tools.Length; i++)
        {
            GameObject item = mixing.onScreenItems[i] = Child(root, "onScreenItems" + i, false);
            Array.ForEach(parts, part => Add(item, part));
            Child(item, "gesture");
            // Holder names repeat across slots, so a path such as "onScreenItems3/Milk" picks one.
            GameObject holder = Child(item, tools[i].Name);
            if (tools[i] == typeof(Mixture))
            {
                GameObject spoon = Child(holder, "spoon");
                Add(spoon, typeof(UI2DSprite));
                spoon.AddComponent<UI2DSpriteAnimation>().enabled = false;
            }
            Array.ForEach(new[] { typeof(BoxCollider), typeof(TweenRotation), typeof(UITexture) }, part => Add(holder, part));
            Component tool = holder.AddComponent(tools[i]);
            if (tool is Mixture mixture) mixture.nextButton = mixing.PuringButton;
            // Each tool's empty fields get objects under its own bowl child, e.g. slot 0's under
            // bowl/contents0.
            Fill(tool, Child(bowl, "contents" + i));
            // The flour picture starts empty: fill 0, not UITexture's default 1.
            if (tool is BakingPowder flour) flour.flourBowl.fillAmount = 0f;
        }
    }

    static void BuildDecoration(BasePanel deco, int cake, params Dictionary<string, BaseItem>[] lists)
    {
        GameObject root = deco.gameObject, cakeRoot = Child(root, "cake");
        for (int layer = 1; layer <= 3; layer++)
        {
            // Set writes the script's public field of that name and returns the value; a missing
            // field throws.
            GameObject cakeLayer = Set(deco, "cakeLayer" + layer, Child(cakeRoot, "cakeLayer" + layer));
            foreach (string part in new[] { "dough", "cream", "deco" })
                Add(Set(deco, part + "Layer" + layer, Child(cakeLayer, part + "Layer" + layer)), typeof(UITexture));
        }
        string[] grids = { "ItemsInDoughGrid", "ItemsInCreamGrid", "ItemsIntopingGrid" };
        var views = new GameObject[grids.Length];
        for (int g = 0; g < grids.Length; g++)
        {
            // Only scrollPanel0 starts active, so the dough grid shows first.
            views[g] = Child(Child(root, "scrollPanel" + g, g == 0), "scrollViews" + g);
            Add(views[g], typeof(TweenPosition));
            // One button per dictionary key, in the dictionary's order: for cake 2 and g = 1, key
            // "3" loads "cake 2/layer 1/2/3".
            GameObject grid = Child(views[g], grids[g]);
            // Folder 3 holds the dough pictures, 2 the cream and 1 the toppings.
            Set(deco, grids[g], lists[g].Keys.Select(key => GridButton(grid, key, "cake " + cake + "/layer 1/" + (3 - g) + "/" + key)).ToArray());
        }
        Set(deco, "scrollViews", views);
        FinalPanel final = Set(deco, "FinalScreen", Child(root, "FinalScreen", false)).AddComponent<FinalPanel>();
        final.CakeChild = cakeRoot;
        Fill(final, final.gameObject);
        // This Fill makes three machines; the second is then switched off.
        Fill(deco, root);
        ((GameObject[])deco.GetType().GetField("machines").GetValue(deco))[1].SetActive(false);
    }

    static GameObject GridButton(GameObject grid, string key, string picture)
    {
        GameObject button = Child(grid, key);
        UITexture texture = button.AddComponent<UITexture>();
        texture.mainTexture = Resources.Load<Texture>(picture);
        // With no texture loaded it returns early and the 100x100 default stays; otherwise the
        // button takes the picture's size.
        texture.MakePixelPerfect();
        Child(button, "frame");
        Child(button, "lock");
        return button;
    }

    // Every public field still empty gets what a scene would hold there: an object named after the
    // field (three for an array, named with their index) carrying the field's component, or a blank asset.
    static void Fill(object script, GameObject under)
    {
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            // Fields already set are kept; value-type fields are never null, so they are skipped
            // too.
            if (field.GetValue(script) != null) continue;
            Type type = field.FieldType, item = type.IsArray ? type.GetElementType() : type;
            // Arrays get three elements: field machines gets machines0 to machines2.
            int count = type.IsArray ? 3 : 1;
            object[] made = Enumerable.Range(0, count).Select(i => Make(item, type.IsArray ? field.Name + i : field.Name, field.Name, under)).ToArray();
            // Make gives null for types it cannot build, such as strings, lists or Vector3 arrays;
            // those fields stay null.
            if (made[0] == null) continue;
            if (!type.IsArray) { field.SetValue(script, made[0]); continue; }
            Array values = Array.CreateInstance(item, count);
            Array.Copy(made, values, count);
            field.SetValue(script, values);
        }
    }

    static object Make(Type type, string name, string field, GameObject under)
    {
        if (type == typeof(Texture)) return new Texture(name, 200, 120);
        if (type == typeof(AudioClip)) return new AudioClip { name = name };
        if (type == typeof(Sprite)) return new Sprite { name = name };
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return null;
        GameObject made = Child(under, name, !hidden.Contains(field));
        foreach (Type part in Needs(field)) Add(made, part);
        // A component field reuses one that Needs added, else goes through Add, so a collider or
        // tween field starts off.
        return type == typeof(GameObject) ? made : made.GetComponent(type) ?? Add(made, type);
    }

    static Type[] Needs(string field)
    {
        // Added before the field's own type, to each element of an array field; two TweenPosition
        // entries make two tweens.
        return field switch
        {
            "fruit" => new[] { typeof(TweenPosition), typeof(TweenPosition) },
            "mixtureinBowl" => new[] { typeof(UI2DSpriteAnimation) },
            "cakeShaper" => new[] { typeof(UITexture), typeof(BoxCollider), typeof(UIDragObject) },
            "cakeShaper2" => new[] { typeof(UITexture), typeof(TweenPosition), typeof(TweenPosition) },
            "doorOpen" or "doorClosed" => new[] { typeof(BoxCollider) },
            "button1" or "button2" => new[] { typeof(BoxCollider), typeof(UIButton), typeof(TweenRotation) },
            "tyres" => new[] { typeof(TweenRotation) },
            "machines" => new[] { typeof(TweenPosition) },
            _ => Type.EmptyTypes
        };
    }

    // Tweens wait to be played; colliders and tool controllers wait for the scripts to switch them on.
    static Component Add(GameObject target, Type type)
    {
        Component added = target.AddComponent(type);
        if (added is UITweener || added is Collider || added is ToolController) ((Behaviour)added).enabled = false;
        return added;
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var child = new GameObject(name);
        // Parented before SetActive; under an inactive parent a child stays inactive in the
        // hierarchy even when active itself.
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }

    static T Set<T>(object target, string field, T value)
    {
        target.GetType().GetField(field).SetValue(target, value);
        return value;
    }

    static Vector3[] Positions(float y)
    {
        return new[] { new Vector3(0, y, 0), new Vector3(100, y, 0), new Vector3(200, y, 0) };
    }
}
