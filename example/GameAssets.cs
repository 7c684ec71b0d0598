// The start, which does Unity's part: the project's prefabs and ScriptableObject assets, with placeholder art and sounds.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using static Build;

public class GameAssets
{
    /// <summary>
    /// These lists are filled once, by the constructor. Scenes copies Characters and Weapons into
    /// each GameManager.
    /// </summary>
    public readonly List<Characters> Characters = new List<Characters>();
    public readonly List<Weapons> Weapons = new List<Weapons>();
    public readonly List<PowerupEffect> Effects = new List<PowerupEffect>();
    public readonly List<Loot> Loot = new List<Loot>();           // coin, heal, shield, then a powerup per effect
    public List<Loot> ShopLoot;                                    // the powerups
    public GameObject Explosion, Coin, Heal, Shield, Chest, Portal, ShopItem, Message, InventoryItem;
    public GameObject HomingBullet, EnemyBullet, BossBullet, BossBulletFast, Chaser, Turret;
    public GameObject[] Bosses;
    public GameObject StartRoom, FinalUp, FinalDown, FinalLeft, FinalRight;
    public readonly List<GameObject> Rooms = new List<GameObject>();
    /// <summary>
    /// These two mixers are handed to both the main-menu options and the in-level options, so both
    /// scenes work on the same mixer objects.
    /// </summary>
    public readonly AudioMixer MusicMixer = new AudioMixer(), SfxMixer = new AudioMixer();
    /// <summary>
    /// Tracks keeps this order, except that it moves the requested track to the front.
    /// </summary>
    public static readonly string[] TrackNames = { "MainMenu", "Level1", "Level2", "Level3" };

