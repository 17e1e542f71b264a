using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the Splash and Game scenes, runs frames from the input lines and prints what a player would see.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Register();
        Engine.LoadLevel("Splash");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var counted = words.Length > 0 && int.TryParse(words[0], out _);
            Input.held.Clear();
            Input.axes.Clear();
            foreach (var word in words.Skip(counted ? 1 : 0))
            {
                var parts = word.Split('=');
                if (parts.Length == 2) Input.axes[parts[0]] = float.Parse(parts[1], CultureInfo.InvariantCulture);
                else Input.held.Add(word);
            }
            for (var frame = counted ? int.Parse(words[0]) : 1; frame > 0 && !Engine.quit; frame--)
            {
                Engine.Step();
            }
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// Registers the scenes under the names the scripts load.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Splash"] = () => new GameObject("Splash").AddComponent<LoadGame>();
        Engine.scenes["Game"] = BuildGame;
    }

    /// <summary>
    /// The scene's name and time; in the Game scene the ship, reticle, health bar, shield, game over, units and shots.
    /// </summary>
    private static string Screen()
    {
        var text = $"[{Engine.sceneName} t={Time.time:0.00}]";
        if (Engine.sceneName != "Game") return text;
        var player = Engine.FindAll<Player>()[0];
        var shield = player.ShieldsController.ShieldObject;
        var tint = shield.GetComponentInChildren<ParticleSystem>().renderer.sharedMaterial.GetColor("_TintColor");
        var gameOver = GameObject.FindWithTag("GameController").GetComponent<GameController>().gameOverUI;
        return text + $" ship {At(player.PilotController.PlayerShipObject)} reticle {At(player.WeaponsController.TargetingReticleObject)}"
            + $" health {player.health} bar {Engine.FindAll<HealthUI>()[0].bar.sizeDelta.x:0} shield {(shield.activeSelf ? tint : "hidden")}"
            + $" game over {(gameOver.activeSelf ? "shows" : "hidden")}\n  units: "
            + string.Join(", ", Engine.FindAll<Unit>().Select(u => $"{u.name} {u.enemyData.Color} {At(u.gameObject)}")) + "\n  shots: "
            + string.Join(", ", Engine.FindAll<Projectile>().Where(p => p.gameObject != player.WeaponsController.SourceBulletObject)
                .Select(p => $"{p.name} {p.MyColor} {At(p.gameObject)}"));
    }

    private static string At(GameObject g) => $"({g.transform.position.x:0}, {g.transform.position.y:0})";

    /// <summary>
    /// The Game scene: game controller, colours, the player with its three controllers, health bar and level.
    /// </summary>
    public static void BuildGame()
    {
        var gameOver = new GameObject("GameOverPanel");
        gameOver.SetActive(false);
        new GameObject("GameController") { tag = "GameController" }.AddComponent<GameController>().gameOverUI = gameOver;
        new GameObject("ColorHelper").AddComponent<ColorHelper>();

        var player = new GameObject("Player").AddComponent<Player>();
        player.maxHealth = 50;
        var ship = Child("Ship", player.gameObject, -700, 0);
        var hull = Box(Child("Hull", ship, 0, 0), 60, 40, false);
        hull.AddComponent<ShipCollider>().controller = player;
        hull.AddComponent<ColliderTester>();

        var pilot = player.PilotController = player.gameObject.AddComponent<PilotController>();
        pilot.PlayerShipObject = ship;
        pilot.ShipAnimator = ship.AddComponent<Animator>();
        pilot.MovementBoundsObject = Bounds("MovementBounds", -600, 0, 500, 800);
        pilot.ForwardBackAcceleration = new Vector3(300, 0, 0);
        pilot.UpDownAcceleration = new Vector3(0, 300, 0);

        var weapons = player.WeaponsController = player.gameObject.AddComponent<WeaponsController>();
        weapons.TargetingReticleObject = Child("Reticle", null, 300, 0);
        weapons.TargetingBoundsObject = Bounds("TargetingBounds", 100, 0, 1600, 1000);
        weapons.BulletOriginObject = Child("BulletOrigin", ship, 40, 0);
        weapons.SourceBulletObject = Shot(Child("Bullet", null, 0, -5000), Projectile.Alignment.Good).gameObject;
        weapons.ReticleMovementSpeed = 600;
        weapons.DelayBetweenShots = 0.25f;

        var shields = player.ShieldsController = player.gameObject.AddComponent<ShieldsController>();
        shields.ShieldObject = Box(Child("Shield", ship, 0, 0), 120, 100, true);
        shields.ShieldObject.AddComponent<ShieldsCollider>().controller = shields;
        var particles = Child("ShieldParticles", shields.ShieldObject, 0, 0);
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<Renderer>().sharedMaterial = new Material();

        var health = new GameObject("HealthUI").AddComponent<HealthUI>();
        health.player = player;
        health.bar = Child("HealthBar", health.gameObject, 0, 0).AddComponent<RectTransform>();
        health.label = Child("HealthLabel", health.gameObject, 0, 0).AddComponent<Text>();

        var level = new GameObject("LevelController").AddComponent<LevelController>();
        level.enemyParent = new GameObject("Enemies").transform;
        var ore = Box(Engine.Prefab("Ore"), 30, 30, true).AddComponent<Unit>();
        var oreSpeed = new Vector3(-60, 0, 0);
        level.redOreData = Data("RedOre", UnitType.Ore, ColorHelper.ColorType.Red, ore, null, MovementPatternType.Forward, oreSpeed);
        level.greenOreData = Data("GreenOre", UnitType.Ore, ColorHelper.ColorType.Green, ore, null, MovementPatternType.Forward, oreSpeed);
        level.blueOreData = Data("BlueOre", UnitType.Ore, ColorHelper.ColorType.Blue, ore, null, MovementPatternType.Forward, oreSpeed);

        var enemy = Engine.Prefab("Enemy").AddComponent<Enemy>();
        Box(Child("Hitbox", enemy.gameObject, 0, 0), 60, 60, true).AddComponent<DamageableComponent>();
        var enemyShot = Shot(Engine.Prefab("EnemyShot"), Projectile.Alignment.Bad);
        var asteroid = Box(Engine.Prefab("Asteroid"), 80, 80, true).AddComponent<Unit>();
        EnemyData Foe(ColorHelper.ColorType color, MovementPatternType moves, Vector3 speed) =>
            Data(color + " " + moves, UnitType.Enemy, color, enemy, color == ColorHelper.ColorType.NoColor ? null : enemyShot, moves, speed);

        level.levelToPlay = new LevelData { name = "Level", RegionGroups = new[]
        {
            Group("First", Region("Opening",
                Wave(Foe(ColorHelper.ColorType.Red, MovementPatternType.Forward, new Vector3(-150, 0, 0)), 1, 0.3f, 1),
                Wave(Foe(ColorHelper.ColorType.Green, MovementPatternType.Wave, new Vector3(-150, 200, 2)), 1, -0.3f, 1),
                Wave(Foe(ColorHelper.ColorType.Blue, MovementPatternType.Saw, new Vector3(-150, 60, 1)), 1, 0, 1),
                Wave(Foe(ColorHelper.ColorType.NoColor, MovementPatternType.Angular, new Vector3(-150, 100, 1)), 1, 0.15f, 2))),
            Group("Second",
                Region("Rocks",
                    Wave(Data("Asteroid", UnitType.Asteroid, ColorHelper.ColorType.NoColor, asteroid, null, MovementPatternType.Forward, new Vector3(-200, 0, 0)), 1, 0.1f, 2),
                    Wave(Foe(ColorHelper.ColorType.Red, MovementPatternType.Wave, new Vector3(-150, 200, 2)), 1, -0.2f, 0)),
                Region("Ambush",
                    Wave(Foe(ColorHelper.ColorType.Blue, MovementPatternType.Forward, new Vector3(-200, 0, 0)), 1, 0.2f, 1),
                    Wave(Foe(ColorHelper.ColorType.Green, MovementPatternType.Angular, new Vector3(-150, 100, 1)), 1, -0.2f, 0))),
        } };
    }

    private static GameObject Child(string name, GameObject parent, float x, float y)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent?.transform, false);
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    /// <summary>
    /// An empty object whose position and scale give a box.
    /// </summary>
    private static GameObject Bounds(string name, float x, float y, float width, float height)
    {
        var bounds = Child(name, null, x, y);
        bounds.transform.localScale = new Vector3(width, height, 1);
        return bounds;
    }

    private static GameObject Box(GameObject target, float width, float height, bool trigger)
    {
        var collider = target.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return target;
    }

    private static Projectile Shot(GameObject target, Projectile.Alignment alignment)
    {
        Box(target, 10, 10, true).AddComponent<MeshRenderer>().sharedMaterial = new Material();
        var shot = target.AddComponent<Projectile>();
        shot.MyAlignment = alignment;
        return shot;
    }

    private static EnemyData Data(string name, UnitType type, ColorHelper.ColorType color, Unit prefab, Projectile shot, MovementPatternType moves, Vector3 speed)
    {
        return new EnemyData { name = name, unitType = type, Color = color, enemyPrefab = prefab, projectilePrefab = shot, Maneuvers = moves, Speed = speed };
    }

    private static WaveData Wave(EnemyData enemy, float x, float y, float delay)
    {
        return new WaveData { name = enemy.name + " wave", enemy = enemy, position = new Vector3(x, y, 0), delayInSeconds = delay };
    }

    private static RegionData Region(string name, params WaveData[] waves) => new RegionData { name = name, Waves = waves };

    private static RegionGroupData Group(string name, params RegionData[] regions) => new RegionGroupData { name = name, Regions = regions };
}
