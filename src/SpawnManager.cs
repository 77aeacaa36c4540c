/*
 * Places pickups and enemy spawners on a sphere of the planet radius centred at the origin. Update
 * spawns batches of pickups on a timer while pickup spawning is on and the live count is below the
 * cap. StartWaveSpawn turns pickups on and runs a coroutine that walks each enemy group of a wave,
 * taking spawner objects from the pool and placing them at random, on a ring or along an arc. When
 * the coroutine finishes, it tells WaveManager to prepare the next wave. The class also keeps the
 * enemy transforms used for random targeting and the player transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : Singleton<SpawnManager>
{
	#region Private Field

	// Target View
	private List<Transform> List_EnemyList = new List<Transform>();

	Transform T_Player;
	float radius;

	// Pickup
	bool StartSpawnPickup;
	float nextSpawnPickupTime;
	float DelayBetween_PickupSpawn;
	int MaxSpawn_Pickup;
	int currPickup_count;
	int EachSpawn_SpawnHowManyPickup;
	float LifeSpan_Pickup;

	#endregion

	#region Mono

	void Start()
	{
		radius = Singleton<MyGameManager>.Instance.m_planetRadius;
	}

	void Update()
	{
		// The cap is checked once per batch, not per pickup, so a batch can overshoot it. For
		// example, with a cap of 5, a count of 4 and a batch of 3, the count ends at 7.
		if (StartSpawnPickup && currPickup_count < MaxSpawn_Pickup)
		{
			if (Time.time >= nextSpawnPickupTime)
			{
				// Update Time
				nextSpawnPickupTime = Time.time + DelayBetween_PickupSpawn;

				// Spawn Pickup
				for (int i = 0; i < EachSpawn_SpawnHowManyPickup; i++)
				{
					Spawn_Pickups();
				}
			}
		}
	}

	#endregion

	//======================================//

	#region Methods

	#region Spawn Pickups
	public void Spawn_Pickups()
	{
		// Create Pool Item
		GameObject go = null;

		// Position Setup
		Vector3 centerPos = Vector3.zero;
		// onUnitSphere gives a unit direction, so scaling it by the radius puts the point on the
		// planet surface. With a radius of 28, the point is 28 units from the origin.
		Vector3 spawnPos = (Random.onUnitSphere * radius) + centerPos;
		go = Singleton<ObjectPoolingManager>.Instance.Spawn_A_Random_PickupPrefab(spawnPos);
		currPickup_count++;

		BasePickup pickup_cs = go.GetComponent<BasePickup>();

		if (pickup_cs)
		{
			// The count has already gone up even if the pooled object has no BasePickup to
			// initialise.
			pickup_cs.Init(LifeSpan_Pickup);
		}

		// Up
		go.transform.up = (go.transform.position - centerPos).normalized;

	}
	#endregion

	//======================================//

	public void SpawnPlayer()
	{
		// Create Pool Item
		GameObject go = Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_SpawnControllerPrefab(SpawnControllerType.PLAYER, Vector3.up * radius);

		// Init
		SpawnerController sC = go.GetComponent<SpawnerController>();

		if(sC)
		{
			// The player spawner sits at the top of the sphere, at (0, radius, 0). It gets
			// WARRIOR_1, the TOTAL values for enemy and move type, and a spawn duration of 2.
			sC.Init(HeroType.WARRIOR_1, EnemyType.TOTAL, EnemyMoveType.TOTAL, 2f);
		}
	}

	//======================================//

	#region Spawn Mob Enemy

	public void StartWaveSpawn(Wave wave)
	{
		// Start Pickup Spawn
		StartPickupSpawn();

		// Start Wave
		StartCoroutine(Delay_SpawnWave(wave));
	}

	public void StartPickupSpawn()
	{
		StartSpawnPickup = true;
	}

	public void ChangePickupSpawnSettings(int newMaxSpawn_Pickup, float newDelayBetween_PickupSpawn, int newEachSpawn_SpawnHowManyPickup, float newLifeSpan_Pickup)
	{
		// These values replace the old ones but leave currPickup_count alone. A lower cap
		// therefore pauses spawning until pickups are decremented below it.
		MaxSpawn_Pickup = newMaxSpawn_Pickup;
		DelayBetween_PickupSpawn = newDelayBetween_PickupSpawn;
		EachSpawn_SpawnHowManyPickup = newEachSpawn_SpawnHowManyPickup;
		LifeSpan_Pickup = newLifeSpan_Pickup;
	}

	public void DecrementPickup_CurrentCount()
	{
		currPickup_count--;
	}

	public void AddEnemyToTargetList(Transform newEnemy)
	{
		List_EnemyList.Add(newEnemy);
	}

	public void RemoveEnemyFromList(Transform enemyThatDied)
	{
		// Only the first matching entry is removed, so a transform added twice stays listed once
		// after a single removal.
		List_EnemyList.Remove(enemyThatDied);
	}

	public Transform Get_AnEnemyT()
	{
		if (List_EnemyList.Count <= 0)
		{
			// With no enemies listed, callers get null and must handle having no target.
			return null;
		}

		int index = Random.Range(0, List_EnemyList.Count);
		return List_EnemyList[index];
	}

	public void Set_PlayerTransform(Transform playerT)
	{
		T_Player = playerT;
	}

	public Transform GetPlayerTransform()
	{
		return T_Player;
	}

	IEnumerator Delay_SpawnWave(Wave wave)
	{
		Vector3 centerPos = Vector3.zero;
		GameObject go = null;
		Vector3 spawnPos = new Vector3();

		for (int i = 0; i < wave.ListOfEnemies.Count; i++)
		{
			// Facing // Xx, Yy
			int xFacePositiveDir = Random.Range(0, 2);
			int yFacePositiveDir = Random.Range(0, 2);
			// The facing signs and the axis order (six orderings of x, y, z) are drawn once per
			// group. Every member of a group therefore shares the same ring plane and direction.
			int index = Random.Range(0, 6);

			for (int e = 0; e < wave.ListOfEnemies[i].noOfSpawn; e++)
			{
				if(wave.ListOfEnemies[i].spawnFormationType == SpawnFormationType.RANDOM)
				{
					// Position Setup
					spawnPos = (Random.onUnitSphere * radius) + centerPos;
					go = Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_SpawnControllerPrefab(SpawnControllerType.ENEMY, spawnPos);

					// rotation // by default
					go.transform.rotation = Quaternion.identity;

					// Up
					go.transform.up = (go.transform.position - centerPos).normalized;

					// Init
					SpawnerController sC = go.GetComponent<SpawnerController>();

					if (sC)
					{
						sC.Init(
							heroType: HeroType.TOTAL,
							enemyType: wave.ListOfEnemies[i].enemyType,
							enemyMoveType: wave.ListOfEnemies[i].enemyMoveType,
							spawnDuration: wave.ListOfEnemies[i].SpawnDuration);
					}
				}

				// [Find In Ring]
				else if (wave.ListOfEnemies[i].spawnFormationType == SpawnFormationType.CIRCLE)
				{
					// Position: Next Position
					float progress = e * 1f / wave.ListOfEnemies[i].noOfSpawn;
					// CIRCLE spreads the spawns evenly around a full turn. With noOfSpawn 4,
					// progress is 0, 0.25, 0.5 and 0.75, giving angles of 0, 90, 180 and 270
					// degrees.
					float angle = progress * Mathf.PI * 2;

					// With z at 0, the point (x, y) lies at distance radius from the centre, so
					// the ring is a great circle of the sphere starting at (0, radius).
					float x = Mathf.Sin(angle) * radius;
					float y = Mathf.Cos(angle) * radius;
					float z = 0f;

					if (xFacePositiveDir == 0)
						x = -x;

					if (yFacePositiveDir == 0)
						y = -y;

					// Index chooses the plane. Cases 0 and 2 keep the ring in XY, 1 and 4 in XZ,
					// and 3 and 5 in YZ, with x and y swapping roles between cases.
					if (index == 0)
						spawnPos = new Vector3(x, y, z) + centerPos;

					else if (index == 1)
						spawnPos = new Vector3(x, z, y) + centerPos;

					else if (index == 2)
						spawnPos = new Vector3(y, x, z) + centerPos;

					else if (index == 3)
						spawnPos = new Vector3(y, z, x) + centerPos;

					else if (index == 4)
						spawnPos = new Vector3(z, x, y) + centerPos;

					else if (index == 5)
						spawnPos = new Vector3(z, y, x) + centerPos;

					go = Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_SpawnControllerPrefab(SpawnControllerType.ENEMY, spawnPos);
					go.transform.rotation = Quaternion.identity;
					go.transform.up = (go.transform.position - centerPos).normalized;

					// Init
					SpawnerController sC = go.GetComponent<SpawnerController>();

					if (sC)
					{
						sC.Init(
							heroType: HeroType.TOTAL,
							enemyType: wave.ListOfEnemies[i].enemyType,
							enemyMoveType: wave.ListOfEnemies[i].enemyMoveType,
							spawnDuration: wave.ListOfEnemies[i].SpawnDuration);
					}
				}

				// [Find In Line]
				else if (wave.ListOfEnemies[i].spawnFormationType == SpawnFormationType.LINE)
				{
					// Position
					float progress = e * ((wave.ListOfEnemies[i].GapBetweenSpawn_Line / 100) * 1f / wave.ListOfEnemies[i].noOfSpawn);
					// LINE covers only part of the turn, set by GapBetweenSpawn_Line as a
					// percentage. With a gap of 25 and 5 spawns, each step is 0.05 of a turn (18
					// degrees), so the spawns span 0 to 72 degrees. A gap of 100 matches CIRCLE.
					float angle = progress * Mathf.PI * 2;

					float x = Mathf.Sin(angle) * radius;
					float y = Mathf.Cos(angle) * radius;
					float z = 0f;

					if (xFacePositiveDir == 0)
						x = -x;

					if (yFacePositiveDir == 0)
						y = -y;

					if (index == 0)
						spawnPos = new Vector3(x, y, z) + centerPos;

					else if (index == 1)
						spawnPos = new Vector3(x, z, y) + centerPos;

					else if (index == 2)
						spawnPos = new Vector3(y, x, z) + centerPos;

					else if (index == 3)
						spawnPos = new Vector3(y, z, x) + centerPos;

					else if (index == 4)
						spawnPos = new Vector3(z, x, y) + centerPos;

					else if (index == 5)
						spawnPos = new Vector3(z, y, x) + centerPos;

					go = Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_SpawnControllerPrefab(SpawnControllerType.ENEMY, spawnPos);
					go.transform.rotation = Quaternion.identity;
					go.transform.up = (go.transform.position - Vector3.zero).normalized;

					// Init
					SpawnerController sC = go.GetComponent<SpawnerController>();

					if (sC)
					{
						sC.Init(
							heroType: HeroType.TOTAL,
							enemyType: wave.ListOfEnemies[i].enemyType,
							enemyMoveType: wave.ListOfEnemies[i].enemyMoveType,
							spawnDuration: wave.ListOfEnemies[i].SpawnDuration);
					}
				}

				// This wait also follows the last spawn of a group, before the group delay.
				// SetupForNextWave runs only after every group's waits have passed, so stopping
				// the coroutine earlier skips it.
				yield return new WaitForSeconds(wave.ListOfEnemies[i].DelayBetweenEachSpawn);
			}

			// Group Delay
			yield return new WaitForSeconds(wave.ListOfEnemies[i].DelayBetweenEachEnemyGroup);
		}

		// Update for next Wave
		Singleton<WaveManager>.Instance.SetupForNextWave();
	}

	#endregion

	//======================================//

	public void StopCooroutine()
	{
		// This also ends a running wave coroutine, so the next wave is never set up. Pickup
		// spawning in Update is not touched by this call.
		StopAllCoroutines();
	}

	#endregion
}
