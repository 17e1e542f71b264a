using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static ColorHelper.ColorType;
using static Projectile.Alignment;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes as the program builds them, feeding input frame by frame.
/// </summary>
public class GameTests
{
    private readonly StringWriter log = new StringWriter();
    private readonly Player player;
    private readonly LevelController level;

    public GameTests()
    {
        System.Console.SetOut(log);
        Program.Register();
        Random.InitState(1);
        Input.axes.Clear();
        Engine.LoadLevel("Game");
        Run(1);
        player = One<Player>();
        level = One<LevelController>();
    }

    private GameObject Ship => player.PilotController.PlayerShipObject;

    private static void Run(int frames, params string[] held)
    {
        Input.held.Clear();
        Input.held.UnionWith(held);
        for (var i = 0; i < frames; i++) Engine.Step();
    }

    private static T One<T>() => Engine.FindAll<T>()[0];

    private static bool InScene(Component c) => Engine.FindAll<Component>().Contains(c);

    private static void Near(float x, float y, GameObject g)
    {
        Assert.Equal(x, g.transform.position.x, 2);
        Assert.Equal(y, g.transform.position.y, 2);
    }

    private static Enemy Foe(ColorHelper.ColorType color) => Engine.FindAll<Enemy>().First(e => e.enemyData.Color == color);

    private List<Projectile> Shots(Projectile.Alignment side) => Engine.FindAll<Projectile>()
        .Where(p => p.MyAlignment == side && p.gameObject != player.WeaponsController.SourceBulletObject).ToList();

    private Color Tint() => player.ShieldsController.ShieldObject.GetComponentInChildren<ParticleSystem>().renderer.sharedMaterial.GetColor("_TintColor");

    /// <summary>
    /// A copy of the player's or the enemies' shot, tinted and placed, not fired.
    /// </summary>
    private Projectile Shot(Projectile.Alignment side, ColorHelper.ColorType color, Vector3 at)
    {
        var source = side == Good ? player.WeaponsController.SourceBulletObject.GetComponent<Projectile>()
            : level.levelToPlay.RegionGroups[0].Regions[0].Waves[0].enemy.projectilePrefab;
        var shot = (Projectile)Object.Instantiate(source);
        shot.SetColor(color);
        shot.transform.position = at;
        return shot;
    }

