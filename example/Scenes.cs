using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes MainMenu and GamePlay in code, as the engine would load them: objects, tags,
/// components, the values a scene sets, and the prefabs. Art is left out: every image is blank.
/// </summary>
public static class Scenes
{
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
    public static string Current;
    static readonly float[] LaneY = { 2.9f, 0.9f, -1.1f };

    public static void Register()
    {
        SceneManager.AddScene("MainMenu", BuildMainMenu);
        SceneManager.AddScene("GamePlay", BuildGamePlay);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }

    // A UI element that a player sees while it is active.
    static GameObject Ui(string name, Transform parent = null, bool active = true)
    {
        GameObject made = Make(name, parent, active);
        made.AddComponent<Image>();
        return made;
    }

    static Text Label(string name, Transform parent = null)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static void Audio()
    {
        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.AudioSource = audio.gameObject.AddComponent<AudioSource>();
        foreach (FieldInfo field in typeof(AudioManager).GetFields())
            if (field.FieldType == typeof(AudioClip)) field.SetValue(audio, new AudioClip { name = field.Name });
        audio.TakePirates = new[] { new AudioClip { name = "TakePirate0" }, new AudioClip { name = "TakePirate1" } };
    }

    static void BuildMainMenu()
    {
        Current = "MainMenu";
        Audio();
        UIMenu menu = Ui("ButtonPlay").AddComponent<UIMenu>();
        menu.PanelEffectFadeInFadeOut = Ui("PanelFade", null, false);
        menu.ButtonSettingAudio = Ui("ButtonSound");
        Ui("ButtonExit").AddComponent<ExitButton>();
    }

    static GameObject Prefab(string name, string tag = "Untagged", float size = 0)
    {
        GameObject prefab = GameObject.Prefab(name);
        prefab.tag = tag;
        if (size > 0) prefab.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        Prefabs[name] = prefab;
        return prefab;
    }

    static GameObject Enemy(string name, int health)
    {
        GameObject enemy = Prefab(name, "Enemy", 1);
        enemy.AddComponent<EnemyHealth>().CurrentHealth = health;
        enemy.AddComponent<Rigidbody2D>();
        return enemy;
    }

    static void BuildPrefabs()
    {
        Prefabs.Clear();
        Enemy("Enemy1", 10);
        Enemy("Enemy2", 20);
        Prefab("EnemyTutorial", "Enemy", 1).AddComponent<BaseHealth>().CurrentHealth = 10;
        Prefab("Pirate1", "Pirates");
        Prefab("Pirate2", "Pirates");
        BulletController bullet = Prefab("Bullet", "Untagged", 0.3f).AddComponent<BulletController>();
        bullet.Speed = 5;
        bullet.Damage = 10;
        Explosion explosion = Prefab("Explosion", "Untagged", 3).AddComponent<Explosion>();
        explosion.Damage = 10;
        explosion.VelocityFightOff = 2;
        BombController bombBullet = Prefab("BombBullet", "Untagged", 0.3f).AddComponent<BombController>();
        bombBullet.Speed = 4;
        bombBullet.Damage = 10;
        bombBullet.ExplosionObj = Prefabs["Explosion"];
        BombControl bomb = Prefab("Bomb", "Untagged", 1).AddComponent<BombControl>();
        bomb.TimeToDestroy = 3;
        bomb.ExposionFX = Prefab("BombEffect");
    }

    static LevelManager.Level Level(params (ENEMY type, float time)[] enemies)
    {
        var level = new LevelManager.Level { ListEnemy = new List<LevelManager.Level.Enemy>() };
        foreach (var (type, time) in enemies)
            level.ListEnemy.Add(new LevelManager.Level.Enemy { EnemyType = type, TimeToStartSpawnThisEnemy = time });
        return level;
    }

