/*
 * Runs one timed spawn point: Init pulls an enemy or hero from the pool at this position, then
 * Update eases it toward the spawner each frame. Half a second before the duration ends,
 * DieInSeconds hides the mesh as configured, then the particle, and calls Die, which returns the
 * character to its spawn position and starts its movement. An enemy that dies first also calls
 * Die, ending the spawn early.
 */
using UnityEngine;
using System.Collections;

public class SpawnerController : MonoBehaviour
{
	[Header("Basic Setup")]
	public bool Will_MeshDisappear;
	public bool Will_Particle_Disappear;

	[Header("Basic Spawn")]
	public HeroType heroType;
	public EnemyType enemyType;

	const float SPAWN_UNDERGROUND_THRESHOLD = 15f;

	[Header("Reference")]
	public GameObject GO_Particle;
	public GameObject GO_SpawnMesh;

	Transform T_Character;

	Vector3 startSpawnPosition;

	PlayerController player_cs;
	EnemyController enemy_cs;

	float LIFESPAN;

	Vector3 originalPosition;
	
	EnemyMoveType enemyMoveType;

	void OnEnable()
	{
	}

	public void Init(HeroType heroType, EnemyType enemyType, EnemyMoveType enemyMoveType, float spawnDuration)
	{
		this.heroType = heroType;
		this.enemyType = enemyType;
		this.enemyMoveType = enemyMoveType;

		GO_SpawnMesh.SetActive(true);
		GO_Particle.SetActive(true);

		LIFESPAN = spawnDuration;
		// With a duration of 2, the mesh hides at 1.5 s and Die runs at 2 s.
		StartCoroutine(DieInSeconds(LIFESPAN));

		// EnemyType.TOTAL and HeroType.TOTAL mean nothing of that kind is spawned; a spawned enemy
		// registers with the spawn manager and links back here.
		if (enemyType != EnemyType.TOTAL)
		{
			GameObject go = Singleton<ObjectPoolingManager>.Instance
				.Spawn_A_Specific_EnemyPrefab(enemyType, transform.position);
			
			go.transform.rotation = transform.rotation;

			Singleton<SpawnManager>.Instance.AddEnemyToTargetList(go.transform);
			
			originalPosition = go.transform.position;
			T_Character = go.transform;

			T_Character.position -= transform.position 
										- Vector3.zero.normalized * SPAWN_UNDERGROUND_THRESHOLD;

			enemy_cs = T_Character.GetComponent<EnemyController>();
			if (enemy_cs)
			{
				enemy_cs.SetSpawnController(this);
			}
		}

		if (heroType != HeroType.TOTAL)
		{
			// Camera Off For Cinematic Camera
			Camera.main.gameObject.SetActive(false);

			GameObject go 
				= Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_HeroPrefab(heroType, transform.position);
			
			go.transform.rotation = transform.rotation;

			Singleton<SpawnManager>.Instance.Set_PlayerTransform(go.transform);
			
			originalPosition = go.transform.position;
			T_Character = go.transform;

			T_Character.position -= transform.position 
									- Vector3.zero.normalized * SPAWN_UNDERGROUND_THRESHOLD;

			player_cs = T_Character.GetComponent<PlayerController>();
		}
		
		startSpawnPosition = transform.position;
	}
	
	void Update()
	{
		if (T_Character)
		{
			// Moves 3×deltaTime of the remaining gap each frame, about 5% at 60 fps, slowing as it
			// nears.
			T_Character.position = Vector3.Lerp(T_Character.position, transform.position, 3f * Time.deltaTime);
		}
	}

	public IEnumerator DieInSeconds(float waitForSec)
	{
		yield return new WaitForSeconds(waitForSec - 0.5f);
		
		if (Will_MeshDisappear)
		{
			GO_SpawnMesh.SetActive(false);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		if (Will_Particle_Disappear)
		{
			GO_Particle.SetActive(false);
		}

		Die();
	}

	public virtual void Die()
	{
		if (enemy_cs)
		{
			enemy_cs.transform.position = originalPosition;
			enemy_cs.Init(true, enemyMoveType);
		}
		
		if (player_cs)
		{
			player_cs.transform.position = originalPosition;
			player_cs.Init(true);
		}

		enemy_cs = null;
		player_cs = null;

		if (Will_MeshDisappear)
		{
			this.gameObject.SetActive(false);
		}

		// Stops the pending lifetime coroutine so an early Die from the enemy is not followed by a
		// second one.
		StopAllCoroutines();

		T_Character = null;
	}
}
