using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs that Unity's editor holds for the game, laid out in world units that are
/// pixels of a 1080 x 1920 screen centred on 0, 0. Sprites and clips are blank placeholders with
/// names.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Game", Game);
        Engine.RegisterScene("Home", Home);
        Engine.RegisterScene("Ending", Ending);

        Prefab<BeetleCommon>("BeetleCommon", 80, 80, beetle =>
        {
            beetle.LeftRedWormFrames = Sprites("LeftRedWorm", 4);
            beetle.RightRedWormFrames = Sprites("RightRedWorm", 4);
            beetle.LeftPurpleWormFrames = Sprites("LeftPurpleWorm", 4);
            beetle.RightPurpleWormFrames = Sprites("RightPurpleWorm", 4);
            beetle.LeftYellowWormFrames = Sprites("LeftYellowWorm", 4);
            beetle.RightYellowWormFrames = Sprites("RightYellowWorm", 4);
        });
        Prefab<BeetleHorn>("BeetleHorn", 80, 80, beetle =>
        {
            beetle.LeftFrames = Sprites("LeftHorn", 4);
            beetle.RightFrames = Sprites("RightHorn", 4);
            beetle.audioClip = Clip("horn");
        });
        Prefab<Grasshopper>("Grasshopper", 40, 80, grasshopper =>
        {
            grasshopper.JumpLeftFrames = Sprites("JumpLeft", 4);
            grasshopper.JumpRightFrames = Sprites("JumpRight", 4);
            grasshopper.JumpLeftReadyFrames = Sprites("JumpLeftReady", 4);
            grasshopper.JumpRightReadyFrames = Sprites("JumpRightReady", 4);
            grasshopper.audioClip = Clip("hop");
        });
        Prefab<Spider>("Spider", 80, 80, spider => spider.Frames = Sprites("Spider", 4));
        Prefab<TreeSnake>("TreeSnake", 80, 80, snake =>
        {
            snake.LeftFrames = Sprites("SnakeLeft", 40);
            snake.RightFrames = Sprites("SnakeRight", 40);
            snake.DieFrames = Sprites("SnakeDie", 6);
            snake.audioClip = Clip("snake");
        });
        Prefab<Bee>("Bee", 80, 80, bee => bee.Frames = Sprites("Bee", 4));
        foreach (string name in new[] { "ScoreAdd2", "ScoreAdd3", "ScoreAdd5" })
        {
            Engine.RegisterPrefab("Prefabs/" + name, () => Ui<Image>(name, null, name).gameObject);
        }
    }

    static void Loading()
    {
        new GameObject("loading").AddComponent<Loading>();
        GameObject audio = new GameObject("audio");
        audio.AddComponent<AudioBG>();
        AudioSource music = audio.AddComponent<AudioSource>();
        music.clip = Clip("bgm");
        music.loop = true;
        music.Play();
    }

    static void Game()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasContainer>();
        Box(Ui<Image>("top", canvas, null, 0, 959).gameObject, 1080, 2, false);
        Box(Ui<Image>("bottom", canvas, null, 0, -959).gameObject, 1080, 2, false);
        Ui<Text>("score", canvas);
        for (int i = 1; i <= 4; i++)
        {
            Box(Node("line" + i, canvas, Global.XPosArr[i], 0), 10, 2400, true);
        }
        for (int i = 0; i < 6; i++)
        {
            Image line = Ui<Image>("spiderline" + (i + 1), canvas, "spiderline", Global.XSpiderPosArr[i], 1920);
            line.gameObject.AddComponent<SpiderLine>();
            Box(line.gameObject, 10, 1920, true);
        }

        Image image = Ui<Image>("player", new GameObject("CanvasPlayer"), null, Global.XPosArr[2], -1200);
        Box(image.gameObject, 80, 100, false);
        Player player = image.gameObject.AddComponent<Player>();
        player.LeftUpFrames = Sprites("LeftUp", 8);
        player.RightUpFrames = Sprites("RightUp", 8);
        player.LeftDownFrames = Sprites("LeftDown", 8);
        player.RightDownFrames = Sprites("RightDown", 8);
        player.DieFrames = Sprites("Die", 6);
        player.DieAudioClip = Clip("die");
        player.UpDownMoveAudioClip = Clip("updown");
        player.RightLeftMoveAudioClip = Clip("rightleft");
        player.CollideWormAudioClip = Clip("collide");

        Ui<Image>("manager", new GameObject("CanvasManager")).gameObject.AddComponent<GameCtr>();

        GameObject home = new GameObject("CanvasHome");
        Ui<Image>("start", home, "start");
        HomeStart homeStart = Ui<Image>("manager", home).gameObject.AddComponent<HomeStart>();
        homeStart.EffectOpen = Sprite("EffectOpen");
        homeStart.EffectClose = Sprite("EffectClose");
        Ui<Text>("score", home);
        Ui<Image>("voleffect", home);

        GameObject guide = new GameObject("CanvasUserGuide");
        Ui<Image>("usertips", guide);
        Ui<Image>("manager", guide).gameObject.AddComponent<UserGuide>().tips = Sprites("Tip", 3);

        GameObject ending = new GameObject("CanvasEnding");
        Ui<Button>("replay", ending);
        Ui<Button>("revive", ending);
        Ui<Text>("score", ending);
        Ui<Text>("currentscore", ending);
        Node("manager", ending).AddComponent<GameEnding>();
    }

    static void Home()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<MainPageCtrl>();
        foreach (string name in new[] { "start", "setting", "ad", "skin" })
        {
            Ui<Button>(name, canvas);
        }
        GameObject setting = Node("settingpanel", canvas);
        SettingPanel settingPanel = setting.AddComponent<SettingPanel>();
        settingPanel.VolumeOpen = Sprite("VolumeOpen");
        settingPanel.VolumeClose = Sprite("VolumeClose");
        settingPanel.EffectOpen = Sprite("EffectOpen");
        settingPanel.EffectClose = Sprite("EffectClose");
        Ui<Button>("cancel", setting);
        Ui<Image>("volume", setting);
        Ui<Image>("effect", setting, "EffectOpen");
        GameObject ad = Node("adpanel", canvas);
        ad.AddComponent<AdvertisingPanel>();
        Ui<Button>("cancel", ad);
        Ui<Button>("buy", ad);
        GameObject skin = Node("skinpanel", canvas);
        skin.AddComponent<SkinPanel>();
        Ui<Button>("return", skin);
        Ui<Button>("use", skin);

        new GameObject("SoundManager").AddComponent<SoundManager>().BGAudioClip = Clip("bgm");
    }

    static void Ending()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<GameEndingCtrl>();
        Ui<Button>("backhome", canvas);
        Ui<Button>("restart", canvas);
        Ui<Text>("highestscore_numble", canvas);
        Ui<Text>("currentscore_numble", canvas);
    }

    static void Prefab<T>(string name, float width, float height, Action<T> setup) where T : Component
    {
        Engine.RegisterPrefab("Prefabs/" + name, () =>
        {
            Image image = Ui<Image>(name, null);
            Box(image.gameObject, width, height, true);
            setup(image.gameObject.AddComponent<T>());
            return image.gameObject;
        });
    }

    static GameObject Node(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject node = new GameObject(name);
        if (parent != null)
        {
            node.transform.parent = parent.transform;
        }
        node.transform.position = new Vector3(x, y, 0);
        return node;
    }

    /// <summary>A UI element; an Image gets a blank placeholder sprite when a name is given.</summary>
    static T Ui<T>(string name, GameObject parent, string sprite = null, float x = 0, float y = 0) where T : Component
    {
        T element = Node(name, parent, x, y).AddComponent<T>();
        if (element is Image image && sprite != null)
        {
            image.sprite = Sprite(sprite);
        }
        return element;
    }

    static void Box(GameObject target, float width, float height, bool trigger)
    {
        BoxCollider2D box = target.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static Sprite Sprite(string name) => new Sprite { name = name };

    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => Sprite(name + i)).ToArray();

    static AudioClip Clip(string name) => new AudioClip { name = name };
}
