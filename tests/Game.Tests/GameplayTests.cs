/*
 * Plays the game through the stub engine, one behaviour per test: formations, enemy movement,
 * waves, pickups, skills, game over, UI scaling, the gyroscope and the wheel scene. Each test
 * loads a scene, usually starts play, places things through the pool and steps frames. It then
 * checks positions on the radius-28 sphere, active flags, score text and saved preferences.
 * Objects dropped on the walls at ±x on the equator vanish, so tests that place things at random
 * switch the walls off first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>
    /// Turns off each object whose collider is tagged Wall, so nothing placed at random lands on a
    /// wall and vanishes; the next Load brings the walls back.
    /// </summary>
    static void NoWalls()
    {
        foreach (Collider wall in All<Collider>().Where(c => c.tag == "Wall"))
            wall.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts a single group of stationary spawns and gives it half a second to place its spawners.
    /// The 1000 s wave delay keeps a second wave out.
    /// </summary>
    static Vector3[] Spawners(SpawnFormationType formation, int count)
    {
        Load();
        NoWalls();
        StartPlaying(new Wave { DelayBetweenWave = 1000, ListOfEnemies = new List<EnemyGroup>
        {
            new EnemyGroup { noOfSpawn = count, SpawnDuration = 5, GapBetweenSpawn_Line = 20, spawnFormationType = formation, enemyMoveType = EnemyMoveType.STATIONARY },
        } });
        Run(0.5f);
        return All<SpawnerController>().Select(s => s.transform.position).ToArray();
    }

    /// <summary>
    /// The clamp keeps float rounding from pushing the dot of two equal unit vectors just past 1,
    /// where Acos would give NaN.
    /// </summary>
    static float Angle(Vector3 a, Vector3 b) => Mathf.Rad2Deg * System.MathF.Acos(Mathf.Clamp(Vector3.Dot(a.normalized, b.normalized), -1, 1));

    [Fact]
    public void Wave_groups_stand_their_spawners_in_formation_on_the_sphere()
    {
        Vector3[] circle = Spawners(SpawnFormationType.CIRCLE, 8);
        // The first two points fix a plane. Every point lying at Radius and in that plane through
        // the centre puts all eight on one great circle.
        Vector3 normal = Vector3.Cross(circle[0], circle[1]).normalized;
        Assert.Equal(8, circle.Length);
        Assert.All(circle, p => Assert.Equal(Radius, p.magnitude, 2));
        Assert.All(circle, p => Assert.Equal(0, Vector3.Dot(p, normal), 2));

        // A gap of 20 spreads the line over a fifth of a great circle: 4 steps of 18 degrees.
        Vector3[] line = Spawners(SpawnFormationType.LINE, 4);
        normal = Vector3.Cross(line[0], line[1]).normalized;
        Assert.All(line, p => Assert.Equal(0, Vector3.Dot(p, normal), 2));
        // Zip pairs each spawner with the next, giving three pairs for four spawners.
        Assert.All(line.Zip(line.Skip(1)), pair => Assert.Equal(18, Angle(pair.First, pair.Second), 1));

        Vector3[] random = Spawners(SpawnFormationType.RANDOM, 3);
        Assert.Equal(3, random.Length);
        Assert.All(random, p => Assert.Equal(Radius, p.magnitude, 2));
    }

    [Fact]
    public void Enemies_walk_home_in_or_stay_and_die_on_walls()
    {
        Load();
        StartPlaying();
        EnemyController walker = Enemy(OnSphere(-150), EnemyMoveType.MOVE);
        EnemyController hunter = Enemy(OnSphere(-70), EnemyMoveType.HOMING);
        EnemyController guard = Enemy(OnSphere(120), EnemyMoveType.STATIONARY);
        float hunted = Vector3.Distance(hunter.transform.position, Player.transform.position);

        Run(1);
        // In one second the walker must cover more than 5 units and stay on the sphere; the guard
        // must not move at all.
        Assert.True(Vector3.Distance(walker.transform.position, OnSphere(-150)) > 5);
        Assert.Equal(Radius, walker.transform.position.magnitude, 2);
        Assert.True(Vector3.Distance(hunter.transform.position, Player.transform.position) < hunted - 5);
        Assert.Equal(Radius, hunter.transform.position.magnitude, 2);
        Assert.Equal(OnSphere(120), guard.transform.position);

        // Walls are still on here, and (Radius, 0, 0) touches one. A frame later the enemy is
        // gone, and the wall kill counts toward the score.
        EnemyController crashed = Enemy(new Vector3(Radius, 0, 0), EnemyMoveType.STATIONARY);
        Host.Step(Frame);
        Assert.False(crashed.gameObject.activeSelf);
        Assert.Equal("Score: 1", UI.TXT_Score.text);
    }

    [Fact]
    public void The_next_wave_comes_after_the_last_group_and_the_wave_delay()
    {
        Load();
        NoWalls();
        StartPlaying(new Wave { DelayBetweenWave = 1, ListOfEnemies = new List<EnemyGroup>
        {
            new EnemyGroup { noOfSpawn = 1, SpawnDuration = 5, DelayBetweenEachEnemyGroup = 0.5f, spawnFormationType = SpawnFormationType.RANDOM, enemyMoveType = EnemyMoveType.STATIONARY },
        } });
        Assert.Single(All<SpawnerController>());
        // The two runs bracket the 0.5 s group delay plus the 1 s wave delay: at 1.3 s the next
        // wave is not yet here, and by 1.7 s it is.
        Run(1.3f);
        Assert.Single(All<SpawnerController>());
        Run(0.4f);
        Assert.Equal(2, All<SpawnerController>().Length);
    }

    [Fact]
    public void Pickups_keep_to_the_cap_bob_and_end_by_time_or_on_a_wall()
    {
        Load();
        NoWalls();
        StartPlaying(new Wave { MaxSpawn_Pickup = 2, EachSpawn_SpawnHowManyPickup = 1, DelayBetween_PickupSpawn = 0.1f, LifeSpan_Pickup = 10,
            DelayBetweenWave = 1000, ListOfEnemies = new List<EnemyGroup>() });
        // About ten 0.1 s spawn ticks pass in this second, yet MaxSpawn_Pickup must hold the count
        // at two.
        Run(1);
        BasePickup[] placed = All<BasePickup>();
        Assert.Equal(2, placed.Length);
        Assert.All(placed, p => Assert.Equal(Radius, p.transform.position.magnitude, 2));

        // Reloading brings the walls back for the wall check at the end of this test.
        Load();
        BasePickup timed = Pickup(PickupType.HOMING_MISSLE, OnSphere(-90), 1);
        Quaternion turned = timed.T_Mesh.localRotation;
        // After 0.3 s the mesh must have bobbed up between 0.1 and 1, and the y part of its
        // rotation must have changed.
        Run(0.3f);
        Assert.InRange(timed.T_Mesh.localPosition.y, 0.1f, 1);
        Assert.NotEqual(turned.y, timed.T_Mesh.localRotation.y);
        Run(0.6f);
        Assert.True(timed.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(timed.gameObject.activeSelf);

        BasePickup walled = Pickup(PickupType.KOTL_BLAST, new Vector3(Radius, 0, 0));
        Host.Step(Frame);
        Assert.False(walled.gameObject.activeSelf);
        // A pickup ended by a wall leaves a HURT_YELLOW burst at the spot where it stood.
        Assert.Contains(All<DieAfterSeconds>(), p => p.gameObject.name.StartsWith("HURT_YELLOW") && p.transform.position == walled.transform.position);
    }

    [Fact]
    public void Collecting_fires_an_immediate_pickup_and_stores_a_touch_pickup_once()
    {
        Load();
        StartPlaying();
        Vector3 beside = Player.transform.position + new Vector3(0.5f, 0, 0);
        BasePickup ice = Pickup(PickupType.ICE_SPHERE, beside);
        Host.Step(Frame);
        Assert.False(ice.gameObject.activeSelf);
        Skill_IceSphere sphere = All<Skill_IceSphere>().Single();
        Assert.Equal(beside, sphere.transform.position);
        // The ice sphere starts where the pickup was and takes the player's mesh rotation.
        Assert.Equal(Player.Get_TMeshRotation().eulerAngles, sphere.transform.rotation.eulerAngles);

        Run(2);
        BasePickup blast = Pickup(PickupType.KOTL_BLAST, beside);
        Host.Step(Frame);
        Assert.False(blast.gameObject.activeSelf);
        Assert.True(Player.IsHoldingOnToSkillType());
        Assert.True(Player.GO_Store_KOTL_Skill.activeSelf);

        BasePickup second = Pickup(PickupType.KOTL_BLAST, beside);
        Host.Step(Frame);
        Assert.True(second.gameObject.activeSelf);
    }

    [Fact]
    public void Ice_sphere_grows_from_start_size_holds_and_kills()
    {
        Load();
        StartPlaying();
        GameObject go = Pool.Spawn_A_Specific_SkillPrefab(SkillType.ICE_SPHERE, OnSphere(-90));
        Skill_IceSphere ice = go.GetComponent<Skill_IceSphere>();
        EnemyController enemy = Enemy(OnSphere(-90) + new Vector3(2.5f, 0, 0), EnemyMoveType.STATIONARY);
        Host.Step(Frame);
        // Scale grows from startSize at expandSpeed per second, so one frame adds expandSpeed /
        // 60.
        Assert.Equal(ice.startSize + ice.expandSpeed * Frame, go.transform.localScale.x, 4);

        Run(ice.expandDuration);
        // An exact match needs growth to stop at maxSize rather than run a frame past it. By then
        // the sphere has reached the enemy 2.5 units away.
        Assert.Equal(ice.maxSize, go.transform.localScale.x);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal("Score: 1", UI.TXT_Score.text);
        Assert.Contains(All<DieAfterSeconds>(), p => p.gameObject.name.StartsWith(ice.hurtParticleType.ToString()));
        Run(ice.expanded_stayDuration - 0.1f);
        Assert.True(go.activeSelf);
        Run(0.2f);
        Assert.False(go.activeSelf);
    }

    [Fact]
    public void Blast_fired_with_space_lays_nine_parts_sweeps_kills_and_frees_them()
    {
        Load();
        StartPlaying();
        EnemyController enemy = Enemy(OnSphere(30), EnemyMoveType.STATIONARY);
        Player.StoreSkillType(SkillType.KOTL_BLAST);
        Input.SetKey(KeyCode.Space, true);
        Host.Step(Frame);
        Skill_KotlBlast blast = All<Skill_KotlBlast>().Single();
        BaseSkill[] parts = All<BaseSkill>().Where(s => s.transform.parent == blast.transform).ToArray();
        Assert.Equal(9, parts.Length);
        Assert.All(parts, p => Assert.Equal(Radius, p.transform.position.magnitude, 1));
        Assert.False(Player.GO_Store_KOTL_Skill.activeSelf);

        Run(1);
        // After a second, the fifth part found has swept more than 30 degrees from the top, past
        // the enemy at 30.
        Assert.True(Angle(parts[4].transform.position, Vector3.up) > 30);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal("Score: 1", UI.TXT_Score.text);
        Run(2.1f);
        Assert.False(blast.gameObject.activeSelf);
        Assert.All(parts, p => Assert.False(p.gameObject.activeSelf));
        // When the blast ends, its parts are switched off and unparented, so none is left under
        // the blast.
        Assert.All(parts, p => Assert.True(p.transform.parent == null));
    }

    [Fact]
    public void Homing_missile_parts_kill_an_enemy_then_burst_with_none_left()
    {
        Load();
        StartPlaying();
        EnemyController enemy = Enemy(OnSphere(40), EnemyMoveType.STATIONARY);
        // The missile starts 30 degrees short of the enemy, about 14.7 units along the sphere, and
        // Init must release ten parts.
        Pool.Spawn_A_Specific_SkillPrefab(SkillType.HOMING_MISSLE, OnSphere(10)).GetComponent<Skill_HomingMissle>().Init();
        Assert.Equal(10, All<Skill_HomingMisslePart>().Length);

        for (int i = 0; i < 180 && enemy.gameObject.activeSelf; i++)
            Host.Step(Frame);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal("Score: 1", UI.TXT_Score.text);
        // One more frame: with no enemy left, every part must burst and leave a HURT_GREEN effect.
        Host.Step(Frame);
        Assert.Empty(All<Skill_HomingMisslePart>());
        Assert.Contains(All<DieAfterSeconds>(), p => p.gameObject.name.StartsWith("HURT_GREEN"));
    }

    [Fact]
    public void Game_over_stops_play_saves_a_higher_score_and_restart_shows_it()
    {
        PlayerPrefs.SetInt("Highscore", 1);
        Load();
        StartPlaying();
        // Both equator points meet walls, so the score is 2 after the next frame. The walker and
        // the far ice sphere are there to be stopped by game over.
        Enemy(new Vector3(Radius, 0, 0), EnemyMoveType.STATIONARY);
        Enemy(new Vector3(-Radius, 0, 0), EnemyMoveType.STATIONARY);
        EnemyController left = Enemy(OnSphere(-150), EnemyMoveType.MOVE);
        Pool.Spawn_A_Specific_SkillPrefab(SkillType.ICE_SPHERE, OnSphere(150));
        Host.Step(Frame);
        Assert.Equal("Score: 2", UI.TXT_Score.text);

        Enemy(Player.transform.position, EnemyMoveType.STATIONARY);
        Run(0.2f);
        Assert.True(UI.GO_GameOverUI.activeSelf);
        Assert.False(Singleton<WaveManager>.Instance.enabled);
        Assert.False(Singleton<SpawnManager>.Instance.enabled);
        Assert.False(left.enabled);
        Assert.All(All<BaseSkill>(), s => Assert.False(s.enabled));
        // The stub's == reports a destroyed object as null, so this checks that the player's mesh
        // was destroyed.
        Assert.True(Player.T_MyMesh == null);
        Assert.Equal(2, PlayerPrefs.GetInt("Highscore", 0));
        Assert.Equal("Highscore: 2", UI.TXT_HighScore.text);

        Singleton<MyGameManager>.Instance.RestartGame();
        // The restarted scene must write the saved high score to the console when it shows it, so
        // the value survives the restart.
        Assert.Contains("Highscore: 2", ConsoleOf(() => Run(0.1f)));
        Assert.True(UI.GO_SelectControlType.activeSelf);
        Assert.Equal("Score: 0", UI.TXT_Score.text);
    }

    [Fact]
    public void A_lower_score_keeps_the_saved_high_score()
    {
        PlayerPrefs.SetInt("Highscore", 5);
        Load();
        StartPlaying();
        Enemy(Player.transform.position, EnemyMoveType.STATIONARY);
        // The first enemy gets a frame on the player before the second arrives, yet only one
        // HURT_RED burst may appear.
        Host.Step(Frame);
        Enemy(Player.transform.position, EnemyMoveType.STATIONARY);
        Run(0.2f);
        Assert.True(UI.GO_GameOverUI.activeSelf);
        Assert.Single(All<DieAfterSeconds>(), p => p.gameObject.name.StartsWith("HURT_RED"));
        Assert.Equal(5, PlayerPrefs.GetInt("Highscore", 0));
        Assert.Equal("Highscore: 5", UI.TXT_HighScore.text);
    }

    [Fact]
    public void ResizeUI_scales_each_layout_on_its_own_axes()
    {
        // The expected numbers follow from 1920×1080. Horizontal values (left, right, width, x
        // spacing) and vertical ones (top, bottom, height, y spacing) scale separately, as 15
        // against 13.5 shows.
        Screen.width = 1920;
        Screen.height = 1080;
        Load();
        UI.ShowGameOverUI();
        Host.Step(Frame);

        HorizontalLayoutGroup row = All<HorizontalLayoutGroup>().Single();
        Assert.Equal(15, row.spacing, 3);
        Assert.Equal((15, 15, 13, 13), (row.padding.left, row.padding.right, row.padding.top, row.padding.bottom));
        Assert.All(All<LayoutElement>(), e => Assert.Equal((300f, 81f), (e.preferredWidth, e.preferredHeight)));
        VerticalLayoutGroup column = All<VerticalLayoutGroup>().Single();
        Assert.Equal(13.5f, column.spacing, 3);
        Assert.Equal((15, 15, 13, 13), (column.padding.left, column.padding.right, column.padding.top, column.padding.bottom));
        GridLayoutGroup grid = All<GridLayoutGroup>().Single();
        Assert.Equal((300f, 81f, 15f, 13.5f), (grid.cellSize.x, grid.cellSize.y, grid.spacing.x, grid.spacing.y));
        Assert.Equal((15, 15, 13, 13), (grid.padding.left, grid.padding.right, grid.padding.top, grid.padding.bottom));
    }

    [Fact]
    public void TestGyro_follows_the_gyroscope_and_shows_its_angles()
    {
        Load();
        Run(0.1f);
        TestGyro gyro = All<TestGyro>().Single();
        Assert.Equal(Quaternion.identity, gyro.transform.localRotation);
        Assert.Equal("", UI.TXT_Debug.text);

        SystemInfo.supportsGyroscope = true;
        Input.gyro.attitude = Quaternion.AngleAxis(30, Vector3.up);
        // The scene is reloaded so that it starts with the gyroscope supported and the 30 degree
        // attitude already set.
        Load();
        gyro = All<TestGyro>().Single();
        Run(0.1f);
        Assert.True(Input.gyro.enabled);
        Assert.Equal(30, gyro.transform.localEulerAngles.y, 2);
        Assert.StartsWith("xAngle: 0, yAngle: 30", UI.TXT_Debug.text);
    }

    [Fact]
    public void Wheel_spins_on_the_arrows_and_puts_the_clamped_motion_on_its_material()
    {
        Load(1);
        Rigidbody wheel = All<Rigidbody>().Single();
        Material material = All<Renderer>().Single().material;
        int motion = Shader.PropertyToID("_MotionAmount");
        Quaternion rest = wheel.transform.rotation;

        Input.SetKey(KeyCode.UpArrow, true);
        Run(1);
        // A second of the up arrow gives about 0.1. Two more seconds reach exactly 0.25, the
        // ceiling the clamp holds. Three seconds of the down arrow bring it back near 0.
        Assert.Equal(0.1f, material.GetFloat(motion), 2);
        Assert.NotEqual(rest.eulerAngles, wheel.transform.rotation.eulerAngles);
        Run(2);
        Assert.Equal(0.25f, material.GetFloat(motion));

        Input.SetKey(KeyCode.UpArrow, false);
        Input.SetKey(KeyCode.DownArrow, true);
        Run(3);
        Assert.Equal(0, material.GetFloat(motion), 2);
    }

    [Fact]
    public void DelayToOnCollider_switches_the_collider_on_for_its_window()
    {
        Load();
        BaseSkill part = Pool.Spawn_A_Specific_SkillPrefab(SkillType.KOTL_PARTS, OnSphere(-90)).GetComponent<BaseSkill>();
        Collider collider = part.GetComponent<Collider>();
        part.Timed_Collider_Setup = new Timed_Collider_Settings { Delay_Before_On_Col = 0.5f, On_Col_For_HowLong = 1 };
        part.StartCoroutine(part.DelayToOnCollider());
        Assert.False(collider.enabled);
        // The runs straddle the window edges at 0.5 s and 1.5 s: off at 0.45, on at 0.55 and 1.45,
        // off again at 1.55.
        Run(0.45f);
        Assert.False(collider.enabled);
        Run(0.1f);
        Assert.True(collider.enabled);
        Run(0.9f);
        Assert.True(collider.enabled);
        Run(0.1f);
        Assert.False(collider.enabled);
    }
}