    /// <summary>
    /// The building order follows the references. Explosion comes before the bombs, bullets and
    /// enemies that point to it. Coin and every Loot entry come before Bag copies the list into the
    /// chest and enemy bags. Bullets come before weapons and shooters. BossBullet, BossBulletFast,
    /// Chest and Portal come before the bosses.
    /// </summary>
    public GameAssets()
    {
        Explosion = Prefab("Explosion");
        Explosion.Art("Explosion");
        Explosion.Add<Animator>();

        // Each pickup is a trigger circle of radius 0.4 on layer Loot. In Game's collision matrix,
        // Loot touches only Player and PlayerInvulnerable.
        Coin = Pickup<Coin>("Coin");
        Heal = Pickup<Heal>("Heal");
        Shield = Pickup<Shield>("Shield");
        // The drop chances are 100 for the coin, 50 for heal and shield, and 25 for every powerup
        // added below.
        Loot.Add(MakeLoot("Coin", "A coin for the shop", 100, Coin));
        Loot.Add(MakeLoot("Heal", "Restores 20 health", 50, Heal));
        Loot.Add(MakeLoot("Shield", "Restores 20 defense", 50, Shield));

        // Effect appends to Effects in call order, and that order becomes the order of the powerup
        // loot. Only these first two effects get a powerupSfx.
        Effect<BombDelayBuff>("Quick Fuse", "Bombs explode sooner").powerupSfx = Clip("powerup");
        Effect<BombRadiusBuff>("Big Bomb", "Bigger bomb blasts").powerupSfx = Clip("powerup");
        Effect<DamageBuff>("Damage Up", "More bullet damage");
        Effect<DashCooldownBuff>("Quick Dash", "Dash recharges sooner");
        Effect<DashDurationBuff>("Long Dash", "Dash lasts longer");
        Effect<FireRateBuff>("Fire Rate Up", "Shoot faster");
        Effect<HealthBuff>("Heal", "Restores 20 health");
        Effect<HealthPowerup>("Max Health Up", "+25 max health");
        Effect<ShieldBuff>("Shield", "Restores 20 defense");
        Effect<ShieldPowerup>("Max Defense Up", "+25 max defense");
        Effect<SpeedBuff>("Speed Up", "Move faster");
        // Each effect gets a Powerup pickup named after the effect's asset name, which is its type
        // name (for example "SpeedBuff"). The loot entry takes the display name instead (for
        // example "Speed Up").
        foreach (PowerupEffect e in Effects)
        {
            var p = Pickup<Powerup>(e.name);
            p.GetComponent<Powerup>().powerupEffect = e;
            // The pickup's sprite is the one Art put on its renderer inside Pickup.
            p.GetComponent<Powerup>().powerupSprite = p.GetComponent<SpriteRenderer>().sprite;
            Loot.Add(MakeLoot(e.powerupName, e.powerupDescription, 25, p));
        }
        // Skipping three entries drops the coin, heal and shield, which were added first, so the
        // shop list holds only the 11 powerups. Adding any loot before them would shift this cut.
        ShopLoot = Loot.Skip(3).ToList();

        // The shop item has no tag, is on layer Loot, and has a 1 x 1 trigger box.
        ShopItem = Prefab("ShopItem", null, "Loot");
        ShopItem.Art("ShopItem");
        ShopItem.Box(1, 1, true);
        var item = ShopItem.Add<ShopItem>();
        item.buySfx = Clip("buy"); item.noCoinsSfx = Clip("no_coins");

        Chest = Prefab("Chest", null, "Loot");
        Chest.Art("Chest");
        Chest.Add<Animator>();
        Chest.Box(1, 1, true);
        // Loot from the chest appears one unit below it.
        Chest.Add<LootChest>().lootSpawnOffset = new Vector3(0, -1, 0);
        // Bag copies Loot as it stands at this point, so the chest can drop any of the 14 entries,
        // up to 3 at once.
        Bag(Chest, 3);

        Portal = Prefab("Portal", null, "Loot");
        Portal.Art("Portal");
        Portal.Circle(0.6f, true);
        Portal.Add<Portal>();
        Portal.Add<FloatingEffect>().Set("amplitude", 0.1f);

        Message = Prefab("Message");
        Message.Add<Text>();
        InventoryItem = Prefab("InventoryItem");
        InventoryItem.Add<Image>();

        // Each weapon gets its own bullet prefab. The Blaster fires piercing bullets at speed 10
        // every 0.2; the Launcher fires non-piercing rockets at speed 8 every 0.5.
        Weapons.Add(Weapon("Blaster", PlayerBullet("Bullet", true, 10), 0.2f));
        Weapons.Add(Weapon("Launcher", PlayerBullet("Rocket", false, 8), 0.5f));
        // The arguments are health, defense and speed: the Knight gets 100, 50 and 5, and the
        // Rogue gets 80, 30 and 6.
        Characters.Add(Character("Knight", 100, 50, 5));
        Characters.Add(Character("Rogue", 80, 30, 6));

        HomingBullet = EnemyShot("HomingBullet");
        HomingBullet.Add<HomingBullet>().Set("speed", 3f).Set("bulletDamage", 10).Set("destroyTime", 4f);
        EnemyBullet = EnemyShot("EnemyBullet");
        var gp = EnemyBullet.Add<GenericProjectile>();
        // The turret's straight shot has speed 5 and a bulletLife of 2, and deals 10 damage.
        gp.speed = 5; gp.bulletLife = 2;
        gp.Set("bulletDamage", 10);
        BossBullet = EnemyShot("BossBullet");
        var bb = BossBullet.Add<BossBullet>();
        // BossBullet moves at speed 4 with 10 damage and a life of 3. The fast variant moves at 7
        // with 5 damage and a life of 2.
        bb.speed = 4; bb.bulletDamage = 10; bb.bulletLife = 3;
        BossBulletFast = EnemyShot("BossBulletFast");
        bb = BossBulletFast.Add<BossBullet>();
        bb.speed = 7; bb.bulletDamage = 5; bb.bulletLife = 2;

        Chaser = Enemy("Chaser");
        var fp = Chaser.Add<FollowPlayer>();
        // The chaser fires homing bullets from a child spawn point placed at its own origin.
        fp.speed = 2; fp.lineOfSight = 8; fp.shootingRange = 3; fp.fireRate = 1.5f; fp.bullet = HomingBullet;
        fp.bulletParent = Go("BulletSpawn", Chaser.transform).transform;

        Turret = Enemy("Turret");
        var ds = Turret.Add<DetectAndShoot>();
        ds.fireRate = 1.5f; ds.lineOfSight = 8; ds.shootingRange = 6; ds.bullet = EnemyBullet;
        ds.bulletDirections = new[] { Vector2.right, Vector2.left, Vector2.up, Vector2.down };
        // Index i pairs spawner i with direction i, placed 0.6 units along it. BulletSpawn1 sits
        // at (0.6, 0), BulletSpawn2 at (-0.6, 0), BulletSpawn3 at (0, 0.6) and BulletSpawn4 at (0,
        // -0.6).
        ds.bulletSpawns = ds.bulletDirections.Select((d, i) => Go("BulletSpawn" + (i + 1), Turret.transform, d.x * 0.6f, d.y * 0.6f).transform).ToArray();

        // Bosses[n - 1] is the boss for level n. The three differ only in their script type and in
        // n.
        Bosses = new[] { Boss<Boss1>(1), Boss<Boss2>(2), Boss<Boss3>(3) };

        // The flags go top, bottom, left, right. The start room and "Room" open on all four sides,
        // and each final room opens on one side only.
        StartRoom = Room("StartRoom", true, true, true, true);
        Rooms.Add(Room("Room", true, true, true, true));
        Rooms.Add(Room("RoomTB", true, true, false, false));
        Rooms.Add(Room("RoomLR", false, false, true, true));
        Rooms.Add(Room("RoomTR", true, false, false, true));
        Rooms.Add(Room("RoomBL", false, true, true, false));
        FinalUp = Room("FinalRoomUp", true, false, false, false);
        FinalDown = Room("FinalRoomDown", false, true, false, false);
        FinalLeft = Room("FinalRoomLeft", false, false, true, false);
        FinalRight = Room("FinalRoomRight", false, false, false, true);
    }