    static void BuildGamePlay()
    {
        Current = "GamePlay";
        BuildPrefabs();
        Audio();
        UIManager ui = Make("UIManager").AddComponent<UIManager>();
        GameManager game = Make("GameManager").AddComponent<GameManager>();
        LevelManager levels = Make("LevelManager").AddComponent<LevelManager>();
        SpawnerEnemys spawner = Make("SpawnerEnemys").AddComponent<SpawnerEnemys>();

        levels.ListLevel = new List<LevelManager.Level>
        {
            Level((ENEMY.Enemy1, 1), (ENEMY.Enemy1, 2), (ENEMY.Enemy2, 3)),
            Level((ENEMY.Enemy1, 1), (ENEMY.Enemy2, 2), (ENEMY.Enemy2, 3), (ENEMY.Enemy1, 4)),
        };
        game.levelManager = levels;
        game.MyMaxHealth = 100;
        game.CoinsBeginLevel = new[] { 10, 12 };
        game.DropRateItem = new int[0];
        spawner.EnemyObjects = new[] { Prefabs["Enemy1"], Prefabs["Enemy2"] };
        spawner.SpawnPosition = new Vector3[LaneY.Length];
        for (int lane = 0; lane < LaneY.Length; lane++)
        {
            spawner.SpawnPosition[lane] = new Vector3(9, LaneY[lane], 0);
            GameObject way = Make("Lane" + (lane + 1));
            way.tag = "LightWay";
            way.transform.position = new Vector3(3, LaneY[lane], 0);
            way.AddComponent<BoxCollider2D>().size = new Vector2(18, 2);
            way.AddComponent<SpriteRenderer>();
            way.AddComponent<LightWay>();
        }

        ui.levelManager = levels;
        ui.PanelSelectLevel = Ui("PanelSelectLevel");
        for (int level = 1; level <= levels.ListLevel.Count; level++)
        {
            GameObject button = Ui("ButtonLevel" + level, ui.PanelSelectLevel.transform);
            UnlockLevel unlock = button.AddComponent<UnlockLevel>();
            unlock.NameLevel = (level - 1).ToString();
            unlock.IsUnLock = level == 1;
            button.AddComponent<Button>().enabled = level == 1;
            if (level > 1) button.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            Ui("Won", button.transform, false);
            Ui("Open", button.transform, level == 1);
            unlock.TextCoinVictory = Label("TextCoinsLevel" + level, button.transform);
        }
        ui.PanelUnlockCharacter = Ui("PanelUnlockCharacter", null, false);
        ui.TextCoinUnlockPiraves = Label("TextCoinUnlock", ui.PanelUnlockCharacter.transform);
        ui.PanelGamePause = Ui("PanelGamePause", null, false);
        ui.PanelVictory = Ui("PanelVictory", null, false);
        ui.CoinsVictory = new GameObject[5];
        for (int coin = 0; coin < 5; coin++) ui.CoinsVictory[coin] = Ui("CoinVictory" + (coin + 1), ui.PanelVictory.transform, false);
        ui.PanelDefeat = Ui("PanelDefeat", null, false);
        ui.PanelEffectFadeInFadeOut = Ui("PanelFade", null, false);
        ui.ButtonSettingAudio = Ui("ButtonSound");
        ui.ButtonSettingAudioGameplay = Ui("ButtonSoundGameplay");
        ui.PanelTutorialUnlockCharacter = Ui("PanelTutorialUnlockCharacter", null, false);
        ui.Knife3 = Ui("Knife3", ui.PanelUnlockCharacter.transform, false);
        ui.PanelTutorialClickMap = Ui("PanelTutorialClickMap", ui.Knife3.transform);
        ui.Knife2 = Ui("Knife2", null, false);
        ui.PanelTutorial = Ui("PanelTutorial", null, false);
        ui.PanelTutorial2 = Ui("PanelTutorial2", null, false);
        ui.EnemyTutorial = Prefabs["EnemyTutorial"];
        ui.TextMyHealth = Label("TextMyHealth");
        ui.TextCurrentEnemy = Label("TextCurrentEnemy");
        ui.TextCoinsBuyPirates = Label("TextCoinsBuyPirates");

        Slot("Slot1", -8, "Pirate1", 5, 3, 0);
        Slot("Slot2", -6, "Pirate2", 15, 5, 1);
        Make("Base").AddComponent<MyHealth>();
        Make("RotatingItem").AddComponent<Rotation>().Speed = 5;
    }

    static void Slot(string name, float x, string character, int price, float countDown, int piratesID)
    {
        GameObject slot = Ui(name);
        slot.transform.position = new Vector3(x, -4, 0);
        DragHander shop = slot.AddComponent<DragHander>();
        shop.CharacterObj = Prefabs[character];
        shop.CoinsBuy = price;
        shop.CountDown = countDown;
        shop.PiratesID = piratesID;
        shop.BackgroundSlider = Ui(name + "Cooldown", slot.transform);
        shop.sliderCountDown = Make(name + "Slider", shop.BackgroundSlider.transform).AddComponent<Slider>();
        shop.FrameNoBuy = Ui(name + "NoBuy", slot.transform, false);
    }
}