    [Fact]
    public void TitleScreenLoadsTheGameOnSubmitAndQuitsOnEscape()
    {
        Engine.LoadLevel("Splash");
        Run(1);
        Assert.Equal("Splash", Engine.sceneName);
        Run(1, "Submit");
        Assert.Equal("Game", Engine.sceneName);
        Engine.LoadLevel("Splash");
        Run(1, "Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ShipAcceleratesSlowsByDragPitchesAndStopsAtTheEdge()
    {
        Input.axes["FlyHorizontal"] = 1;
        Input.axes["FlyVertical"] = -1;
        Run(1);
        Near(-697.5f, -2.5f, Ship);
        Assert.Equal(-1, player.PilotController.ShipAnimator.GetFloat("pitch"));
        Input.axes.Clear();
        Run(1);
        Near(-696.25f, -3.75f, Ship);
        Input.axes["FlyHorizontal"] = 1;
        Run(120);
        Assert.Equal(-350, Ship.transform.position.x, 2);
        Input.axes["FlyHorizontal"] = -1;
        Run(1);
        Assert.Equal(-352.5f, Ship.transform.position.x, 2);
        Input.axes.Clear();
        Input.axes["FlyVertical"] = 1;
        for (var i = 0; i < 10; i++) Engine.Step(1f / 30);
        var y = Ship.transform.position.y;
        for (var i = 0; i < 3; i++) Engine.Step(1f / 30);
        Assert.Equal(y + 300 * 0.1f, Ship.transform.position.y, 1);
    }

    [Fact]
    public void ReticleMovesAndWeaponsFireTintedShotsTowardItThatExpire()
    {
        Input.axes["AimHorizontal"] = 1;
        Input.axes["AimVertical"] = -1;
        Run(10);
        Near(400, -100, player.WeaponsController.TargetingReticleObject);
        Input.axes["AimHorizontal"] = 0;
        Run(50);
        Run(1, "Weapon-Blue");
        var shot = Shots(Good).Single();
        Near(-660, 0, shot.gameObject);
        Assert.Equal(Blue, shot.MyColor);
        Assert.Equal(Color.blue, shot.GetComponent<MeshRenderer>().sharedMaterial.GetColor("_TintColor"));
        Run(1);
        Near(-660 + 5 * 1060 / 1172f, -5 * 500 / 1172f, shot.gameObject);
        Run(590);
        Assert.True(InScene(shot));
        Run(15);
        Assert.False(InScene(shot));
    }

    [Fact]
    public void ShieldShowsInTheHeldColourAndBlocksMatchingEnemyShots()
    {
        Assert.False(player.ShieldsController.ShieldObject.activeSelf);
        Run(1, "Shield-Green");
        Assert.True(player.ShieldsController.ShieldObject.activeSelf);
        Assert.Equal(Color.green, Tint());
        var shot = Shot(Bad, Green, Ship.transform.position + new Vector3(50, 0, 0));
        Run(2, "Shield-Green");
        Assert.False(InScene(shot));
        Assert.Equal(50, player.health);
        Run(1);
        Assert.False(player.ShieldsController.ShieldObject.activeSelf);
    }

    [Fact]
    public void ShieldTakesItsColourAtThePressAndBlocksOnlyEnemyShotsOfIt()
    {
        Run(1, "Shield-Blue", "Shield-Green");
        Assert.Equal(Color.green, Tint());
        Run(1);
        Run(1, "Shield-Blue", "Shield-Green", "Shield-Red");
        Assert.Equal(Color.red, Tint());
        Run(1, "Shield-Blue");
        Assert.Equal(Color.red, Tint());
        var near = Ship.transform.position + new Vector3(50, 0, 0);
        var shots = new[] { Shot(Bad, Blue, near), Shot(Good, Red, near), Shot(Bad, Red, near) };
        Run(2, "Shield-Blue");
        Assert.Equal(new[] { true, true, false }, shots.Select(InScene));
    }

    [Fact]
    public void LevelPlaysOneRegionOfEachGroupInOrderAtPositionTimesCorridor()
    {
        var first = Engine.FindAll<Enemy>().Single();
        Assert.Same(level.enemyParent, first.transform.parent);
        Near(1024 - 2.5f, 0.3f * 768, first.gameObject);
        Run(500);
        var lines = log.ToString().Split('\n').Where(l => l.StartsWith("[CH] region") || l.Contains("Level Complete"));
        Assert.Equal(new[] { "[CH] regionGroupIndex = 1", "[CH] region:Opening (RegionData)", "[CH] regionGroupIndex = 2",
            "[CH] region:Rocks (RegionData)", "[CH] Level Complete!" }, lines);
    }

    [Fact]
    public void EachWaveDelayHoldsBackTheNext()
    {
        Run(58);
        Assert.Single(Engine.FindAll<Unit>());
        Run(3);
        Assert.Equal(2, Engine.FindAll<Unit>().Count);
        Run(235);
        Assert.Equal(4, Engine.FindAll<Unit>().Count);
        Run(8);
        Assert.Equal(5, Engine.FindAll<Unit>().Count);
    }

    [Fact]
    public void EachUnitMovesByItsManeuversAtItsSpeed()
    {
        var patterns = new Dictionary<MovementPatternType, System.Type>
        {
            [MovementPatternType.Forward] = typeof(StraightMovementPattern), [MovementPatternType.Wave] = typeof(SineMovementPattern),
            [MovementPatternType.Saw] = typeof(SawMovementPattern), [MovementPatternType.Angular] = typeof(TriMovementPattern),
        };
        Run(200);
        var units = Engine.FindAll<Enemy>();
        var before = units.Select(u => u.transform.position).ToList();
        Run(1);
        Assert.Equal(4, units.Select(u => u.enemyData.Maneuvers).Distinct().Count());
        for (var i = 0; i < units.Count; i++)
        {
            Assert.IsType(patterns[units[i].enemyData.Maneuvers], units[i].GetComponent<MovementPattern>());
            Assert.Equal(before[i].x + units[i].enemyData.Speed.x / 60, units[i].transform.position.x, 2);
        }
    }

    [Fact]
    public void EnemiesWithAShotFireTheirColourTowardMinusXEveryFireRate()
    {
        for (var i = 0; i < 200 && Shots(Bad).Count == 0; i++) Run(1);
        var shot = Shots(Bad).First(s => s.MyColor == Red);
        var at = shot.transform.position;
        Run(1);
        Near(at.x - 5, at.y, shot.gameObject);
        Run(190);
        Assert.Equal(2, Shots(Bad).Count(s => s.MyColor == Red && s.transform.position.y == at.y));
        Assert.DoesNotContain(Shots(Bad), s => s.MyColor == NoColor);
    }

    [Fact]
    public void PlayerShotOfTheEnemysColourBringsItDown()
    {
        var enemy = Foe(Red);
        var miss = Shot(Good, Green, enemy.transform.position);
        Run(1);
        Assert.True(InScene(enemy) && InScene(miss));
        var hit = Shot(Good, Red, enemy.transform.position);
        Run(1);
        Assert.False(InScene(enemy) || InScene(hit));
    }

    [Fact]
    public void EnemiesAreHurtOnlyByPlayerShotsOfTheirColourOrAnyWhenNoColor()
    {
        var noColor = level.levelToPlay.RegionGroups[0].Regions[0].Waves[3].enemy;
        noColor.HP = 20;
        Run(190);
        Shot(Good, Blue, Foe(Red).transform.position);
        Shot(Bad, Red, Foe(Red).transform.position);
        Shot(Good, Green, Foe(NoColor).transform.position);
        Shot(Bad, Green, Foe(NoColor).transform.position);
        Run(1);
        Assert.True(Foe(Red).IsAlive() && Foe(NoColor).IsAlive());
        Assert.Equal(20, noColor.HP);
        Shot(Good, Red, Foe(NoColor).transform.position);
        Run(1);
        Assert.DoesNotContain(Engine.FindAll<Enemy>(), e => e.enemyData == noColor);
    }

    [Fact]
    public void KillDropsOreOfTheEnemysColourWhereItWasWithItsChance()
    {
        var enemy = Foe(Red);
        enemy.enemyData.OreSpawnChance = 1;
        var at = enemy.transform.position;
        Shot(Good, Red, at);
        Run(1);
        var ore = Engine.FindAll<Unit>().Single(u => u.enemyData.unitType == UnitType.Ore);
        Assert.Same(level.redOreData, ore.enemyData);
        Near(at.x - 2.5f - 1, at.y, ore.gameObject);
        Run(1);
        Near(at.x - 2.5f - 2, at.y, ore.gameObject);
        Run(60);
        Foe(Green).enemyData.OreSpawnChance = 0;
        Foe(Green).Kill();
        Run(1);
        Assert.Single(Engine.FindAll<Unit>(), u => u.enemyData.unitType == UnitType.Ore);
    }

    [Fact]
    public void OreColourFollowsTheEnemyAndNoColorGivesEachOfTheThree()
    {
        Run(190);
        level.spawnOre(Foe(Green));
        level.spawnOre(Foe(Blue));
        for (var i = 0; i < 30; i++) level.spawnOre(Foe(NoColor));
        var ores = Engine.FindAll<Unit>().Where(u => u.enemyData.unitType == UnitType.Ore).Select(u => u.enemyData).ToList();
        Assert.Same(level.greenOreData, ores[0]);
        Assert.Same(level.blueOreData, ores[1]);
        Assert.Equal(3, ores.Skip(2).Distinct().Count());
    }

    [Fact]
    public void RammingAndEnemyShotsCostHealthWhileOreAndOwnShotsDoNot()
    {
        Run(305);
        var asteroid = Engine.FindAll<Unit>().Single(u => u.enemyData.unitType == UnitType.Asteroid);
        asteroid.transform.position = Ship.transform.position;
        Run(1);
        Assert.Equal(40, player.health);
        Assert.False(InScene(asteroid));
        var enemy = Foe(Red);
        enemy.transform.position = Ship.transform.position;
        level.spawnOre(Foe(Blue));
        Engine.FindAll<Unit>().Single(u => u.enemyData.unitType == UnitType.Ore).transform.position = Ship.transform.position;
        Shot(Good, Blue, Ship.transform.position);
        Run(1);
        Assert.Equal(30, player.health);
        Assert.False(InScene(enemy));
        var shot = Shot(Bad, Blue, Ship.transform.position);
        Run(1);
        Assert.Equal(20, player.health);
        Assert.False(InScene(shot));
    }

    [Fact]
    public void HealthBarWidthFollowsHealth()
    {
        var bar = One<HealthUI>().bar;
        Assert.Equal(270, bar.sizeDelta.x);
        player.health = 25;
        Run(1);
        Assert.Equal(145, bar.sizeDelta.x);
        player.health = 0;
        Run(1);
        Assert.Equal(0, bar.sizeDelta.x);
    }

    [Fact]
    public void HealthStopsAtZeroAndEveryHitThereShowsGameOver()
    {
        var panel = GameObject.FindWithTag("GameController").GetComponent<GameController>().gameOverUI;
        player.health = 5;
        for (var hit = 0; hit < 2; hit++)
        {
            panel.SetActive(false);
            Shot(Bad, Red, Ship.transform.position);
            Run(1);
            Assert.Equal(0, player.health);
            Assert.True(panel.activeSelf);
        }
    }

    [Fact]
    public void EscapeLeavesTheGameForTheTitleScreen()
    {
        Run(1, "Escape");
        Assert.Equal("Splash", Engine.sceneName);
    }

    [Fact]
    public void ColliderTesterLogsTriggersAndCollisionsUnderTheirOwnNames()
    {
        Shot(Bad, Red, Ship.transform.position);
        var wall = new GameObject("Wall").AddComponent<Collider2D>();
        wall.size = new Vector2(10, 10);
        wall.transform.position = Ship.transform.position;
        Run(1);
        Assert.Contains("[CH] OnTriggerEnter2D = EnemyShot(Clone) (Collider2D)", log.ToString());
        Assert.Contains("[CH] OnCollisionEnter2D = ", log.ToString());
    }

    [Fact]
    public void OneCooldownServesAllColoursAndRedFiresFirst()
    {
        Run(20);
        Run(1, "Weapon-Green", "Weapon-Red");
        Assert.Equal(Red, Shots(Good).Single().MyColor);
        Run(1, "Weapon-Blue");
        Assert.Single(Shots(Good));
        Run(15);
        Run(1, "Weapon-Blue");
        Assert.Equal(2, Shots(Good).Count);
    }

    [Fact]
    public void ShipAndReticleAreHeldAtEveryEdgeOfTheirBoxes()
    {
        foreach (var side in new[] { 1, -1 })
        {
            Input.axes["FlyHorizontal"] = Input.axes["FlyVertical"] = Input.axes["AimHorizontal"] = Input.axes["AimVertical"] = side;
            Run(180);
            Near(side > 0 ? -350 : -850, 400 * side, Ship);
            Near(side > 0 ? 900 : -700, 500 * side, player.WeaponsController.TargetingReticleObject);
        }
    }
}