    /// <summary>
    /// OrderBy puts false before true and keeps ties in their order, so only the chosen track
    /// moves. Tracks("Level2") gives Level2, MainMenu, Level1, Level3. A name that isn't in
    /// TrackNames leaves the order unchanged.
    /// </summary>
    public MusicTrack[] Tracks(string first) =>
        TrackNames.OrderBy(n => n != first).Select(n => new MusicTrack { trackName = n, clip = Clip(n) }).ToArray();

    /// <summary>
    /// One name serves as both the asset name and lootName. The sprite is read from the prefab's
    /// SpriteRenderer, which every caller's prefab has from Pickup's Art call.
    /// </summary>
    static Loot MakeLoot(string name, string description, int dropChance, GameObject prefab)
    {
        var l = ScriptableObject.CreateInstance<Loot>();
        l.name = name; l.lootName = name; l.lootDescription = description; l.dropChance = dropChance; l.lootPrefab = prefab;
        l.lootSprite = prefab.GetComponent<SpriteRenderer>().sprite;
        return l;
    }

    /// <summary>
    /// The asset is named after its type, while name and description are the text shown to the
    /// player. The effect is returned so that a caller can set its powerupSfx.
    /// </summary>
    T Effect<T>(string name, string description) where T : PowerupEffect
    {
        var e = ScriptableObject.CreateInstance<T>();
        e.name = typeof(T).Name; e.powerupName = name; e.powerupDescription = description;
        Effects.Add(e);
        return e;
    }

    static GameObject Pickup<T>(string name) where T : Component
    {
        var go = Prefab(name, null, "Loot");
        go.Art(name);
        go.Circle(0.4f, true);
        go.Add<T>();
        return go;
    }

    /// <summary>
    /// Each bag gets its own copy of Loot, so later changes to a bag's list don't reach the shared
    /// list or the other bags.
    /// </summary>
    void Bag(GameObject go, int max)
    {
        var bag = go.Add<LootBag>();
        bag.lootList = new List<Loot>(Loot); bag.maxItemsToDrop = max; bag.droppedItemPrefab = Coin;
    }

    /// <summary>
    /// The flash drives the renderer it is given, which is the one Art created, and lasts 0.1.
    /// </summary>
    static FlashEffect Flash(GameObject go, SpriteRenderer sr)
    {
        var f = go.Add<FlashEffect>();
        f.spriteRenderer = sr;
        f.Set("duration", 0.1f);
        return f;
    }

    /// <summary>
    /// A new bomb prefab is built on each call, so every character gets its own. Its blast radius
    /// is 3, it goes off after a delay of 2, and the explosion effect shows for 0.5.
    /// </summary>
    GameObject Bomb()
    {
        var go = Prefab("Bomb");
        go.Art("Bomb");
        var b = go.Add<PlayerBomb>();
        b.explosionEffectPrefab = Explosion; b.explosionRadius = 3; b.delay = 2; b.explosionEffectDuration = 0.5f;
        b.explosionSfx = Clip("explosion"); b.powerupSfx = Clip("powerup");
        return go;
    }

