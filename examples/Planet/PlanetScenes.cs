// The host's part: builds in code what the Unity editor's scenes would hold, in their plainest
// working form. Prefabs sit under an inactive root, so they never run.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static class PlanetScenes
{
    static readonly MaterialFactory materials = new MaterialFactory();
    static readonly Shader motionShader = new Shader("Hidden/Example/Wheel Motion");

    /// <summary>Registers scene 0, the game, and scene 1, the wheel sample.</summary>
    public static void Register()
    {
        Host.Scenes[0] = Game;
        Host.Scenes[1] = Wheel;
    }

    public static void Game()
    {
        Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
        Make("EventSystem").AddComponent<EventSystem>();
        Transform planet = Make("Planet").transform;

        Transform canvas = Make("Canvas").transform;
        UI_GameplayManager ui = Make("UI_GameplayManager").AddComponent<UI_GameplayManager>();
        ui.TXT_Score = Label("Score", canvas, "Score: 0");
        ui.TXT_HighScore = Label("Highscore", canvas, "");
        ui.TXT_Debug = Label("Debug", canvas, "");
        ui.GO_SelectControlType = Panel("SelectControlType", canvas, "HLG");
        Label("WASD", Panel("WASD Button", ui.GO_SelectControlType.transform, "LE").transform, "[1] WASD");
        Label("TILT", Panel("TILT Button", ui.GO_SelectControlType.transform, "LE").transform, "[2] TILT");
        ui.GO_GameOverUI = Panel("GameOver", canvas, "VLG");
        Label("Title", ui.GO_GameOverUI.transform, "Game over");
        Label("Restart", Panel("Buttons", ui.GO_GameOverUI.transform, "GLG").transform, "[R] Restart");
        ui.GO_GameOverUI.SetActive(false);

        Make("MyGameManager").AddComponent<MyGameManager>().T_Planet = planet;
        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        Sound music = new Sound { clipName = "BackgroundMusic", clip = new AudioClip { name = "BackgroundMusic" }, volume = 1, pitch = 1, loop = true };
        typeof(AudioManager).GetField("sound", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(audio, new[] { music });
        Make("SpawnManager").AddComponent<SpawnManager>();
        Make("WaveManager").AddComponent<WaveManager>().ListOfWave = new List<Wave>
        {
            new Wave { name = "Ring", MaxSpawn_Pickup = 3, EachSpawn_SpawnHowManyPickup = 1, DelayBetween_PickupSpawn = 2, LifeSpan_Pickup = 15, DelayBetweenWave = 4,
                ListOfEnemies = new List<EnemyGroup> { Group("Walkers", SpawnFormationType.CIRCLE, EnemyMoveType.MOVE, 8), Group("Hunters", SpawnFormationType.RANDOM, EnemyMoveType.HOMING, 2) } },
            new Wave { name = "Line", MaxSpawn_Pickup = 4, EachSpawn_SpawnHowManyPickup = 2, DelayBetween_PickupSpawn = 3, LifeSpan_Pickup = 10, DelayBetweenWave = 4,
                ListOfEnemies = new List<EnemyGroup> { Group("Guards", SpawnFormationType.LINE, EnemyMoveType.STATIONARY, 6), Group("Hunters", SpawnFormationType.RANDOM, EnemyMoveType.HOMING, 3) } },
        };

        Transform prefabs = Make("Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        ObjectPoolingManager pool = Make("ObjectPoolingManager").AddComponent<ObjectPoolingManager>();
        Skill_IceSphere ice = Skill<Skill_IceSphere>("ICE_SPHERE", prefabs, 3, 0, ParticleType.HURT_BLUE, 0.5f);
        ice.startSize = 1;
        ice.maxSize = 6;
        ice.expandSpeed = 6;
        ice.expandDuration = 1;
        ice.expanded_stayDuration = 0.5f;
        BaseSkill part = Skill<BaseSkill>("KOTL_PARTS", prefabs, 3, 0, ParticleType.HURT_YELLOW, 0.5f);
        part.transform.localScale = Vector3.one * 2;
        Skill_HomingMisslePart homingPart = Skill<Skill_HomingMisslePart>("HOMING_MISSLE_PARTS", prefabs, 6, 90, ParticleType.HURT_GREEN, 0.5f);
        homingPart.ShowTrail = true;
        homingPart.T_MyMesh = Make("Mesh", homingPart.transform).transform;
        pool.SkillObjects = new[]
        {
            Pool(ice, 2), Pool(Skill<Skill_KotlBlast>("KOTL_BLAST", prefabs, 3, 60, ParticleType.HURT_YELLOW, 0), 2), Pool(part, 18),
            Pool(Skill<Skill_HomingMissle>("HOMING_MISSLE", prefabs, 0.5f, 0, ParticleType.HURT_GREEN, 0), 2), Pool(homingPart, 10),
        };

        GameObject minion = Make("MINION_1", prefabs, "Enemy");
        minion.AddComponent<EnemyController>().T_MyMesh = Make("Mesh", minion.transform).transform;
        Collider(minion, 0.5f, true);
        pool.EnemyObjects = new[] { Pool(minion.transform, 20) };

        List<PooledObject> particles = new List<PooledObject>();
        for (ParticleType p = 0; p < ParticleType.TOTAL; p++)
        {
            DieAfterSeconds particle = Make(p.ToString(), prefabs).AddComponent<DieAfterSeconds>();
            particle.DieAfterHowManySeconds = 1;
            particles.Add(Pool(particle, 5));
        }
        pool.ParticleObjects = particles.ToArray();

        GameObject hero = Make("WARRIOR_1", prefabs, "Player");
        PlayerController player = hero.AddComponent<PlayerController>();
        player.T_MyMesh = Make("Mesh", hero.transform).transform;
        player.GO_Store_KOTL_Skill = Make("Store_KOTL_Skill", hero.transform);
        player.GO_Store_KOTL_Skill.SetActive(false);
        player.hurtParticleType = ParticleType.HURT_RED;
        Collider(hero, 0.5f, false);
        pool.HeroObjects = new[] { Pool(hero.transform, 1) };

        pool.PickupObjects = new[]
        {
            Pickup(prefabs, SkillType.ICE_SPHERE, PickupUsage.ACTIVATE_IMMEDIATELY, ParticleType.HURT_BLUE),
            Pickup(prefabs, SkillType.KOTL_BLAST, PickupUsage.ACTIVATE_BY_TOUCH, ParticleType.HURT_YELLOW),
            Pickup(prefabs, SkillType.HOMING_MISSLE, PickupUsage.ACTIVATE_IMMEDIATELY, ParticleType.HURT_GREEN),
        };
        pool.SpawnControllerObjects = new[] { Spawner("PLAYER", prefabs, 1), Spawner("ENEMY", prefabs, 10) };
        pool.ListOfHeroSprite = new List<Sprite> { new Sprite { name = "WARRIOR_1" } };
        pool.ListOfEnemySprite = new List<Sprite> { new Sprite { name = "MINION_1" } };

        // Walls on the surface, away from the player's start at the top.
        foreach (Vector3 side in new[] { Vector3.right, -Vector3.right, Vector3.forward, -Vector3.up })
        {
            GameObject wall = Make("Wall", null, "Wall");
            wall.transform.position = side * 28;
            wall.transform.up = side;
            Collider(wall, 2, false);
        }
        Make("Gyro").AddComponent<TestGyro>();
    }

    public static void Wheel()
    {
        Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
        GameObject wheel = Make("Wheel");
        wheel.AddComponent<Rigidbody>();
        Renderer renderer = wheel.AddComponent<Renderer>();
        renderer.material = materials.Get(motionShader.name);
        ExampleWheelController controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 10;
        controller.motionVectorRenderer = renderer;
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent)
            go.transform.SetParent(parent);
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A UI object whose layout component, picked by its tag, ResizeUI scales.</summary>
    static GameObject Panel(string name, Transform parent, string tag)
    {
        GameObject go = Make(name, parent, tag);
        if (tag == "LE")
        {
            LayoutElement element = go.AddComponent<LayoutElement>();
            element.preferredWidth = 200;
            element.preferredHeight = 60;
        }
        else if (tag == "GLG")
        {
            GridLayoutGroup grid = go.AddComponent<GridLayoutGroup>();
            grid.cellSize = new Vector2(200, 60);
            grid.spacing = new Vector2(10, 10);
            grid.padding = new RectOffset { left = 10, right = 10, top = 10, bottom = 10 };
        }
        else
        {
            HorizontalOrVerticalLayoutGroup group = tag == "HLG" ? go.AddComponent<HorizontalLayoutGroup>() : go.AddComponent<VerticalLayoutGroup>();
            group.spacing = 10;
            group.padding = new RectOffset { left = 10, right = 10, top = 10, bottom = 10 };
        }
        go.AddComponent<ResizeUI>();
        return go;
    }

    static EnemyGroup Group(string name, SpawnFormationType formation, EnemyMoveType move, int count) => new EnemyGroup
    {
        name = name, spawnFormationType = formation, enemyMoveType = move, enemyType = EnemyType.MINION_1, noOfSpawn = count,
        SpawnDuration = 2, DelayBetweenEachSpawn = 0.2f, GapBetweenSpawn_Line = 20, DelayBetweenEachEnemyGroup = 3,
    };

    static T Skill<T>(string name, Transform prefabs, float lifespan, float speed, ParticleType hurt, float radius) where T : BaseSkill, new()
    {
        GameObject go = Make(name, prefabs);
        T skill = go.AddComponent<T>();
        skill.LIFESPAN = lifespan;
        skill.MOVEMENT_SPEED = speed;
        skill.hurtParticleType = hurt;
        skill.GO_TrailGO = Make("Trail", go.transform);
        if (radius > 0)
            Collider(go, radius, true);
        return skill;
    }

    static PooledObject Pickup(Transform prefabs, SkillType skill, PickupUsage usage, ParticleType burst)
    {
        BasePickup pickup = Make(skill + " Pickup", prefabs).AddComponent<BasePickup>();
        pickup.skillType = skill;
        pickup.pickupUsage = usage;
        pickup.PS_CollectType = burst;
        pickup.T_Mesh = Make("Mesh", pickup.transform).transform;
        Collider(pickup.gameObject, 1, true);
        return Pool(pickup, 3);
    }

    static PooledObject Spawner(string name, Transform prefabs, int amount)
    {
        SpawnerController spawner = Make(name, prefabs).AddComponent<SpawnerController>();
        spawner.Will_MeshDisappear = true;
        spawner.Will_Particle_Disappear = true;
        spawner.GO_Particle = Make("Particle", spawner.transform);
        spawner.GO_SpawnMesh = Make("SpawnMesh", spawner.transform);
        return Pool(spawner, amount);
    }

    static void Collider(GameObject go, float radius, bool trigger)
    {
        SphereCollider collider = go.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
    }

    static PooledObject Pool(Component prefab, int amount) => new PooledObject { Object = prefab.gameObject, Amount = amount };
}
