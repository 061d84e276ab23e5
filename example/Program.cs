// The start: a console host that plays the engine's part. It registers the build list, builds each
// scene's objects in code when the scene loads (no scene files), and runs frames and the player's
// commands read from standard input. README.md lists the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Ends the input loop in Main. It is set by the quit command or, through the handler that
    /// Register adds, by any script that calls Application.Quit. It is read only between command
    /// lines, so the current command always finishes first.
    /// </summary>
    public static bool quit;

    public static void Main()
    {
        // Register has to run first, because LoadLevel only looks up index 0 in the build list and
        // marks that scene pending. The first frame runs with no objects and builds the menu at
        // its end. The second frame runs the new scripts' Start and then Update.
        Register();
        Application.LoadLevel(0);
        Engine.Frame();
        Engine.Frame();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                // An exception from a command prints only its message, and the loop reads the next
                // line. This covers a bad word or number, an unknown object, and also a script
                // method reached through SendMessage, whose inner exception Call rethrows.
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>The build list: the names that the scripts load, and index 3, which loading loads.</summary>
    public static void Register()
    {
        // The call order sets the indexes that LoadLevel takes: mainmenu 0, inaap 1, Loading 2,
        // gameplay 3. The names must also match the strings that scripts pass to
        // SceneManager.LoadScene, because a pending load finds its builder by name.
        Engine.AddScene("mainmenu", MainMenu);
        Engine.AddScene("inaap", Shop);
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("gameplay", Level);
        Application.quitting += () => quit = true;
    }

    /// <summary>Runs one command line.</summary>
    public static void Run(string line)
    {
        // A blank line splits into no words, so FirstOrDefault gives null and the line is ignored.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "quit":
                quit = true;
                break;
            case "frames":
                // A count of zero or less runs no frame. At the stub's 60 frames per game second,
                // frames 60 advances one second.
                for (int n = int.Parse(words[1]); n > 0; n--)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show();
                break;
            case "set":
                // The form is set Type.Field value. Splitting at the last dot lets the type name
                // contain dots. The field must be static, because SetValue gets no instance.
                // ChangeType converts the parsed value, so 2 stored into a float field becomes 2f.
                var dot = words[1].LastIndexOf('.');
                var field = typeof(gameplay).Assembly.GetType(words[1].Substring(0, dot)).GetField(words[1].Substring(dot + 1));
                field.SetValue(null, Convert.ChangeType(Value(words[2]), field.FieldType));
                break;
            case "move":
                // Invariant culture makes a decimal point work on any locale. Only the first three
                // numbers are used, and fewer than three throw.
                var p = words.Skip(2).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                Find(words[1]).transform.position = new Vector3(p[0], p[1], p[2]);
                break;
            default:
                // Any other line has the form object method [value]. With no third word null is
                // sent, and Call then passes the parameter's default value. For example, den
                // OnTriggerEnter Snake0 hands the den the Collider of Snake0.
                Find(words[0]).SendMessage(words[1], words.Length > 2 ? Value(words[2]) : null);
                break;
        }
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>
    /// An int is tried first, then true or false in any case. Anything else is taken as an object
    /// name and its Collider is sent: null if it has none, and an error if no active object has
    /// that name.
    /// </summary>
    static object Value(string word) =>
        int.TryParse(word, out var number) ? number
        : bool.TryParse(word, out var flag) ? flag
        : (object)Find(word).GetComponent<Collider>();

    /// <summary>
    /// Prints the active scene, then one line per object that is active in the hierarchy, in
    /// creation order, with only the parts that apply to it.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var parts = new List<string> { o.name + " [" + o.tag + "]" };
            var text = o.GetComponent<Text>();
            var image = o.GetComponent<Image>();
            var audio = o.GetComponent<AudioSource>();
            var animation = o.GetComponent<Animation>();
            if (text) parts.Add("text \"" + text.text + "\"");
            if (image) parts.Add("fill " + image.fillAmount + (image.sprite ? " sprite " + image.sprite.name : ""));
            if (audio && audio.isPlaying) parts.Add("plays " + audio.clip.name);
            if (animation && animation.playing != null) parts.Add("animation " + animation.playing);
            if (o.GetComponent<PatrollingAiC>()?.Run == true || o.GetComponent<ownPatrollingAi>()?.Run == true) parts.Add("running");
            // Lists every disabled Behaviour, texts and images included. Transform and Collider
            // are not Behaviours, so they never appear.
            parts.AddRange(o.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name + " off"));
            Console.WriteLine(string.Join("  ", parts));
        }
    }

    /// <summary>
    /// Constructing the GameObject adds it to the engine's object list, so each builder fills its
    /// scene just by creating objects. An inactive object also hides its children, because
    /// activeInHierarchy walks up the parents.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static void MainMenu()
    {
        // The buttons hang under the Mainmenu panel, so turning that panel off hides all five;
        // quitMenu and rateUs are separate roots.
        var menu = Add<guimenu>("menu");
        menu.Mainmenu = Obj("Mainmenu");
        menu.quitMenu = Obj("quitMenu");
        menu.rateUs = Obj("rateUs");
        menu.play = Add<Button>("play", menu.Mainmenu);
        menu.more = Add<Button>("more", menu.Mainmenu);
        menu.rate = Add<Button>("rate", menu.Mainmenu);
        menu.exit = Add<Button>("exit", menu.Mainmenu);
        menu.volumeBtn = Add<Button>("volumeBtn", menu.Mainmenu);
        menu.volumeBtn.gameObject.AddComponent<Image>();
    }

    static void Shop()
    {
        var shop = Add<inappurchase>("shop");
        shop.buyy = Obj("buyy");
        // The buy and video panels start hidden. Only character set 0 and texture panel 0 start
        // active, through active: c == 0 below.
        shop.BuyPnl = Obj("BuyPnl", active: false);
        shop.watchVideoPanel = Obj("watchVideoPanel", active: false);
        shop.playbtn = Obj("playbtn");
        shop.InAppCamera = Obj("InAppCamera");
        shop.scoretxt = Add<Text>("scoretxt");
        shop.Playerprice = Add<Text>("Playerprice");
        shop.Playerprice.text = "0";
        shop.camPos = Enumerable.Range(0, 3).Select(c => Obj("camPos" + c).transform).ToArray();
        shop.otherThings = new[] { Obj("back"), Obj("forward") };
        shop.PlayerSets = new GameObject[3];
        shop.TexturePnls = new GameObject[3];
        for (int c = 0; c < 3; c++)
        {
            shop.PlayerSets[c] = Obj("PlayerSet" + c, active: c == 0);
            shop.TexturePnls[c] = Obj("TexturePnl" + c, active: c == 0);
            var set = shop.PlayerSets[c];
            // Each set has three skins, all inactive children of the set, priced 1000 * c + 500 *
            // s. So set 0 skin 0 costs 0, and set 2 skin 1 costs 2500.
            shop.playerData[c] = new playerSetting
            {
                player = Enumerable.Range(0, 3).Select(s => Obj("Player" + c + "Skin" + s, set, false)).ToArray(),
                prices = Enumerable.Range(0, 3).Select(s => 1000 * c + 500 * s).ToArray(),
            };
        }
    }

    static void Loading()
    {
        var screen = Add<loading>("loading");
        screen.im = Add<Image>("im");
        screen.im.fillAmount = 0;
        screen.tips = new[] { Add<Text>("tip") };
        screen.tapbtn = Obj("tapbtn");
        screen.loadingtxt = Add<Text>("loadingtxt");
        screen.taptxt = Add<Text>("taptxt");
    }

    static void Level()
    {
        var game = Add<gameplay>("gameplay");
        game.gameObject.AddComponent<indexinfo>();
        game.cfpp = Obj("cfpp");
        game.MainCanases = Obj("MainCanases");
        game.IAPCanvas = Obj("IAPCanvas", active: false);
        // The panels form a tree under MainCanases, so turning MainCanases off hides all of them.
        // IAPCanvas is a separate root that starts hidden.
        game.AllCanvases = Obj("AllCanvases", game.MainCanases);
        game.scorecanvas = Obj("scorecanvas", game.AllCanvases);
        game.totalScoreScene = Add<Text>("totalScoreScene", game.scorecanvas);
        game.AttacksLeft = Add<Text>("AttacksLeft", game.scorecanvas);
        game.lvlimg = Add<Image>("lvlimg", game.scorecanvas);
        game.lvlimg.fillAmount = 0;
        game.lvltxt = Add<Text>("lvltxt", game.scorecanvas);
        game.HealthTimerCanvas = Obj("HealthTimerCanvas", game.AllCanvases);
        game.Success = Obj("Success", game.MainCanases);
        game.totalScoreSucces = Add<Text>("totalScoreSucces", game.Success);
        game.LevelScoreSucces = Add<Text>("LevelScoreSucces", game.Success);
        game.DblRwrd = Obj("DblRwrd", game.Success);
        game.fail = Obj("fail", game.MainCanases);
        game.totalScorefail = Add<Text>("totalScorefail", game.fail);
        game.LevelScorefail = Add<Text>("LevelScorefail", game.fail);
        game.pause = Obj("pause", game.MainCanases);
        game.totalScorepaz = Add<Text>("totalScorepaz", game.pause);
        game.LevelScorepaz = Add<Text>("LevelScorepaz", game.pause);
        game.watchVideo = Obj("watchVideo", game.MainCanases);
        game.Leaves = Obj("Leaves");
        game.Map = Add<Canvas>("Map");
        // Lookups by the MainCamera tag find SceneCam, which carries the scene's AudioSource. The
        // attack sound below is likewise reached by its tag.
        game.SceneCam = Obj("SceneCam", tag: "MainCamera");
        game.SceneCam.AddComponent<AudioSource>();
        game.InfoCam = Obj("InfoCam");
        Add<AudioSource>("attack").tag = "attack";
        Add<bl_MiniMap>("minimap");

        // Each snake is tagged Player and gets 300 of 300 health with the stub's default 100 mana.
        // Its Collider is what value words hand to trigger messages. Only Snake0 gets
        // PlayerAnimationC, which the den panel uses.
        game.Snake = new Transform[3];
        for (int k = 0; k < 3; k++)
        {
            var snake = Obj("Snake" + k, tag: "Player");
            var status = snake.AddComponent<StatusC>();
            status.maxHealth = status.health = 300;
            snake.AddComponent<Collider>();
            snake.AddComponent<Animation>();
            game.Snake[k] = snake.transform;
        }
        game.Snake[0].gameObject.AddComponent<PlayerAnimationC>();

        game.Enemy = new GameObject[25];
        for (int k = 0; k < 25; k++)
        {
            game.Enemy[k] = Obj("Enemy" + k, tag: "Enemy");
            game.Enemy[k].AddComponent<AIsetC>();
            game.Enemy[k].AddComponent<PatrollingAiC>();
        }

        var human = Add<InocentHuman>("human");
        // The human's enemy field and the gameplay's human field both point at the human's own
        // object. The human stands 30 along x and the prey 30 along z, so a snake at the origin is
        // 30 units from each.
        human.enemy = game.human = human.gameObject;
        human.anim = new AnimationClip { name = "Idle" };
        human.attackSound1 = new AudioClip { name = "scream" };
        human.transform.position = new Vector3(30, 0, 0);
        human.gameObject.AddComponent<ownAI>();
        human.gameObject.AddComponent<ownPatrollingAi>();
        human.gameObject.AddComponent<Animation>();
        human.gameObject.AddComponent<AudioSource>();

        var prey = Add<idleinocent>("prey");
        prey.enemy = prey.gameObject;
        prey.attackSound1 = new AudioClip { name = "alarm" };
        prey.transform.position = new Vector3(0, 0, 30);
        prey.gameObject.AddComponent<AIsetC>();
        prey.gameObject.AddComponent<PatrollingAiC>();
        prey.gameObject.AddComponent<AudioSource>();

        var hud = Add<HealthEnergy>("hud");
        hud.healthSlider = Add<Image>("healthSlider", hud.gameObject);
        hud.energySlider = Add<Image>("energySlider", hud.gameObject);
        hud.hpText = Add<Text>("hpText", hud.gameObject);
        hud.mpText = Add<Text>("mpText", hud.gameObject);
        hud.LevelTxt = Add<Text>("LevelTxt", hud.gameObject);

        // The den trigger needs only a Collider to receive trigger messages. The den panel is
        // wired to cfpp and to Snake0's Animation and PlayerAnimationC. The mate and the child
        // each carry an Animation and an AIfriendC.
        Add<enterINDen>("den").gameObject.AddComponent<Collider>();
        var den = Add<InDen>("denui");
        den.pati = Obj("pati");
        den.cfpp1 = game.cfpp;
        den.Playeranim = game.Snake[0].GetComponent<Animation>();
        den.player = game.Snake[0].GetComponent<PlayerAnimationC>();
        den.Mateanim = Add<Animation>("mate");
        den.mate = den.Mateanim.gameObject.AddComponent<AIfriendC>();
        den.Mateanim.tag = "Ally";
        den.Childanim = Add<Animation>("child");
        den.child = den.Childanim.gameObject.AddComponent<AIfriendC>();
    }
}