    Characters Character(string name, int health, int defense, float speed)
    {
        // The character is tagged and layered "Player". Its circle collider is solid, not a
        // trigger.
        var go = Prefab(name, "Player", "Player");
        var sr = go.Art(name);
        go.Add<Animator>();
        var trail = go.Add<TrailRenderer>();
        // The trail starts off, and PlayerController receives it through Set("tr").
        trail.emitting = false;
        go.Body();
        go.Circle(0.4f);
        var flash = Flash(go, sr);
        var pc = go.Add<PlayerController>();
        // Every character starts with 3 bombs, a dash lasting 0.3 and a dash cooldown of 1.
        pc.name = name; pc.speed = speed; pc.bombs = 3; pc.dashDuration = 0.3f; pc.dashCooldown = 1;
        pc.steps = Clip("steps"); pc.dashSfx = Clip("dash"); pc.coinSfx = Clip("coin"); pc.powerupSfx = Clip("powerup");
        // Bombs are dropped from a point half a unit below the character.
        pc.bombPrefab = Bomb(); pc.dropPoint = Go("DropPoint", go.transform, 0, -0.5f).transform;
        pc.Set("tr", trail);
        var ph = go.Add<PlayerHealth>();
        ph.maxHealth = health; ph.maxDefense = defense;
        ph.Set("flashEffect", flash).Set("damageFlashEffect", Mat("DamageFlash"))
          .Set("healFlashEffect", Mat("HealFlash")).Set("shieldFlashEffect", Mat("ShieldFlash"));
        ph.healSfx = Clip("heal"); ph.shieldSfx = Clip("shield"); ph.damageSfx = Clip("hurt"); ph.deathSfx = Clip("death");
        ph.powerupSfx = Clip("powerup");
        go.Add<ChangeRooms>();
        go.Add<Inventory>();
        go.Add<PlayerUpgrades>();

        // The Characters asset repeats the prefab's health, defense and speed and its sprite for
        // the menus, alongside the playable prefab.
        var c = ScriptableObject.CreateInstance<Characters>();
        ((Object)c).name = name;
        c.name = name; c.playableCharacter = go; c.image = sr.sprite; c.health = health; c.defense = defense;
        c.speed = speed;
        return c;
    }

    GameObject PlayerBullet(string name, bool piercing, float speed)
    {
        // Player bullets go on layer PlayerBullets, which the matrix lets touch only Enemies and
        // Walls.
        var go = Prefab(name, null, "PlayerBullets");
        go.Art(name);
        go.Body();
        go.Circle(0.15f, true);
        var b = go.Add<Bullet>();
        // Every player bullet deals 20 damage and lasts 3. Piercing bullets explode with radius
        // 0.5 and the others with 1.5.
        b.name = name; b.speed = speed; b.bulletDamage = 20; b.lifetime = 3; b.isPiercing = piercing;
        b.explosionRadius = piercing ? 0.5f : 1.5f; b.explosionEffectDuration = 0.5f; b.explosionEffectPrefab = Explosion;
        b.explosionSfx = Clip("explosion");
        return go;
    }

    static Weapons Weapon(string name, GameObject bullet, float fireRate)
    {
        var go = Prefab(name, "Weapon");
        var sr = go.Art(name);
        var w = go.Add<PlayerWeapon1>();
        w.name = name; w.fireRate = fireRate; w.damage = bullet.GetComponent<Bullet>().bulletDamage; w.bulletPrefab = bullet;
        // The single spawner sits 0.6 units to the weapon's right.
        w.spawners = new[] { Go("Spawner", go.transform, 0.6f, 0).transform };
        // Only a weapon named "Launcher" gets the rocket sound; every other weapon gets the shot
        // sound.
        w.shotSound = Clip(name == "Launcher" ? "rocket" : "shot"); w.powerupSfx = Clip("powerup");
        go.Add<WeaponUpgrades>();

        // The Weapons asset carries the same name, sprite, damage, fire rate and bullet speed for
        // the menus. Its damage is the bullet's 20.
        var a = ScriptableObject.CreateInstance<Weapons>();
        ((Object)a).name = name;
        a.name = name; a.playableWeapon = go; a.image = sr.sprite; a.damage = w.damage; a.fireRate = fireRate;
        a.bulletSpeed = bullet.GetComponent<Bullet>().speed;
        return a;
    }

    static GameObject EnemyShot(string name)
    {
        // Enemy bullets are tagged "Enemy Bullet" and put on layer EnemyBullets. Unlike player
        // bullets, their circle is solid rather than a trigger.
        var go = Prefab(name, "Enemy Bullet", "EnemyBullets");
        go.Art(name);
        go.Body();
        go.Circle(0.15f);
        return go;
    }

    GameObject Enemy(string name)
    {
        // Every enemy has 40 health, a solid 1 x 1 box on layer Enemies, and a health bar 0.8
        // units above it.
        var go = Prefab(name, null, "Enemies");
        var sr = go.Art(name);
        go.Add<Animator>();
        go.Box(1, 1);
        var flash = Flash(go, sr);
        var bar = Go("FloatingHealthBar", go.transform, 0, 0.8f);
        var slider = bar.Add<Slider>();
        bar.Add<FloatingHealthBar>().Set("slider", slider).Set("target", go.transform).Set("offset", new Vector3(0, 0.8f, 0));
        var h = go.Add<EnemyHealth>();
        h.maxHealth = 40;
        h.Set("flashEffect", flash).Set("damageFlashEffect", Mat("DamageFlash"));
        h.explosionRadius = 1.5f; h.explosionEffectDuration = 0.5f; h.takeDamageSfx = Clip("enemy_hit");
        h.explosionSfx = Clip("explosion"); h.explosionEffectPrefab = Explosion;
        // The bag drops at most one item, drawn from all 14 loot entries.
        Bag(go, 1);
        return go;
    }

