using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's world is one static scene, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scenes with the example's own scene code and steps frames as the console host does.
/// Each test starts from the default device values, no keys held and empty preferences.
/// </summary>
public abstract class GameTest
{
    protected const float Frame = 1 / 60f;
    protected const float Radius = 28f;

    static GameTest() => PlanetScenes.Register();

    protected GameTest()
    {
        Application.isMobilePlatform = false;
        SystemInfo.supportsGyroscope = false;
        Input.acceleration = Vector3.zero;
        Screen.width = 1280;
        Screen.height = 800;
        PlayerPrefs.UseFile(null);
        foreach (KeyCode key in Enum.GetValues<KeyCode>())
            Input.SetKey(key, false);
    }

    /// <summary>Loads the scene and runs its first frame, as a player sees it before a click.</summary>
    protected static void Load(int scene = 0)
    {
        SceneManager.LoadScene(scene);
        Host.Step(Frame);
        Host.Step(Frame);
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
            Host.Step(Frame);
    }

    protected static string ConsoleOf(Action action)
    {
        TextWriter screen = Console.Out;
        StringWriter written = new StringWriter();
        Console.SetOut(written);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(screen);
        }
        return written.ToString();
    }

    protected static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();

    protected static ObjectPoolingManager Pool => Singleton<ObjectPoolingManager>.Instance;
    protected static UI_GameplayManager UI => Singleton<UI_GameplayManager>.Instance;
    protected static PlayerController Player => All<PlayerController>().Single();

    /// <summary>Clicks WASD and waits out the player's 2 s rise. The wave, by default, spawns
    /// nothing.</summary>
    protected static void StartPlaying(Wave wave = null)
    {
        Singleton<WaveManager>.Instance.ListOfWave = new System.Collections.Generic.List<Wave>
        {
            wave ?? new Wave { ListOfEnemies = new System.Collections.Generic.List<EnemyGroup>(), DelayBetweenWave = 1000 }
        };
        UI.SelectControlType_At_Gameplay((int)ControlType.WASD);
        Run(2.1f);
    }

    /// <summary>An enemy set off as its spawner does, standing upright on the sphere.</summary>
    protected static EnemyController Enemy(Vector3 at, EnemyMoveType move)
    {
        GameObject go = Pool.Spawn_A_Specific_EnemyPrefab(EnemyType.MINION_1, at);
        go.transform.up = at.normalized;
        Singleton<SpawnManager>.Instance.AddEnemyToTargetList(go.transform);
        EnemyController enemy = go.GetComponent<EnemyController>();
        enemy.Init(true, move);
        return enemy;
    }

    protected static BasePickup Pickup(PickupType type, Vector3 at, float lifespan = 10)
    {
        BasePickup pickup = Pool.Spawn_A_Specific_PickupPrefab(type, at).GetComponent<BasePickup>();
        pickup.Init(lifespan);
        return pickup;
    }

    /// <summary>A point on the sphere, given by the angle from the top (where the player starts)
    /// toward +z.</summary>
    protected static Vector3 OnSphere(float degreesFromTop) => Quaternion.AngleAxis(degreesFromTop, Vector3.right) * Vector3.up * Radius;
}
