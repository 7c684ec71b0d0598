/*
 * Plays the levels through GameTest's command runner and checks both the printed text and the
 * components behind it. Each test starts scene "1", StartMenu or Dungeon, moves the player with
 * Put or the axis commands, then asserts on the output and on objects reached through the static
 * helpers. PlayLevel reaches levels "2" and "3" by first starting level "1". Rooms keys every Room
 * by position, and Doors pairs each door with the grid offset of the room it should lead to: 26
 * across, 12 up or down. Two tests walk that grid.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The levels, played through the start's scenes, then the rules they rest on.
public class LevelTests : GameTest
{
    static GameObject Player => GameObject.FindWithTag("Player");
    static PlayerHealth Health => Find<PlayerHealth>();
    static PlayerController Controller => Find<PlayerController>();
    static string Scene => SceneManager.GetActiveScene().name;
    static void Put(float x, float y) => Player.transform.position = new Vector3(x, y, 0);
    /// <summary>
    /// Spawns at z 0 with no rotation, in the same plane as the player that Put moves.
    /// </summary>
    static GameObject Spawn(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    /// <summary>
    /// Counts only active objects whose name matches exactly, so a deactivated door or a destroyed
    /// clone adds nothing.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.activeInHierarchy && t.name == name);
    static EnemyHealth Enemy(string name) => GameObject.Find(name).GetComponent<EnemyHealth>();

    // A run carried from level "1" into level n, as the portal does.
    string PlayLevel(string n, params string[] commands)
    {
        Play("1", "wait 0.1");
        SceneManager.LoadScene(n);
        return Run(commands);
    }

    /// <summary>
    /// ToDictionary throws if two rooms share a position, so overlapping rooms fail the test here
    /// rather than later.
    /// </summary>
    static Dictionary<Vector2, Room> Rooms() => Object.FindObjectsOfType<Room>().ToDictionary(r => (Vector2)r.transform.position);

    static (bool open, GameObject door, Vector2 to)[] Doors(Room r) => new[] { (r.hasTopDoor, r.doorTopObj, new Vector2(0, 12)),
        (r.hasBottomDoor, r.doorBottomObj, new Vector2(0, -12)), (r.hasLeftDoor, r.doorLeftObj, new Vector2(-26, 0)),
        (r.hasRightDoor, r.doorRightObj, new Vector2(26, 0)) };

    // Enters room 2, whose chaser and turret come alive.
    void EnterRoom2() { Put(27, 0); Run("wait 0.1"); }

    // ---- what the player does ----

    [Fact]
    public void MoveAndDash()
    {
        // Holding right for 1 s ends between x 4.5 and 5.5, which fits a base speed of 5 (5
        // units/s × 1 s).
        Play("1", "wait 0.1", "axis Horizontal 1", "wait 1");
        Assert.InRange(Player.transform.position.x, 4.5f, 5.5f);
        string dash = Run("press Space");
        // The dash prints its sound and moves the player onto the PlayerInvulnerable layer for its
        // duration.
        Assert.Equal((true, "PlayerInvulnerable"), (dash.Contains("Sound: dash"), LayerMask.LayerToName(Player.layer)));
        // a speed power-up taken mid-dash raises the base speed, not the dash's
        Spawn(Game.Assets.Loot.Single(l => l.lootName == "Speed Up").lootPrefab, Player.transform.position.x, 0);
        Run("wait 0.4");
        // 5 × 1.5 = 7.5: the power-up's multiplier lands on the base speed even though it was
        // picked up while the dash's speed was in force.
        Assert.Equal(5 * 1.5f, Controller.speed);
        // the dash is over, and cooling down
        Assert.Equal((false, "Player"), (Run("press Space").Contains("Sound: dash"), LayerMask.LayerToName(Player.layer)));
        // The camera's x matches the player's to 2 decimals, so it has followed the whole move.
        Assert.Equal(Player.transform.position.x, Camera.main.transform.position.x, 2);
    }

    [Fact]
    public void AimAndShootARocket()
    {
        Play("1");
        PlayerPrefs.SetInt("WeaponIndex", 1);
        Run("wait 0.6");
        EnterRoom2();
        // After entering room 2, the screen point (1160, 740) aims at the chaser. Within 0.3 s the
        // rocket has fired and exploded.
        string shot = Run("mouse 1160 740", "mouse down", "mouse up", "wait 0.3");
        Assert.Contains("Sound: rocket", shot);
        Assert.Contains("Sound: explosion", shot);
        // One rocket leaves the chaser at 20 health, and the rocket itself is gone after its
        // explosion.
        Assert.Equal(20, Enemy("Chaser").currentHealth);
        Assert.Equal(0, Count("Rocket(Clone)"));
    }

    [Fact]
    public void BombClearsEnemyBulletsInItsRadius()
    {
        // E drops a bomb near the origin. The bullets are spawned 1.9 s later, so they are in
        // place when it goes off within the next 0.2 s.
        Play("1", "wait 0.1", "press E", "wait 1.9");
        var near = Spawn(Game.Assets.EnemyBullet, 1.5f, -0.5f);
        var far = Spawn(Game.Assets.EnemyBullet, -10, -0.5f);
        string o = Run("wait 0.2", "show");
        // One bomb spent leaves the counter at 2.
        Assert.Contains("Bombs:  2", o);
        Assert.Contains("Sound: explosion", o);
        // The bullet about 1.6 units from the bomb is destroyed, and Unity's == reports a
        // destroyed object as null. The bullet 10 units away survives.
        Assert.True(near == null);
        Assert.False(far == null);
    }

    [Fact]
    public void EnemiesShootThePlayer()
    {
        // with enemies and their bullets left to the bullets' own IgnoreLayerCollision, as they spawn inside the enemy
        Play("1");
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Enemies"), LayerMask.NameToLayer("EnemyBullets"), false);
        // Walking right for 5.4 s enters room 2. Standing still for 2 s leaves the player in the
        // enemies' fire.
        string o = Run("axis Horizontal 1", "wait 5.4", "axis Horizontal 0", "wait 2", "show");
        Assert.Contains("Sound: hurt", o);
        // Defense starts at 50 (see DefenseIsTakenBeforeHealth), so anything below 50 proves at
        // least one hit. The UI text must show the same value.
        Assert.InRange(Health.currentDefense, 0, 49);
        Assert.Contains("DefenseText:  " + Health.currentDefense, o);
    }

    [Fact]
    public void KillAnEnemy()
    {
        Play("1", "wait 0.6");
        EnterRoom2();
        // Holding the button for 0.5 s keeps firing at the chaser. The look listing shows the
        // explosion left where it died.
        string o = Run("mouse 1160 740", "mouse down", "wait 0.5", "mouse up", "look");
        Assert.Null(GameObject.Find("Chaser"));
        Assert.Contains("Sound: explosion", o);
        Assert.Contains("Explosion(Clone)", o);
        // Room 2 holds two enemies, the chaser and the turret, so one remains.
        Assert.Equal(1, Level.EnemyCount);
    }

    [Fact]
    public void RoomLocksWhenEntered()
    {
        // Before room 2 is entered, no left door is active in the listing.
        Assert.DoesNotContain("DoorLeft", Play("1", "wait 0.1", "look"));
        string o = Run("axis Horizontal 1", "wait 5.4", "look");
        // Once the player is inside room 2, its left door at (14, 0) appears, and the two enemies
        // are counted.
        Assert.Contains("DoorLeft (14, 0)", o);
        Assert.Equal(2, PlayerController.CurrentRoom.RoomNumber);
        Assert.Equal(2, Level.EnemyCount);
    }

    [Fact]
    public void PickUpLoot()
    {
        Play("1", "wait 0.1");
        var loot = Game.Assets.Loot;
        // Every loot prefab is laid out 0.5 apart from x 1, along the path the player then walks
        // for 1.5 s.
        for (int i = 0; i < loot.Count; i++) Spawn(loot[i].lootPrefab, 1 + 0.5f * i, 0);
        string o = Run("axis Horizontal 1", "wait 1.5", "show");
        Assert.Equal(1, Controller.coins);
        // Nine items reach the inventory. Max health goes 100 → 125 and max defense 50 → 75, each
        // +25.
        Assert.Equal(9, Player.GetComponent<Inventory>().collectedItems.Count);
        Assert.Equal((125, 75), (Health.maxHealth, Health.maxDefense));
        Assert.Contains("Max Health Up  |  +25 max health", o);
    }

    [Fact]
    public void OpenTheChest()
    {
        Play("1", "wait 0.1");
        // (-6, 2) puts the player on room "1"'s chest, and one frame of contact opens it.
        Put(-6, 2);
        string o = Run("wait 0.1");
        Assert.Contains("Log: total Dropped items:", o);
        // After opening, the chest's collider is switched off. A dropped item sits as a child of
        // room "1" at y 1.
        Assert.False(GameObject.Find("Chest").GetComponent<Collider2D>().enabled);
        Assert.Contains(GameObject.Find("1").transform.Cast<Transform>(), t => t.position.y == 1);
    }

    [Fact]
    public void BuyInTheShop()
    {
        // the coins are earned along the row at the bottom of room "1"
        Play("1", "wait 0.1");
        // Walking right for 4 s from (-10, -4) picks up the row of coins, which comes to 20.
        Put(-10, -4);
        Run("axis Horizontal 1", "wait 4", "axis Horizontal 0");
        Assert.Equal(20, Controller.coins);
        // (6, 3) stands on the shop item at x 6, whose price and prompt the show listing then
        // prints.
        Put(6, 3);
        string o = Run("wait 0.1", "show");
        var item = Object.FindObjectsOfType<ShopItem>().Single(s => s.transform.position.x == 6);
        Assert.Contains("Price: " + item.price + " coins  |  Press F to buy", o);
        o = Run("press F", "wait 0.1");
        Assert.Contains("Sound: buy", o);
        Assert.Equal(20 - item.price, Controller.coins);
        // The shop starts with three items (see ShopRefusesWithoutEnoughCoins), so one bought
        // leaves two.
        Assert.Equal(2, Object.FindObjectsOfType<ShopItem>().Length);
    }

    [Fact]
    public void FightABoss()
    {
        Play("1", "wait 0.1");
        // x 44 is inside the boss room. After 3 s the boss bar and portrait are full and the first
        // attack has fired bullets.
        Put(44, 0);
        string o = Run("wait 3", "show", "look");
        Assert.Contains("BossImage: fill 1 [Boss1]", o);
        Assert.Contains("BossHealthBar: fill 1", o);
        Assert.Contains("Log: Ataque 1 iniciado", o);
        Assert.Contains("BossBullet(Clone)", o);
    }

    [Fact]
    public void SecondBossBeginsItsCircleWhereItStands()
    {
        PlayLevel("2", "wait 0.1");
        // Stepping into the boss room wakes the boss. The player then leaves, so the boss moves on
        // its own.
        Put(44, 0);
        Run("wait 0.1");
        Put(0, 0);
        Run("wait 9.2");
        Assert.Contains("Log: Ataque 2 iniciado", Output);
        // After 9.2 s the second attack has begun, with the boss still between x 51 and 53: the
        // circle starts from where the boss stands.
        Assert.InRange(GameObject.Find("Boss").transform.position.x, 51, 53);
    }

    [Fact]
    public void KillABoss()
    {
        Play("1", "wait 0.6");
        // (48, 0) is close to the boss. The screen point (1060, 520) aims at it, and 1.5 s of fire
        // kills it.
        Put(48, 0);
        string o = Run("wait 0.1", "mouse 1060 520", "mouse down", "wait 1.5", "mouse up", "show");
        Assert.Contains("+1 skillpoint for Knight  |  +1 skillpoint for Blaster", o);
        // Each skill point is saved in PlayerPrefs under "<name>_SkillPoints", one for the Knight
        // and one for the Blaster.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Knight_SkillPoints"), PlayerPrefs.GetInt("Blaster_SkillPoints")));
        Assert.NotNull(GameObject.Find("Portal(Clone)"));
        Assert.True(PlayerController.CurrentRoom.Cleared);
    }

    [Fact]
    public void NextLevelThroughThePortal()
    {
        Play("1", "wait 0.1");
        // The portal sits 2 units ahead, so 0.4 s of walking right puts the player on it.
        Spawn(Game.Assets.Portal, 2, 0);
        string o = Run("axis Horizontal 1", "wait 0.4", "axis Horizontal 0", "show");
        Assert.Contains("Press F to enter the next level", o);
        Assert.Contains("LoadingText: Loading...", Run("press F", "show"));
        // The next level's music starts within 6.1 s of pressing F. Scene "2" then has the player
        // back at the origin.
        Assert.Contains("Sound: Level2", Run("wait 6.1"));
        Assert.Equal(("2", Vector3.zero), (Scene, Player.transform.position));
    }

    [Fact]
    public void PauseAndRestart()
    {
        string o = Play("1", "wait 0.1", "press Escape", "show");
        Assert.Contains("Stats: Player stats |   | Health: 100/100", o);
        // Pausing stops both game time and the music, and Resume brings both back.
        Assert.Equal((0f, false), (Time.timeScale, MusicManager.Instance.musicSource.isPlaying));
        Run("click Resume");
        Assert.Equal((1f, true), (Time.timeScale, MusicManager.Instance.musicSource.isPlaying));
        // Coins set to 5 show that Restart resets them. The 4.1 s wait covers the reload of level
        // "1".
        Controller.coins = 5;
        Run("press Escape", "click Restart", "wait 4.1");
        Assert.Equal(("1", 0), (Scene, Controller.coins));
    }

    [Fact]
    public void GameOverAndRestart()
    {
        // 10 s in the start menu, then a run that dies in level "2": the play time counts from Play
        Play("StartMenu", "wait 10", "click Play", "wait 2.1");
        // The same portal route as NextLevelThroughThePortal brings the run into level "2".
        Spawn(Game.Assets.Portal, 2, 0);
        Run("axis Horizontal 1", "wait 0.4", "axis Horizontal 0", "press F", "wait 6.1");
        Assert.Equal("2", Scene);
        // TakeDamage is called outside Run, so what it prints appears only in Output. That is why
        // Output is joined to the show text.
        Health.TakeDamage(1000);
        string o = Output + Run("show");
        Assert.Contains("Sound: death", o);
        Assert.Contains("GameOverTime: Total Play Time: 00:00:00", o);
        // Game over freezes time.
        Assert.Equal(0, Time.timeScale);
        // Restarting from game over goes back to level "1" with its music and full health of 100.
        Assert.Contains("Sound: Level1", Run("click GameOverRestart", "wait 4.1"));
        Assert.Equal(("1", 100), (Scene, Health.currentHealth));
    }

    [Fact]
    public void WinAfterTheThirdBoss()
    {
        PlayLevel("3", "wait 0.1");
        Put(44, 0);
        Run("wait 0.1");
        // The third boss is killed at once with 1000 damage, which opens the endgame screen.
        GameObject.Find("Boss").GetComponent<BossHealth>().TakeDamage(1000);
        string o = Run("wait 0.1", "show");
        Assert.Contains("EndgameTitle: You win!", o);
        Assert.Contains("EndgameTime: Total Play Time:", o);
        // EndgameQuit goes back to StartMenu within 2.1 s.
        Run("click EndgameQuit", "wait 2.1");
        Assert.Equal("StartMenu", Scene);
    }

    [Fact]
    public void MusicAndSound()
    {
        Assert.Contains("Sound: Level1", Play("1", "wait 0.1"));
        MusicManager.Instance.PlayMusic("Level3", 0.5f);
        // The switch to Level3 prints nothing in the first 0.4 s but does by 0.6 s, so the 0.5
        // holds the new track back that long.
        Assert.DoesNotContain("Sound: Level3", Run("wait 0.4"));
        Assert.Contains("Sound: Level3", Run("wait 0.2"));
        Run("press Space");
        // The dash sound's pitch is varied, within ±5% of 1.
        Assert.InRange(SoundManager.instance.efxSource.pitch, 0.95f, 1.05f);
    }

    [Fact]
    public void EveryDungeonRoomIsReachableFromTheStart()
    {
        Play("Dungeon", "wait 0.1");
        var at = Rooms();
        var seen = new HashSet<Vector2> { Vector2.zero };
        var todo = new Queue<Vector2>(seen);
        while (todo.Count > 0)
        {
            Vector2 p = todo.Dequeue();
            foreach (var (open, _, to) in Doors(at[p]))
                if (open && at.ContainsKey(p + to) && seen.Add(p + to)) todo.Enqueue(p + to);
        }
        Assert.Equal("StartRoom(Clone)", at[Vector2.zero].name);
        Assert.True(at.Count > 1);
        // Equal counts mean the search from the start room reached every room.
        Assert.Equal(at.Count, seen.Count);
    }

    [Fact]
    public void CameraAndEffectHandlers()
    {
        Play("1", "wait 0.1");
        var cam = Camera.main;
        var follow = cam.GetComponent<CameraFollow>();
        var fade = cam.GetComponent<CameraFade>();
        var ppu = cam.GetComponent<UnityEngine.U2D.PixelPerfectCamera>();
        fade.FadeIn();
        // After 1.1 s the fade is complete (alpha 1) and the size change has set the pixel-perfect
        // camera's assetsPPU to 8. The portal has drifted 0.01 to 0.1 above where it was spawned.
        follow.SetCameraSize(1, 2);
        var portal = Spawn(Game.Assets.Portal, 5, 0);
        Run("wait 1.1");
        Assert.Equal((1.0, 8), (System.Math.Round(fade.fadeCanvasGroup.alpha, 3), ppu.assetsPPU));
        Assert.InRange(portal.transform.position.y, 0.01f, 0.1f);
        fade.FadeOut();
        follow.SetDefaultCameraSize(16);
        // With following off and the camera centred on x 52, the camera stays at 52 while the
        // player walks away. The fade out ends at alpha 0, and the default size gives an assetsPPU
        // of 16.
        follow.SetFollowPlayer(false);
        follow.CenterCamera(new Vector3(52, 0, 0));
        Run("axis Horizontal 1", "wait 1.1");
        Assert.Equal((0.0, 16, 52f), (System.Math.Round(fade.fadeCanvasGroup.alpha, 3), ppu.assetsPPU, cam.transform.position.x));
    }

    // ---- the rules those rest on ----

    [Fact]
    public void DefenseIsTakenBeforeHealth()
    {
        Play("1", "wait 0.1");
        var h = Health;
        // Defense 50 absorbs the first 30 and leaves 20. The second 30 takes those 20 and 10 from
        // health (100 → 90). The third 30 falls wholly on health (90 → 60).
        h.TakeDamage(30);
        Assert.Equal((20, 100), (h.currentDefense, h.currentHealth));
        h.TakeDamage(30);
        Assert.Equal((0, 90), (h.currentDefense, h.currentHealth));
        h.TakeDamage(30);
        Assert.Equal((0, 60), (h.currentDefense, h.currentHealth));
    }

    [Fact]
    public void ShopRefusesWithoutEnoughCoins()
    {
        Play("1", "wait 0.1");
        Put(6, 3);
        Run("wait 0.1");
        var item = Object.FindObjectsOfType<ShopItem>().Single(s => s.transform.position.x == 6);
        // One coin short of the price: the purchase is refused, the coins stay, and all three
        // items remain.
        Controller.coins = item.price - 1;
        string o = Run("press F", "show");
        Assert.Contains("Not enough coins to buy this item", o);
        Assert.Contains("Sound: no_coins", o);
        Assert.Equal(item.price - 1, Controller.coins);
        Assert.Equal(3, Object.FindObjectsOfType<ShopItem>().Length);
        // a shop with fewer loot entries than spots still fills them all
        var go = new GameObject("Shop2");
        // Unity delays Awake and OnEnable on an inactive object until it is activated. So the Shop
        // only sees its spawn points and loot once SetActive(true) runs after they are assigned.
        go.SetActive(false);
        var shop = go.AddComponent<Shop>();
        shop.spawnPoints = new[] { go.transform, go.transform };
        shop.shopItemPrefab = Game.Assets.ShopItem; shop.availableLoot = new[] { Game.Assets.ShopLoot[0] };
        go.SetActive(true);
        // Two spawn points with a single loot entry still give two items, the entry being used
        // twice.
        Assert.Equal(2, go.GetComponentsInChildren<ShopItem>().Length);
    }

    [Fact]
    public void LootDropsByChance()
    {
        Play("1", "wait 0.1");
        EnterRoom2();
        // Builds a Loot asset with a fixed drop chance, from 0 (never) to 100 (always), for the
        // given prefab.
        Loot Make(int chance, GameObject prefab)
        {
            var l = ScriptableObject.CreateInstance<Loot>();
            l.dropChance = chance; l.lootPrefab = prefab;
            return l;
        }
        var never = Make(0, Game.Assets.Heal);
        // The chaser can drop only the chance-0 entry, so its death logs that nothing dropped. The
        // turret adds a chance-100 coin beside it.
        Enemy("Chaser").GetComponent<LootBag>().lootList = new List<Loot> { never };
        Enemy("Turret").GetComponent<LootBag>().lootList = new List<Loot> { never, Make(100, Game.Assets.Coin) };
        Enemy("Chaser").TakeDamage(100);
        // One short wait lets the death and its drops happen.
        Run("wait 0.02");
        Assert.Contains("Log: No loot dropped", Output);
        Enemy("Turret").TakeDamage(100);
        Run("wait 0.02");
        Assert.Equal(0, Count("Heal(Clone)"));
        Assert.Equal(1, Count("Coin(Clone)"));
    }

    [Fact]
    public void DungeonHasItsRoomCountAndConnectedDoors()
    {
        for (int seed = 1; seed <= 6; seed++)
        {
            Play("Dungeon");
            // The seed is set after the scene starts but before its first frame runs, so each of
            // the six seeds generates its own layout.
            Random.InitState(seed);
            Run("wait 0.1");
            var at = Rooms();
            // totalRooms counts the final room: the generator stops the others at totalRooms - 1.
            Assert.Single(at.Values, r => r.name.StartsWith("FinalRoom"));
            Assert.Equal(Find<DungeonGenerator>().totalRooms, at.Count);
            foreach (var (p, r) in at)
                foreach (var (open, door, to) in Doors(r))
                {
                    // Each door object is active exactly when its room's flag says the door is
                    // open.
                    Assert.Equal(open, door.activeSelf);
                    // An open door must lead to a room whose opposite door (offset -to) is open
                    // too, so every passage works from both sides.
                    if (open) Assert.True(at.TryGetValue(p + to, out Room n) && Doors(n).Any(d => d.open && d.to == -to), "seed " + seed + ": " + r.name + " opens to nothing at " + (p + to));
                }
        }
    }

    [Fact]
    public void PortalNeedsThePlayerAndLeadsToTheNextLevel()
    {
        PlayLevel("2", "wait 0.1");
        Spawn(Game.Assets.Portal, 3, 0);
        // Standing on the portal for a frame, then stepping off, checks that F only works while
        // the player is on it.
        Put(3, 0);
        Run("wait 0.1");
        Put(0, 0);
        // F once the player has left the portal: nothing
        Run("wait 0.1", "press F", "wait 6.1");
        Assert.Equal("2", Scene);
        // Back on the portal, F loads level "3" with its music within 6.1 s.
        Put(3, 0);
        string o = Run("wait 0.1", "press F", "wait 6.1");
        Assert.Equal("3", Scene);
        Assert.Contains("Sound: Level3", o);
    }

    [Fact]
    public void RoomClearsAtTheLastEnemy()
    {
        Play("1", "wait 0.1");
        EnterRoom2();
        var room = PlayerController.CurrentRoom;
        Enemy("Chaser").TakeDamage(100);
        Run("wait 0.02");
        // With the turret still alive, the left and right doors stay locked and the room is not
        // cleared.
        Assert.Equal((false, 2), (room.Cleared, Count("DoorLeft") + Count("DoorRight")));
        Enemy("Turret").TakeDamage(100);
        Run("wait 0.02");
        // Killing the last enemy clears the room and opens both doors.
        Assert.Equal((true, 0), (room.Cleared, Count("DoorLeft") + Count("DoorRight")));
        Put(0, 0);
        Run("wait 0.1");
        Put(27, 0);
        Run("wait 0.1");
        // Leaving and re-entering a cleared room does not lock it again.
        Assert.Equal(0, Count("DoorLeft") + Count("DoorRight"));
    }
}
