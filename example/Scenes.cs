/*
 * Plays the part of the editor's scene and asset files: registers the layers, the assets (blank
 * placeholder art) and the five scenes, each built in code from GameObjects and the game's own
 * components, with the field values the editor would have filled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Sprite counts of the hero skills that Skills.Animate, as Skills passes them.
    /// </summary>
    static readonly (string hero, string skill, int nbSprites)[] skillAnimations =
    {
        ("Mushi", "Seduction", 28),
        ("Mushi", "Bondage", 18),
        ("Mushi", "Swarm of Hoplia Coerulea", 48),
        ("Mushi", "Belittling", 12),
        ("Kabuto", "Knife throw", 17),
        ("Kabuto", "Firecracker", 22)
    };

    static readonly string[] foeNames = { "glass-blower", "jeweler", "vegetable seller", "clairvoyant", "butcher" };

    public static void Register()
    {
        Engine.SetLayerName(6, "Player");
        Engine.SetLayerName(7, "Platform");
        RegisterAssets();
        Engine.RegisterScene("Introduction", Introduction);
        Engine.RegisterScene("Cave", Cave);
        Engine.RegisterScene("Market", Market);
        Engine.RegisterScene("House", House);
        Engine.RegisterScene("Fight", Fight);
    }

    static void RegisterAssets()
    {
        GameObject canvas = Make("DialogueCanvas", 0, 0);
        Make("TextBox", 0, -0.8f, canvas.transform).AddComponent<Image>();
        Make("Face", -1.5f, -0.8f, canvas.transform).AddComponent<Image>();
        Make("Text", 0, -0.8f, canvas.transform).AddComponent<Text>();
        Engine.RegisterAsset("Prefabs/UI/DialogueCanvas", canvas);

        foreach (string name in new[] { "MushiTextBox", "KabutoTextBox", "NeutralTextBox" })
        {
            Engine.RegisterAsset("Sprites/Dialogues/" + name, new Sprite(name));
        }
        foreach (string name in new[] { "Mushi", "Kabuto" })
        {
            Engine.RegisterAsset("Sprites/Dialogues/Faces/" + name, new Sprite(name));
        }
        foreach (string name in foeNames)
        {
            Engine.RegisterAsset("Sprites/Foe/" + name, new Sprite(name));
        }
        foreach ((string hero, string skill, int nbSprites) in skillAnimations)
        {
            GameObject animation = Make(skill + "_0", 0, 0);
            animation.AddComponent<SpriteRenderer>().sprite = new Sprite(skill + "_0");
            animation.AddComponent<Animator>().AddClip(skill, Sprites(skill, nbSprites), true);
            Engine.RegisterAsset("Sprites/Animations/Skills/" + hero + "/" + skill + "/" + skill + "_0", animation);
        }
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = new Sprite(name + "_" + i);
        }
        return sprites;
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    static GameObject SpriteObject(string name, float x, float y, Transform parent = null)
    {
        GameObject gameObject = Make(name, x, y, parent);
        gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return gameObject;
    }

    static Collider2D Box(GameObject gameObject, float width, float height, bool isTrigger)
    {
        Collider2D collider = gameObject.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = isTrigger;
        return collider;
    }

    static Text TextObject(string name, float x, float y, string text, Transform parent = null)
    {
        Text component = Make(name, x, y, parent).AddComponent<Text>();
        component.text = text;
        return component;
    }

    /// <summary>
    /// DialogueDisplayer first, because DialogueManager needs its Start to have run.
    /// </summary>
    static void Managers()
    {
        GameObject managers = Make("Managers", 0, 0);
        managers.AddComponent<DialogueDisplayer>();
        managers.AddComponent<PlayerManager>();
        managers.AddComponent<FoeManager>();
        managers.AddComponent<Controls>();
        managers.AddComponent<Settings>();
    }

    static GameObject Hero(float x, float y, bool isTopDownView)
    {
        GameObject player = SpriteObject("Player", x, y);
        player.layer = 6;
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody2D>();
        Box(player, 0.3f, 0.64f, false);
        player.AddComponent<Movements>().isTopDownView = isTopDownView;

        GameObject groundCheck = Make("GroundCheck", x, y - 0.32f, player.transform);
        Box(groundCheck, 0.2f, 0.05f, true);
        groundCheck.AddComponent<GroundCheck>();

        GameObject camera = Make("Main Camera", x, y);
        camera.AddComponent<Camera>().orthographicSize = 1.2f;
        camera.AddComponent<FollowPlayer>().player = player;
        return player;
    }

    static GameObject Ground(float width)
    {
        GameObject ground = SpriteObject("Ground", 0, -0.5f);
        ground.layer = 7;
        Box(ground, width, 1, false);
        return ground;
    }

    static DialogueManager Talk(GameObject gameObject, string dialogueName)
    {
        DialogueManager manager = gameObject.AddComponent<DialogueManager>();
        manager.dialogueName = dialogueName;
        return manager;
    }

    static SceneChanger Door(string name, float x, float y, string sceneToGoTo, Movements.Direction direction)
    {
        GameObject door = SpriteObject(name, x, y);
        Box(door, 0.5f, 0.8f, true);
        SceneChanger changer = door.AddComponent<SceneChanger>();
        changer.sceneToGoTo = sceneToGoTo;
        changer.spawn = 1;
        changer.startingDirection = direction;
        changer.openIfItem = "";
        return changer;
    }

    static void Foe(string name, float x, float y)
    {
        GameObject foe = SpriteObject(name, x, y);
        GameObject trigger = Make("Fight trigger", x, y, foe.transform);
        Box(trigger, 1, 0.8f, true);
        trigger.AddComponent<StartFight>();
    }

    static void Collectable(string name, float x, float y)
    {
        GameObject item = SpriteObject(name, x, y);
        Box(item, 0.3f, 0.3f, true);
        item.AddComponent<Collectable>();
    }

    static void Introduction()
    {
        GameObject cover = SpriteObject("Book cover", 0, 0);
        cover.transform.position = new Vector3(0, 0, -1);
        GameObject open = SpriteObject("Book open", 0, 0);
        GameObject turningPage = SpriteObject("Book turning page", 0, 0);
        turningPage.AddComponent<Animator>().AddClip("book turn page", Sprites("pageTurn", 6), true);
        GameObject backCover = SpriteObject("Book back cover", 0, 0);
        GameObject[] pages = new GameObject[5];
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i] = Make("Page " + (i + 1), 0, 0);
            TextObject("Page " + (i + 1) + " text", 0, 0, "", pages[i].transform);
        }

        Introduction introduction = cover.AddComponent<Introduction>();
        introduction.images = new[] { cover.GetComponent<SpriteRenderer>() };
        introduction.bookOpen = open;
        introduction.bookTurningPage = turningPage;
        introduction.bookBackCover = backCover;
        introduction.bookPages = pages;
    }

    static void Cave()
    {
        Managers();
        Ground(30);
        GameObject player = Hero(0, 0.32f, false);
        DialogueManager introTalk = Talk(Make("Intro talk", 0, 0), "Introduction");
        introTalk.displayOnSpawn = true;
        introTalk.displayOnce = true;
        Collectable("Item1", 1, 0.3f);
        Collectable("Ladder Rung", 2, 0.3f);
        SpriteObject("Sparkle", -1, 0.5f).AddComponent<Blink>();
        GameObject ladder = SpriteObject("Ladder", -3, 1.5f);
        Box(ladder, 0.4f, 3, true);
        ladder.AddComponent<Ladder>();
        ForegroundManager foreground = SpriteObject("Foreground", -3, 2).AddComponent<ForegroundManager>();
        foreground.playerTransform = player.transform;
        foreground.yForeGroundLowerBound = 1;
        Door("Door to Market", 4, 0.4f, "Market", Movements.Direction.DOWN).changeSceneOnValidate = true;
        Make("Spawn 1", 4, 0.32f);
        Foe("glass-blower", 6, 0.4f);
    }

    static void Market()
    {
        Managers();
        Hero(0, -1.2f, true);
        Make("Spawn 1", 0, -1.2f);
        DialogueManager streetTalk = Talk(Make("Street talk", 0, 0), "Go To Rich-District");
        streetTalk.displayOnSpawn = true;
        streetTalk.displayOnce = true;
        GameObject stall = SpriteObject("Market stall", 0, 1.5f);
        Box(stall, 1, 0.5f, false);
        Talk(stall, "Block Market").displayOnCollision = true;
        SceneChanger lockedDoor = Door("Locked door", -2, 0, "", Movements.Direction.DOWN);
        lockedDoor.isClosed = true;
        lockedDoor.changeSceneOnValidate = true;
        SceneChanger window = Door("Window", 2, 0, "House", Movements.Direction.RIGHT);
        window.openIfItem = "Ladder Rung";
        Talk(window.gameObject, "Angry Kid Window").displayOnValidate = true;
        Door("Cave exit", 0, -2, "Cave", Movements.Direction.LEFT);
        Foe("jeweler", -2, -1.5f);
    }

    static void House()
    {
        Managers();
        Ground(10);
        Hero(0, 0.32f, false);
        Make("Spawn 1", 0, 0.32f);
        AudioManager music = Make("Music", 0, 0).AddComponent<AudioManager>();
        Sound track = new Sound();
        track.name = "Simple Heights";
        track.clip = AudioClip.Create("Simple Heights", 180 * 44100, 2, 44100, false);
        track.volume = 1;
        track.pitch = 1;
        music.sounds = new[] { track };
        GameObject lightning = SpriteObject("Lightning", 0, 1);
        lightning.SetActive(false);
        SImpleHeights storm = Make("Storm", 0, 0).AddComponent<SImpleHeights>();
        storm.lightning = lightning;
        storm.audioManager = music;
        Foe("vegetable seller", 1.5f, 0.4f);
        Foe("clairvoyant", 3, 0.4f);
        Foe("butcher", 4.5f, 0.4f);
    }

    static void Fight()
    {
        GameObject managers = Make("Managers", 0, 0);
        managers.AddComponent<PlayerManager>();
        managers.AddComponent<FoeManager>();
        GameObject foe = SpriteObject("Foe", 0, 0.3f);
        Text dialogue = TextObject("Dialogue", 0, -0.8f, "");
        Make("SkillAnimator", 0, 0).AddComponent<SkillAnimator>();

        GameObject fightMenu = Make("Fight menu", -1.5f, -0.8f);
        TextObject("Attack", -1.5f, -0.8f, "Attack", fightMenu.transform);
        TextObject("Items", 0.3f, -0.8f, "Items", fightMenu.transform);

        GameObject dropdownMenu = Make("Dropdown menu", -1.5f, -0.8f);
        Text[] options = new Text[3];
        for (int i = 0; i < options.Length; i++)
        {
            options[i] = TextObject("Option " + (i + 1), -1.5f, -0.8f - 0.2f * i, "", dropdownMenu.transform);
        }
        GameObject[] arrows = { SpriteObject("Up arrow", -0.5f, -0.7f, dropdownMenu.transform), SpriteObject("Down arrow", -0.5f, -1.3f, dropdownMenu.transform) };
        dropdownMenu.SetActive(false);

        Text playerName = TextObject("Player name", -1.5f, -0.5f, "");
        Text foeHp = TextObject("Foe hp", 0, 1, "");
        Text mushiHp = TextObject("Mushi hp", 1.5f, -0.5f, "");
        Text kabutoHp = TextObject("Kabuto hp", 1.5f, -0.7f, "");

        GameObject background = SpriteObject("Game over background", 0, 0);
        background.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        GameObject gameOver = TextObject("Game over", 0, 0, "Game over").gameObject;
        gameOver.SetActive(false);

        GameObject cursorObject = SpriteObject("Cursor", -1.7f, -0.8f);
        Cursor cursor = cursorObject.AddComponent<Cursor>();
        cursor.dropDownTexts = options;
        cursor.dropDownArrows = arrows;
        cursor.playerName = playerName;
        cursor.dialogue = dialogue.gameObject;
        cursor.foeHp = foeHp;
        cursor.playersHp = new[] { mushiHp, kabutoHp };

        FightSceneManager manager = Make("Fight scene manager", 0, 0).AddComponent<FightSceneManager>();
        manager.fightMenu = fightMenu;
        manager.dropdownMenu = dropdownMenu;
        manager.playerName = playerName.gameObject;
        manager.earaseOnGameOver = new[] { foe };
        manager.earaseOnGameOverInterface = new[] { fightMenu, dropdownMenu, playerName.gameObject, foeHp.gameObject, mushiHp.gameObject, kabutoHp.gameObject, dialogue.gameObject, cursorObject };
        manager.gameOverCanevas = gameOver;
        manager.GameOverBackground = background.GetComponent<SpriteRenderer>();
        cursor.fightSceneManager = manager;
    }
}
