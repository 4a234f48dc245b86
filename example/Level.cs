/*
 * Constructing a Level empties the engine's one static scene and fills it again with the level's
 * objects. Box gives every object a Transform, a centre position and a BoxCollider2D of the given
 * full size. Scripts are then added and given the field values a scene would hold. The two seed
 * kinds and the spider's bullet are built with inScene false, so they stay out of the scene until
 * instantiated. Paint sets private colour fields by reflection, so every script passed to it must
 * declare color1ToTurnTo and color2ToTurnTo; if either is missing, GetField gives null and
 * SetValue throws.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the one level in code, as a scene would hold it. From left to right along the ground: a
/// wall, the hero, Key, Key2 and Key3 (their doors stand above them), a Boost, a Collectable, a
/// spike, the spider and the pit.
/// </summary>
public class Level
{
    /// <summary>
    /// Game time per frame is 0.0625 s, so 16 frames make a second; at speed 4, eight frames of
    /// Horizontal=1 carry the hero 8 × 4 / 16 = 2 units.
    /// </summary>
    public const float DeltaTime = 1 / 16f;
    /// <summary>
    /// Paint writes these two into every painted script, and Program.Show and the tests compare
    /// renderer colours against them by exact equality.
    /// </summary>
    public static readonly Color Red = new Color(1, 0, 0), Green = new Color(0, 1, 0);

    public readonly GameObject hero, spider, spike;
    /// <summary>
    /// Icons are kept in order Live1 to Live4, and doors in order KeyDoor, Door2, Door3, matching
    /// the keys at x = 3, 5 and 7.
    /// </summary>
    public readonly GameObject[] lives = new GameObject[4], doors = new GameObject[3];

    public Level()
    {
        Engine.Clear();
        // Centre 12 and width 40 make the ground span x from -8 to 32, with its top at y = 0;
        // layer 8 is the only layer in the hero's whatIsGround mask.
        Box("Ground", "Ground", 12, -0.5f, 40, 1).layer = 8;
        Box("Wall", "Ground", -5, 1, 1, 4);
        // The icons get no collider or script here; only their active flag is read back.
        for (int i = 0; i < 4; i++) lives[i] = new GameObject("Live" + (i + 1));

        // A height of 0.66 centred at 0.33 puts the hero's bottom edge exactly on the ground's
        // top.
        hero = Box("MoonFlower", "MoonFlower", 0, 0.33f, 0.5f, 0.66f);
        hero.AddComponent<Rigidbody2D>();
        var player = Paint(hero.AddComponent<PlayerController>());
        player.feetPos = new GameObject("Feet").transform;
        player.feetPos.parent = hero.transform;
        // The feet point sits at the hero's bottom edge, y = 0, so it lies within checkRadius 0.1
        // of the ground while the hero stands.
        player.feetPos.localPosition = new Vector3(0, -0.33f);
        player.speed = 4;
        player.jumpForce = 6;
        player.checkRadius = 0.1f;
        player.timeToShoot = 0.5f;
        // 1 << 8 = 256 selects layer 8 only, the ground's layer set above.
        player.whatIsGround = 1 << 8;
        player.Scene = "Level1";
        player.Bullet = Seed("FlowerSeedBullet");
        player.BoostedBullet = Seed("BoostedBullet");

        string[] keys = { "Key", "Key2", "Key3" }, names = { "KeyDoor", "Door2", "Door3" };
        for (int i = 0; i < 3; i++)
        {
            // Key i stands at x = 3 + 2i on the ground, and its door sits directly above it at y =
            // 4, in the same column.
            Box(keys[i], keys[i], 3 + 2 * i, 0.5f, 0.5f, 0.5f);
            doors[i] = Box(names[i], "Untagged", 3 + 2 * i, 4, 1, 2);
        }
        doors[0].AddComponent<KeyDoor>();
        doors[1].AddComponent<Door2>();
        doors[2].AddComponent<Door3>();
        Box("Boost", "Boost", 9, 0.5f, 0.5f, 0.5f);
        Box("Collectable", "Collectable", 11, 0.5f, 0.5f, 0.5f);

        spike = Box("Spike", "DamagePlayer", 13, 0.25f, 0.5f, 0.5f);
        Paint(spike.AddComponent<SpikeScript>());

        spider = Box("Spider", "Untagged", 22, 0.5f, 1, 1);
        Paint(spider.AddComponent<SpiderScript>());
        var shoot = spider.AddComponent<SpiderShoot>();
        shoot.zone = spider.transform;
        shoot.area = 6;
        shoot.shootingTime = 1;
        shoot.shootingPower = 6;
        // Like the seeds, the spider's bullet is a template kept out of the scene, with the same
        // 0.2 by 0.2 box.
        shoot.bullet = Box("SpiderBullet", "DamagePlayer", 0, 0, 0.2f, 0.2f, false);
        shoot.bullet.AddComponent<Rigidbody2D>();
        spider.AddComponent<SpiderDetect>();

        Box("Pit", "InstantDeath", 28, 0.5f, 2, 1);
    }

    /// <summary>
    /// x and y give the box's centre, width and height its full size; with inScene false the object
    /// is built but not added to Engine.scene.
    /// </summary>
    static GameObject Box(string name, string tag, float x, float y, float width, float height, bool inScene = true)
    {
        var box = new GameObject(name, inScene) { tag = tag };
        box.transform.position = new Vector3(x, y);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }

    static GameObject Seed(string tag)
    {
        // The tag doubles as the name, so copies of the template can be counted by name in the
        // scene.
        var seed = Box(tag, tag, 0, 0, 0.2f, 0.2f, false);
        seed.AddComponent<Rigidbody2D>();
        seed.AddComponent<SpecialBullet>().bulletSpeed = 10;
        return seed;
    }

    /// <summary>Gives the script's object a renderer and sets its two [SerializeField] colours, as a scene does.</summary>
    static T Paint<T>(T script) where T : Component
    {
        // The new renderer's material starts white; the scripts switch it to Red or Green.
        script.gameObject.AddComponent<Renderer>();
        var flags = BindingFlags.Instance | BindingFlags.NonPublic;
        typeof(T).GetField("color1ToTurnTo", flags).SetValue(script, Red);
        typeof(T).GetField("color2ToTurnTo", flags).SetValue(script, Green);
        return script;
    }
}
