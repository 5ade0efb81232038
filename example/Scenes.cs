// The host's part: builds the four scenes with the objects and fields that the scripts use, as a
// loaded Unity scene would. Clips and sprites are blank placeholders with a name.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Application.levels["Menu"] = MenuScene;
        Application.levels["Colours"] = ColoursScene;
        Application.levels["City"] = CityScene;
        Application.levels["DeathScreen"] = DeathScene;
    }

    // Sets serialized fields by name, as the scene loader does: name, value, name, value...
    static void Set(object target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
    }

    static GameObject Make(string name, GameObject parent, float x, float y)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        made.transform.Translate(new Vector3(x, y, 0f));
        return made;
    }

    static SpriteRenderer Sprite(string name, GameObject parent)
    {
        return Make(name, parent, 0f, 0f).AddComponent<SpriteRenderer>();
    }

    static void Box(GameObject owner, float width, float height, bool trigger)
    {
        Collider2D box = owner.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static List<AudioClip> Clips(string name, int count, float length)
    {
        return Enumerable.Range(1, count).Select(i => new AudioClip { name = name + " " + i, length = length }).ToList();
    }

    // The facings Left (active), Down, Up and Right.
    static List<GameObject> Facings(GameObject parent)
    {
        List<GameObject> facings = new[] { "Left", "Down", "Up", "Right" }.Select(name => Sprite(name, parent).gameObject).ToList();
        facings.Skip(1).ToList().ForEach(facing => facing.SetActive(false));
        return facings;
    }

    static void MenuScene()
    {
        Set(Make("Start", null, 0f, 0f).AddComponent<StartGame>(), "level", "Colours");
    }

    static void ColoursScene()
    {
        ColourSelection body = Picker("Body", 1.5f, new Color(1f, 0.1f, 0.1f), new Color(0.1f, 0.4f, 1f), new Color(0.1f, 0.8f, 0.2f), new Color(1f, 0.85f, 0f));
        ColourSelection skin = Picker("Skin", -1.5f, new Color(1f, 0.87f, 0.77f), new Color(0.94f, 0.75f, 0.6f), new Color(0.76f, 0.53f, 0.35f), new Color(0.45f, 0.3f, 0.2f));
        Set(Make("ColourSave", null, 0f, -3f).AddComponent<ColourSave>(), "body", body, "skin", skin, "startLevel", "City");
    }

    // A picker's toggles are named after it: "Body 1" to "Body 4".
    static ColourSelection Picker(string name, float y, params Color[] colours)
    {
        GameObject picker = Make(name, null, 0f, y);
        picker.AddComponent<Image>();
        var toggles = new List<Toggle>();
        for (int i = 0; i < colours.Length; i++)
        {
            GameObject toggle = Make(name + " " + (i + 1), picker, i - 1.5f, -0.5f);
            toggle.AddComponent<Image>().color = colours[i];
            toggles.Add(toggle.AddComponent<Toggle>());
        }
        ColourSelection selection = picker.AddComponent<ColourSelection>();
        Set(selection, "toggles", toggles);
        return selection;
    }

    static void DeathScene()
    {
        Set(Make("DeathScreen", null, 0f, 0f).AddComponent<DeathScreen>(), "textField", Make("Story", null, 0f, 0f).AddComponent<Text>());
    }

    static void CityScene()
    {
        Physics2D.IgnoreLayerCollision(9, 9);
        LayerMask walls = 1 << 8;

        GameObject cameraTarget = Make("CameraTarget", null, 0f, 0f);
        GameObject eye = Make("Main Camera", null, 0f, 0f);
        cameraTarget.transform.Translate(new Vector3(0f, 0f, -10f));
        eye.transform.Translate(new Vector3(0f, 0f, -10f));
        eye.AddComponent<Camera>();
        CameraFollow follow = eye.AddComponent<CameraFollow>();
        Set(follow, "target", cameraTarget.transform);

        Set(Make("Palette", null, 0f, 0f).AddComponent<Palette>(),
            "skinColours", new List<Color> { new Color(1f, 0.87f, 0.77f), new Color(0.76f, 0.53f, 0.35f), new Color(0.45f, 0.3f, 0.2f) },
            "bodyColours", new List<Color> { new Color(0.2f, 0.5f, 0.3f), new Color(0.5f, 0.5f, 0.6f), new Color(0.6f, 0.3f, 0.2f) });

        var splatter = new GameObject("Splatter") { isPrefab = true };
        splatter.AddComponent<ParticleSystem>();
        splatter.AddComponent<DeathParticles>();

        var bullet = new GameObject("Bullet") { isPrefab = true, layer = 9 };
        Box(bullet, 0.2f, 0.2f, true);
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<AudioSource>();
        Set(bullet.AddComponent<Bullet>(), "emissionParticles", bullet.AddComponent<ParticleSystem>(), "deathParticles", splatter.transform, "audioClips", Clips("Hit", 2, 0.3f));

        var corpse = new GameObject("Corpse") { isPrefab = true };
        corpse.AddComponent<AudioSource>();
        SpriteRenderer corpseClothes = Sprite("Clothes", corpse), corpseSkin = Sprite("Skin", corpse);
        Set(corpse.AddComponent<EnemyDeath>(), "particles", corpse.AddComponent<ParticleSystem>(), "sprites", new List<SpriteRenderer> { corpseClothes, corpseSkin },
            "audioClips", Clips("Death", 1, 1f), "skin", corpseSkin, "body", corpseClothes);

        // A resident: a root whose child Body does the work.
        EnemyController Resident(GameObject root)
        {
            GameObject body = Make("Body", root, 0f, 0f);
            Box(body, 0.5f, 0.5f, false);
            body.AddComponent<Animator>();
            body.AddComponent<AudioSource>();
            List<GameObject> facings = Facings(body);
            EnemyController enemy = body.AddComponent<EnemyController>();
            Set(enemy, "enemyDirections", facings, "leftFacing", facings[0], "downFacing", facings[1], "upFacing", facings[2], "rightFacing", facings[3],
                "bodyParts", new List<SpriteRenderer> { Sprite("Clothes", body) }, "skinParts", new List<SpriteRenderer> { Sprite("Skin", body) },
                "points", 1, "damage", 10, "speed", 1.5f, "layerMask", walls, "corpse", corpse,
                "idleClips", Clips("Idle", 1, 1f), "hostileClips", Clips("Hostile", 1, 1f), "attackClips", Clips("Attack", 1, 0.5f));
            return enemy;
        }
        var resident = new GameObject("Resident") { isPrefab = true };
        Resident(resident);
        var initialEnemies = new List<EnemyController> { Resident(Make("Resident", null, 4f, 0f)), Resident(Make("Resident", null, -4f, 0f)) };

        GameObject wall = Make("Wall", null, 0f, 3f);
        wall.layer = 8;
        wall.AddComponent<SpriteRenderer>();
        Box(wall, 8f, 1f, false);

        GameObject crate = Make("AmmoCrate", null, 0f, -2f);
        Box(crate, 0.5f, 0.5f, true);
        crate.AddComponent<SpriteRenderer>();
        crate.AddComponent<AudioSource>().clip = Clips("Crate", 1, 0.5f)[0];
        crate.AddComponent<AmmoCrate>();

        GameObject player = Make("Player", null, 0f, 0f);
        SpawnPoint spawner = Make("SpawnPoint", null, 12f, 0f).AddComponent<SpawnPoint>();
        Set(spawner, "player", player.transform, "enemy", resident);

        GameObject character = Make("Character", player, 0f, 0f);
        character.tag = "Player";
        Box(character, 0.5f, 0.5f, false);
        character.AddComponent<Animator>();
        character.AddComponent<AudioSource>();
        List<GameObject> playerFacings = Facings(character);
        GameObject hud = Make("HUD", character, 0f, 0f);
        hud.SetActive(false);

        Text Label(string name, string text, float y)
        {
            Text label = Make(name, hud, -6f, y).AddComponent<Text>();
            label.text = text;
            return label;
        }

        int slot = 0;
        GunData Gun(string name, int ammo, float speed, Color[] colours, params float[] angles)
        {
            return new GunData
            {
                name = name, actualName = name, maxAmmo = ammo, currentAmmo = ammo, colour = colours[0], unlocked = true,
                activeSprite = new Sprite { name = name + " on" }, inactiveSprite = new Sprite { name = name + " off" },
                imageUI = Make(name, hud, 6f, 4f - slot++ * 0.5f).AddComponent<Image>(),
                bullets = new BulletData { bulletColour = colours, emissionColour = colours, deathColour = colours, radius = 0.1f, speed = speed, angles = angles },
            };
        }

        var guns = new List<GunData>
        {
            Gun("Hugging Machine", 20, 8f, new[] { new Color(1f, 0.4f, 0.7f) }, 0f),
            Gun("Love Cannon", 10, 14f, new[] { new Color(0.9f, 0.1f, 0.2f) }, 0f),
            Gun("Affection Grenade", 5, 8f, new[] { new Color(1f, 0.55f, 0f) }, -10f, 0f, 10f),
            Gun("Empathy Shield", 3, 8f, new[] { new Color(0.6f, 0.3f, 0.9f) }, -20f, -10f, 0f, 10f, 20f),
            Gun("Rainbow Relay", 10, 8f, new[] { new Color(1f, 0.2f, 0.2f), new Color(0.2f, 1f, 0.2f), new Color(0.2f, 0.4f, 1f) }, 0f),
        };

        Set(character.AddComponent<PlayerController>(), "canvas", hud, "bodyParts", new List<SpriteRenderer> { Sprite("Body", character) },
            "skinParts", new List<SpriteRenderer> { Sprite("Skin", character) }, "gunParts", new List<SpriteRenderer> { Sprite("Gun", character) },
            "playerDirections", playerFacings, "leftFacing", playerFacings[0], "downFacing", playerFacings[1], "upFacing", playerFacings[2], "rightFacing", playerFacings[3],
            "cameraTarget", cameraTarget.transform, "leftShoot", Make("LeftShoot", character, -0.5f, 0f).transform, "downShoot", Make("DownShoot", character, 0f, -0.5f).transform,
            "upShoot", Make("UpShoot", character, 0f, 0.5f).transform, "rightShoot", Make("RightShoot", character, 0.5f, 0f).transform,
            "gunColour", guns[0].colour, "cameraFollow", follow, "layerMask", walls, "guns", guns, "currentGun", guns[0], "bulletPrefab", bullet.transform,
            "pointsText", Label("Points", "0", 4f), "healthText", Label("Health", "100 / 100", 3.5f), "ammoText", Label("Ammo", "", 3f),
            "shootClips", Clips("Shoot", 2, 0.2f), "initialEnemies", initialEnemies, "spawnPoints", new List<SpawnPoint> { spawner });
    }
}
