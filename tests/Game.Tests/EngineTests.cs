/*
 * Tests four parts of the game against the stub engine: the material cache, the object pools, the
 * particle self-timer and the audio manager. Where these classes expose nothing, their private
 * pool and sound fields are read or set by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using Xunit;

public class EngineTests : GameTest
{
    [Fact]
    public void MaterialFactory_caches_one_material_a_shader_and_disposes_them()
    {
        // Building the shader registers it by name in the stub, which is what lets Get find it; a
        // name never registered makes Get throw.
        new Shader("Hidden/Tests/Blur");
        MaterialFactory factory = new MaterialFactory();
        Material blur = factory.Get("Hidden/Tests/Blur");

        Assert.Same(blur, factory.Get("Hidden/Tests/Blur"));
        Assert.Equal("PostFX - Blur", blur.name);
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Tests/Missing"));

        factory.Dispose();
        // Anything Dispose passes to Destroy is only queued, so a frame must pass before the
        // material compares equal to null.
        Host.Step(Frame);
        Assert.True(blur == null);
        Material again = factory.Get("Hidden/Tests/Blur");
        Assert.NotSame(blur, again);
        Assert.True(again != null);
    }

    [Fact]
    public void Pools_fill_on_Awake_then_reuse_or_grow()
    {
        Load();
        List<GameObject> enemies = ((List<GameObject>[])typeof(ObjectPoolingManager)
            .GetField("enemyPool_List", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Pool))[0];
        int amount = Pool.EnemyObjects[0].Amount;
        Assert.Equal(amount, enemies.Count(e => !e.activeSelf));

        GameObject first = Pool.Spawn_A_Specific_EnemyPrefab(EnemyType.MINION_1, new Vector3(0, 5, 0));
        Assert.Same(enemies[0], first);
        Assert.True(first.activeSelf);
        Assert.Equal(new Vector3(0, 5, 0), first.transform.position);

        // After the first spawn, amount − 1 more use up every pooled minion. The next spawn must
        // then grow the list by one and append the new object.
        for (int i = 1; i < amount; i++)
            Pool.Spawn_A_Specific_EnemyPrefab(EnemyType.MINION_1, Vector3.zero);
        GameObject grown = Pool.Spawn_A_Specific_EnemyPrefab(EnemyType.MINION_1, Vector3.one);
        Assert.Equal(amount + 1, enemies.Count);
        Assert.Same(grown, enemies.Last());
        Assert.Equal(Vector3.one, grown.transform.position);
        Assert.Equal("Enemy", grown.tag);
    }

    [Fact]
    public void DieAfterSeconds_switches_off_after_its_time_on_each_enable()
    {
        Load();
        GameObject burst = Pool.Spawn_A_Specific_ParticlePrefab(ParticleType.HURT_RED, Vector3.zero);
        float life = burst.GetComponent<DieAfterSeconds>().DieAfterHowManySeconds;

        // Run rounds seconds to whole frames, so these checks fall about six frames either side of
        // the timer's end.
        Run(life - 0.1f);
        Assert.True(burst.activeSelf);
        Run(0.2f);
        Assert.False(burst.activeSelf);

        Assert.Same(burst, Pool.Spawn_A_Specific_ParticlePrefab(ParticleType.HURT_RED, Vector3.zero));
        Run(life - 0.1f);
        Assert.True(burst.activeSelf);
        Run(0.2f);
        Assert.False(burst.activeSelf);
    }

    [Fact]
    public void AudioManager_gives_each_sound_a_source_and_plays_the_first_of_a_name()
    {
        // Only one frame is stepped, not the two of Load. The sound array is swapped in before the
        // next step, which the test expects to create the sources and start the music.
        SceneManager.LoadScene(0);
        Host.Step(Frame);
        Sound Clip(string name, string clip) => new Sound { clipName = name, clip = new AudioClip { name = clip }, volume = 1, pitch = 1 };
        typeof(AudioManager).GetField("sound", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(Singleton<AudioManager>.Instance, new[] { Clip("Hit", "hit-1"), Clip("Hit", "hit-2"), Clip("BackgroundMusic", "music") });

        Assert.Contains("playing music", ConsoleOf(() => Host.Step(Frame)));
        Assert.Equal(3, All<AudioSource>().Length);
        // Two sounds share the name Hit; only the first may play, and an unknown name writes
        // nothing.
        Assert.Equal("playing hit-1", ConsoleOf(() => Singleton<AudioManager>.Instance.PlaySound("Hit")).Trim());
        Assert.Equal("", ConsoleOf(() => Singleton<AudioManager>.Instance.PlaySound("Nothing")));
    }
}
