/*
 * Drives the game from load through play: loading prints the stored high score and starts the
 * music, choosing WASD hides the control picker, and roughly two seconds later the player and
 * spawners sit at Radius from the origin while enemies move outward. The other tests check
 * keyboard movement along the sphere with the mesh turned to match, tilt control on a phone past a
 * resting threshold, and that Space fires only a stored skill and not while the pointer is over
 * UI.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void Start_shows_the_high_score_then_WASD_raises_the_player_and_starts_the_wave()
    {
        PlayerPrefs.SetInt("Highscore", 7);
        string shown = ConsoleOf(() => Load());
        Assert.Contains("Highscore: 7", shown);
        Assert.Contains("playing BackgroundMusic", shown);

        // A single wave with one group of three stationary, randomly placed spawns, which is why
        // exactly three spawners are expected below.
        Singleton<WaveManager>.Instance.ListOfWave = new List<Wave> { new Wave { DelayBetweenWave = 1000, ListOfEnemies = new List<EnemyGroup>
        {
            new EnemyGroup { noOfSpawn = 3, SpawnDuration = 2, spawnFormationType = SpawnFormationType.RANDOM, enemyMoveType = EnemyMoveType.STATIONARY },
        } } };
        UI.SelectControlType_At_Gameplay((int)ControlType.WASD);
        Assert.False(UI.GO_SelectControlType.activeSelf);
        Assert.True(Camera.main == null);
        Assert.True(Player.transform.position.magnitude < 0.01f);

        // Nothing has spawned at 1.9 s, and the player is raised by 2.1 s.
        Run(1.9f);
        Assert.Empty(All<EnemyController>());
        Run(0.2f);
        Assert.Equal(Radius, Player.transform.position.magnitude, 2);
        SpawnerController[] spawners = All<SpawnerController>();
        Assert.Equal(3, spawners.Length);
        Assert.All(spawners, s => Assert.Equal(Radius, s.transform.position.magnitude, 2));

        // Zip pairs enemies by their index in the two arrays, so this comparison relies on the
        // same order and count across both calls.
        float[] risen = All<EnemyController>().Select(e => e.transform.position.magnitude).ToArray();
        Run(0.5f);
        Assert.All(All<EnemyController>().Zip(risen), e => Assert.True(e.First.transform.position.magnitude > e.Second));
    }

    [Fact]
    public void Keys_move_the_player_on_the_sphere_and_turn_its_mesh()
    {
        Load();
        StartPlaying();
        Vector3 start = Player.transform.position;
        Run(0.5f);
        // With no key held, the player must not drift.
        Assert.Equal(start, Player.transform.position);

        Input.SetKey(KeyCode.D, true);
        Run(0.5f);
        Vector3 moved = Player.transform.position;
        Assert.True(Vector3.Distance(start, moved) > 5);
        Assert.Equal(Radius, moved.magnitude, 2);
        Assert.True(moved.x > 5);
        // D moves the player toward +x, and the mesh yaw is expected near 90 degrees.
        Assert.InRange(Player.Get_TMeshEulerAngle().y, 85, 90);
    }

    [Fact]
    public void A_phone_plays_by_tilt_past_the_threshold()
    {
        Application.isMobilePlatform = true;
        Load();
        StartPlaying();
        Assert.Equal(ControlType.TILT, Singleton<MyGameManager>.Instance.GetControlType());

        // -0.35 on y is how a phone is held at rest; 0.01 past it stays under the threshold.
        Vector3 start = Player.transform.position;
        Input.acceleration = new Vector3(0, -0.34f, 0);
        Run(0.5f);
        Assert.Equal(start, Player.transform.position);

        // At -0.3 the reading is 0.05 past rest, enough to move the player more than 5 units in
        // half a second.
        Input.acceleration = new Vector3(0, -0.3f, 0);
        Run(0.5f);
        Assert.True(Vector3.Distance(start, Player.transform.position) > 5);
        Assert.Equal(Radius, Player.transform.position.magnitude, 2);
    }

    [Fact]
    public void Space_fires_only_a_stored_skill_and_not_over_UI()
    {
        Load();
        StartPlaying();
        Input.SetKey(KeyCode.Space, true);
        // Holding Space for one frame with no stored skill must create no skill.
        Host.Step(Frame);
        Assert.Empty(All<BaseSkill>());

        Input.SetKey(KeyCode.Space, false);
        Player.StoreSkillType(SkillType.KOTL_BLAST);
        // Over UI the press is ignored and the stored skill is kept.
        EventSystem.current.pointerOverUI = true;
        Input.SetKey(KeyCode.Space, true);
        Host.Step(Frame);
        Assert.Empty(All<BaseSkill>());
        Assert.True(Player.IsHoldingOnToSkillType());
    }
}
