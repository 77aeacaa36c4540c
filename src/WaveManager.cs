/*
 * Defines waves as inspector data and cycles through them at random. Each wave holds enemy groups
 * with formation, count and timing, plus pickup limits. Init sets the running flag and picks a
 * first wave, which also pushes its pickup settings to SpawnManager. Update launches the current
 * wave once its time comes, and SpawnNow pushes nextWaveTime far ahead so the wave starts only
 * once. SpawnManager's coroutine calls SetupForNextWave when it ends.
 */
using System.Collections.Generic;
using UnityEngine;

// Helper Class
[System.Serializable]
public class Wave
{
	public string name;

	[Header("[Spawn Enemy]")]
	public List<EnemyGroup> ListOfEnemies;

	[Header("[Spawn Pickup]")]
	[Range(1, 50)]
	public int MaxSpawn_Pickup;
	[Range(1, 50)]
	public int EachSpawn_SpawnHowManyPickup;
	public float DelayBetween_PickupSpawn;
	[Range(10, 100)]
	public float LifeSpan_Pickup;

	[Header("[Delay]")]
	public float DelayBetweenWave;
}

[System.Serializable]
public class EnemyGroup
{
	public string name;

	[Header("[Basic]")]
	public float DelayBetweenEachSpawn;
	[Range(2f, 100f)]
	public float SpawnDuration;
	/// <summary>
	/// With 0, the group places nothing, but its group delay still runs.
	/// </summary>
	public int noOfSpawn;
	public SpawnFormationType spawnFormationType;
	public EnemyMoveType enemyMoveType;
	public EnemyType enemyType;

	[Header("[Additional]: Enemy Spawn in line")]
	public float GapBetweenSpawn_Line;

	[Header("[Group Delay]")]
	public float DelayBetweenEachEnemyGroup;
}

public class WaveManager : Singleton<WaveManager>
{
	#region Private Field

	[Header("List Of Waves")]
	public List<Wave> ListOfWave;

	Wave wave;

	/// <summary>
	/// This starts at 0, so the first wave launches on the first Update after Init(true).
	/// </summary>
	float nextWaveTime;

	// Manager	
	bool startSpawnWaveManager;
	int waveIndex;

	#endregion

	//======================================//

	#region Methods

	public void Init(bool start)
	{
		startSpawnWaveManager = start;

		// Pick Next Wave
		PickNextWave();
	}

	void Update()
	{
		if (startSpawnWaveManager && Time.time >= nextWaveTime)
		{
			// Spawn Now
			SpawnNow();
		}
	}

	void SpawnNow()
	{
		// Block Spawn
		nextWaveTime = Time.time + 9999999f;

		// Start Spawning
		Singleton<SpawnManager>.Instance.StartWaveSpawn(wave);
	}

	/// <summary>
	/// The delay comes from the wave that just finished, read before PickNextWave replaces it.
	/// </summary>
	public void SetupForNextWave()
	{
		// Increase Wave
		waveIndex++;

		// Update next Spawn
		nextWaveTime = Time.time + wave.DelayBetweenWave;

		// For Next Wave
		PickNextWave();
	}

	void PickNextWave()
	{
		// Pick a random wave from list of waves
		int index = Random.Range(0, ListOfWave.Count);
		// Waves are drawn with repetition, so the same wave can come twice in a row. An empty list
		// makes Random.Range return 0, and the lookup then throws.
		wave = ListOfWave[index];

		// Pickup
		Singleton<SpawnManager>.Instance.ChangePickupSpawnSettings(
			wave.MaxSpawn_Pickup,
			wave.DelayBetween_PickupSpawn,
			wave.EachSpawn_SpawnHowManyPickup,
			wave.LifeSpan_Pickup);
	}

	public void StopCooroutine()
	{
		StopAllCoroutines();
	}

	#endregion
}