    // A boss (named "Boss") with four spawners: attack 1 fires all four diagonally, 2 spins two, 3 mixes.
    GameObject Boss<T>(int n) where T : MonoBehaviour
    {
        var go = Prefab("Boss", null, "Enemies");
        var sr = go.Art("Boss" + n);
        var anim = go.Add<Animator>();
        go.Box(2, 2);
        var flash = Flash(go, sr);
        var sp = new BossBulletSpawner[4];
        for (int i = 0; i < 4; i++)
        {
            var s = Go("Spawner" + (i + 1), go.transform);
            // The spawners start pointing at 0, 90, 180 and 270 degrees, each firing straight
            // BossBullets every 0.6.
            s.transform.localRotation = Quaternion.Euler(0, 0, 90 * i);
            sp[i] = s.Add<BossBulletSpawner>();
            sp[i].SetSpawnerType(BossBulletSpawner.SpawnerType.Straight);
            sp[i].SetFiringRate(0.6f);
            sp[i].SetBullet(BossBullet);
        }
        var h = go.Add<BossHealth>();
        // Boss health grows by 20 per level: 120, 140 and 160 for n = 1, 2 and 3.
        h.maxHealth = 100 + 20 * n;
        h.Set("flashEffect", flash).Set("damageFlashEffect", Mat("DamageFlash"));
        h.takeDamageSfx = Clip("boss_hit"); h.skillPointSfx = Clip("skill_point"); h.finalChest = Chest;
        h.endPortal = Portal; h.spawnPoint = Go("ChestSpawn", go.transform, 0, -2).transform;
        // Attack 1 sends all four spawners to 45, 135, 225 and 315 degrees at rate 0.5. Attack 2
        // spins Spawner1 and Spawner3 from 0 and 180 degrees with fast bullets at rate 0.3. Attack
        // 3 sets Spawner2 and Spawner4 to 90 and 270 degrees at rate 0.4, one straight with normal
        // bullets and one spinning with fast bullets.
        const BossBulletSpawner.SpawnerType St = BossBulletSpawner.SpawnerType.Straight, Sp = BossBulletSpawner.SpawnerType.Spin;
        go.Add<T>().Set("animator", anim).Set("allSpawners", sp)
            .Set("spawnersAttack1", sp).Set("newAngles1", new[] { 45f, 135f, 225f, 315f }).Set("newRates1", new[] { 0.5f, 0.5f, 0.5f, 0.5f })
            .Set("newSpawnerTypes1", new[] { St, St, St, St }).Set("newBullets1", new[] { BossBullet, BossBullet, BossBullet, BossBullet })
            .Set("spawnersAttack2", new[] { sp[0], sp[2] }).Set("newAngles2", new[] { 0f, 180f }).Set("newRates2", new[] { 0.3f, 0.3f })
            .Set("newSpawnerTypes2", new[] { Sp, Sp }).Set("newBullets2", new[] { BossBulletFast, BossBulletFast })
            .Set("spawnersAttack3", new[] { sp[1], sp[3] }).Set("newAngles3", new[] { 90f, 270f }).Set("newRates3", new[] { 0.4f, 0.4f })
            .Set("newSpawnerTypes3", new[] { St, Sp }).Set("newBullets3", new[] { BossBullet, BossBulletFast });
        return go;
    }

    // A dungeon room (24 x 10) with a door object on each side.
    static GameObject Room(string name, bool top, bool bottom, bool left, bool right)
    {
        // All four door objects are built whatever the flags say; the flags are stored separately
        // on Room. The doors sit at half the room size: (0, ±5) and (±12, 0).
        var go = Prefab(name);
        go.Art("Floor");
        var r = go.Add<Room>();
        r.hasTopDoor = top; r.hasBottomDoor = bottom; r.hasLeftDoor = left; r.hasRightDoor = right;
        GameObject Door(string n, float x, float y) { var d = Go(n, go.transform, x, y); d.Art("Door"); return d; }
        r.doorTopObj = Door("DoorTop", 0, 5); r.doorBottomObj = Door("DoorBottom", 0, -5);
        r.doorLeftObj = Door("DoorLeft", -12, 0); r.doorRightObj = Door("DoorRight", 12, 0);
        return go;
    }
}
