using System.Collections.Generic;
using UnityEngine;

// Helper Class
[System.Serializable]
public class PooledObject
{
	public GameObject Object;
	public int Amount;
}

/// <summary>
/// Keeps one pool list per prefab entry; each enum value, cast to int, indexes into its matching
/// array, so the inspector order must follow the enum order.
/// </summary>
public class ObjectPoolingManager : Singleton<ObjectPoolingManager>
{
	#region PooledObject

	public PooledObject[] SkillObjects; 
	public PooledObject[] EnemyObjects;
	public PooledObject[] ParticleObjects;
	public PooledObject[] HeroObjects;
	public PooledObject[] PickupObjects;
	public PooledObject[] SpawnControllerObjects;

	#endregion

	//======================================//

	#region Sprite

	public List<Sprite> ListOfHeroSprite;
	public List<Sprite> ListOfEnemySprite;

	#endregion

	//======================================//

	#region Pool List

	private List<GameObject>[] skillPool_List;
	private List<GameObject>[] enemyPool_List;
	private List<GameObject>[] particlePool_List;
	private List<GameObject>[] heroPool_List;
	private List<GameObject>[] pickupPool_List;
	private List<GameObject>[] spawnControllerPool_List;

	#endregion

	#region Mono

	/// <summary>
	/// Fills the pools in Awake so they are ready before any other script's Start asks for objects.
	/// </summary>
	private void Awake()
	{
		SetupPooling();
	}

	#endregion

	//======================================//

	#region Methods

	void SetupPooling()
	{
		// Setup Enemy
		enemyPool_List = new List<GameObject>[EnemyObjects.Length];
		// Each pool is built the same way: Amount inactive copies per prefab at a parked position,
		// grouped under this object. An Amount of zero leaves an empty list that grows on demand.
		GameObject go;

		for (int i = 0; i < EnemyObjects.Length; i++)
		{
			enemyPool_List[i] = new List<GameObject>();

			for (int e = 0; e < EnemyObjects[i].Amount; e++)
			{
				// Instantiate
				go = Instantiate(EnemyObjects[i].Object, new Vector3(0, 100, 0), EnemyObjects[i].Object.transform.rotation);
				go.SetActive(false);

				// Group it under current GameObject
				go.transform.parent = this.transform;

				// Add To List
				enemyPool_List[i].Add(go);
			}
		}

		// Setup SpawnController
		spawnControllerPool_List = new List<GameObject>[SpawnControllerObjects.Length];

		for (int i = 0; i < SpawnControllerObjects.Length; i++)
		{
			spawnControllerPool_List[i] = new List<GameObject>();

			for (int e = 0; e < SpawnControllerObjects[i].Amount; e++)
			{
				// Instantiate
				go = Instantiate(SpawnControllerObjects[i].Object, new Vector3(0, 100, 0), SpawnControllerObjects[i].Object.transform.rotation);
				go.SetActive(false);

				// Group it under current GameObject
				go.transform.parent = this.transform;

				// Add To List
				spawnControllerPool_List[i].Add(go);
			}
		}

		// Setup Pickup
		pickupPool_List = new List<GameObject>[PickupObjects.Length];

		for (int i = 0; i < PickupObjects.Length; i++)
		{
			pickupPool_List[i] = new List<GameObject>();

			for (int e = 0; e < PickupObjects[i].Amount; e++)
			{
				// Instantiate
				go = Instantiate(PickupObjects[i].Object, new Vector3(0, 100, 0), PickupObjects[i].Object.transform.rotation);
				go.SetActive(false);

				// Group it under current GameObject
				go.transform.parent = this.transform;

				// Add To List
				pickupPool_List[i].Add(go);
			}
		}

		// Setup Skill
		skillPool_List = new List<GameObject>[SkillObjects.Length];

		for (int i = 0; i < SkillObjects.Length; i++)
		{
			skillPool_List[i] = new List<GameObject>();

			for (int e = 0; e < SkillObjects[i].Amount; e++)
			{
				// Instantiate
				go = Instantiate(SkillObjects[i].Object, new Vector3(0, 100, 0), SkillObjects[i].Object.transform.rotation);
				go.SetActive(false);

				// Group it under current GameObject
				go.transform.parent = this.transform;

				// Add To List
				skillPool_List[i].Add(go);
			}
		}

		// Setup Particle
		particlePool_List = new List<GameObject>[ParticleObjects.Length];

		for (int i = 0; i < ParticleObjects.Length; i++)
		{
			particlePool_List[i] = new List<GameObject>();

			for (int e = 0; e < ParticleObjects[i].Amount; e++)
			{
				// Instantiate
				go = Instantiate(ParticleObjects[i].Object, new Vector3(0, 100, 0), ParticleObjects[i].Object.transform.rotation);
				go.SetActive(false);

				// Group it under current GameObject
				go.transform.parent = this.transform;

				// Add To List
				particlePool_List[i].Add(go);
			}
		}

		// Setup Hero
		heroPool_List = new List<GameObject>[HeroObjects.Length];

		for (int i = 0; i < HeroObjects.Length; i++)
		{
			heroPool_List[i] = new List<GameObject>();

			for (int e = 0; e < HeroObjects[i].Amount; e++)
			{
				// Instantiate
				go = Instantiate(HeroObjects[i].Object, new Vector3(0, 100, 0), HeroObjects[i].Object.transform.rotation);
				go.SetActive(false);

				// Group it under current GameObject
				go.transform.parent = this.transform;

				// Add To List
				heroPool_List[i].Add(go);
			}
		}
	}

	#region Get
	/// <summary>
	/// Sprite lists are indexed by enum value too, so their order must follow the enum.
	/// </summary>
	public Sprite Get_HeroTypeSprite(HeroType hT)
	{
		return ListOfHeroSprite[(int)hT];
	}

	public Sprite Get_EnemyTypeSprite(EnemyType eT)
	{
		return ListOfEnemySprite[(int)eT];
	}
	#endregion

	//======================================//

	#region Spawn Specific
	public GameObject Spawn_A_Specific_EnemyPrefab(EnemyType enemyType, Vector3 newPosition)
	{
		// Reuses the first inactive object; when none is free it instantiates another, so the pool
		// never refuses a request and grows without limit.
		int index = (int)enemyType;

		for (int i = 0; i < enemyPool_List[index].Count; i++)
		{
			if (!enemyPool_List[index][i].activeSelf)
			{
				// Fetch
				GameObject go = enemyPool_List[index][i];

				// Set Active: True
				go.SetActive(true);

				// Set up
				go.transform.position = newPosition;

				// Pass to others
				return go;
			}
		}

		// If it does not have enough capacity, Add in new Prefab
		GameObject newGO = Instantiate(EnemyObjects[index].Object);
		newGO.transform.position = newPosition;

		// Add To List
		enemyPool_List[index].Add(newGO);

		// Pass to others
		return newGO;
	}

	/// <summary>
	/// Same reuse-or-grow rule as the enemy pool.
	/// </summary>
	public GameObject Spawn_A_Specific_SkillPrefab(SkillType skillType, Vector3 newPosition)
	{
		int index = (int)skillType;

		for (int i = 0; i < skillPool_List[index].Count; i++)
		{
			if (!skillPool_List[index][i].activeSelf)
			{
				// Fetch
				GameObject go = skillPool_List[index][i];

				// Set Active: True
				go.SetActive(true);

				// Set up
				go.transform.position = newPosition;

				// Pass to others
				return go;
			}
		}

		// If it does not have enough capacity, Add in new Prefab
		GameObject newGO = Instantiate(SkillObjects[index].Object);
		newGO.transform.position = newPosition;

		// Add To List
		skillPool_List[index].Add(newGO);

		// Pass to others
		return newGO;
	}

	/// <summary>
	/// Same reuse-or-grow rule as the enemy pool.
	/// </summary>
	public GameObject Spawn_A_Specific_SpawnControllerPrefab(SpawnControllerType spawnControllerType, Vector3 newPosition)
	{
		int index = (int)spawnControllerType;

		for (int i = 0; i < spawnControllerPool_List[index].Count; i++)
		{
			if (!spawnControllerPool_List[index][i].activeSelf)
			{
				// Fetch
				GameObject go = spawnControllerPool_List[index][i];

				// Set Active: True
				go.SetActive(true);

				// Set up
				go.transform.position = newPosition;

				// Pass to others
				return go;
			}
		}

		// If it does not have enough capacity, Add in new Prefab
		GameObject newGO = Instantiate(SpawnControllerObjects[index].Object);
		newGO.transform.position = newPosition;

		// Add To List
		spawnControllerPool_List[index].Add(newGO);

		// Pass to others
		return newGO;
	}

	/// <summary>
	/// Same reuse-or-grow rule as the enemy pool.
	/// </summary>
	public GameObject Spawn_A_Specific_PickupPrefab(PickupType pickupType, Vector3 newPosition)
	{
		int index = (int)pickupType;

		for (int i = 0; i < pickupPool_List[index].Count; i++)
		{
			if (!pickupPool_List[index][i].activeSelf)
			{
				// Fetch
				GameObject go = pickupPool_List[index][i];

				// Set Active: True
				go.SetActive(true);

				// Set up
				go.transform.position = newPosition;

				// Pass to others
				return go;
			}
		}

		// If it does not have enough capacity, Add in new Prefab
		GameObject newGO = Instantiate(PickupObjects[index].Object);
		newGO.transform.position = newPosition;

		// Add To List
		pickupPool_List[index].Add(newGO);

		// Pass to others
		return newGO;
	}

	/// <summary>
	/// Same reuse-or-grow rule as the enemy pool.
	/// </summary>
	public GameObject Spawn_A_Specific_ParticlePrefab(ParticleType particleType, Vector3 newPosition)
	{
		int index = (int)particleType;

		for (int i = 0; i < particlePool_List[index].Count; i++)
		{
			if (!particlePool_List[index][i].activeSelf)
			{
				// Fetch
				GameObject go = particlePool_List[index][i];

				// Set Active: True
				go.SetActive(true);

				// Set up
				go.transform.position = newPosition;

				// Pass to others
				return go;
			}
		}

		// If it does not have enough capacity, Add in new Prefab
		GameObject newGO = Instantiate(ParticleObjects[index].Object);
		newGO.transform.position = newPosition;

		// Add To List
		particlePool_List[index].Add(newGO);

		// Pass to others
		return newGO;
	}

	/// <summary>
	/// Same reuse-or-grow rule as the enemy pool.
	/// </summary>
	public GameObject Spawn_A_Specific_HeroPrefab(HeroType heroType, Vector3 newPosition)
	{
		int index = (int)heroType;

		for (int i = 0; i < heroPool_List[index].Count; i++)
		{
			if (!heroPool_List[index][i].activeSelf)
			{
				// Fetch
				GameObject go = heroPool_List[index][i];

				// Set Active: True
				go.SetActive(true);

				// Set up
				go.transform.position = newPosition;

				// Pass to others
				return go;
			}
		}

		// If it does not have enough capacity, Add in new Prefab
		GameObject newGO = Instantiate(HeroObjects[index].Object);
		newGO.transform.position = newPosition;

		// Add To List
		heroPool_List[index].Add(newGO);

		// Pass to others
		return newGO;
	}

	#endregion

	//======================================//

	#region Spawn Random
	public GameObject Spawn_A_Random_EnemyPrefab(Vector3 newPosition)
	{
		// The int upper bound is exclusive; with one enemy type this always yields 0.
		int index = Random.Range(0, (int)EnemyType.TOTAL);

		for (int i = 0; i < enemyPool_List[index].Count; i++)
		{
			if (!enemyPool_List[index][i].activeSelf)
			{
				// Fetch
				GameObject go = enemyPool_List[index][i];

				// Set Active: True
				go.SetActive(true);

				// Set up
				go.transform.position = newPosition;

				// Pass to others
				return go;
			}
		}

		// If it does not have enough capacity, Add in new Prefab
		GameObject newGO = Instantiate(EnemyObjects[index].Object);
		newGO.transform.position = newPosition;

		// Add To List
		enemyPool_List[index].Add(newGO);

		// Pass to others
		return newGO;
	}

	public GameObject Spawn_A_Random_SkillPrefab(Vector3 newPosition)
	{
		// Picks any skill type, parts included; SkillObjects needs an entry for each or the lookup
		// throws.
		int index = Random.Range(0, (int)SkillType.TOTAL);

		for (int i = 0; i < skillPool_List[index].Count; i++)
		{
			if (!skillPool_List[index][i].activeSelf)
			{
				// Fetch
				GameObject go = skillPool_List[index][i];

				// Set Active: True
				go.SetActive(true);

				// Set up
				go.transform.position = newPosition;

				// Pass to others
				return go;
			}
		}

		// If it does not have enough capacity, Add in new Prefab
		GameObject newGO = Instantiate(SkillObjects[index].Object);
		newGO.transform.position = newPosition;

		// Add To List
		skillPool_List[index].Add(newGO);

		// Pass to others
		return newGO;
	}

	public GameObject Spawn_A_Random_ParticlePrefab(Vector3 newPosition)
	{
		// ParticleObjects needs an entry for each particle type or the lookup throws.
		int index = Random.Range(0, (int)ParticleType.TOTAL);

		for (int i = 0; i < particlePool_List[index].Count; i++)
		{
			if (!particlePool_List[index][i].activeSelf)
			{
				// Fetch
				GameObject go = particlePool_List[index][i];

				// Set Active: True
				go.SetActive(true);

				// Set up
				go.transform.position = newPosition;

				// Pass to others
				return go;
			}
		}

		// If it does not have enough capacity, Add in new Prefab
		GameObject newGO = Instantiate(ParticleObjects[index].Object);
		newGO.transform.position = newPosition;

		// Add To List
		particlePool_List[index].Add(newGO);

		// Pass to others
		return newGO;
	}

	public GameObject Spawn_A_Random_HeroPrefab(Vector3 newPosition)
	{
		// The int upper bound is exclusive; with one hero type this always yields 0.
		int index = Random.Range(0, (int)HeroType.TOTAL);

		for (int i = 0; i < heroPool_List[index].Count; i++)
		{
			if (!heroPool_List[index][i].activeSelf)
			{
				// Fetch
				GameObject go = heroPool_List[index][i];

				// Set Active: True
				go.SetActive(true);

				// Set up
				go.transform.position = newPosition;

				// Pass to others
				return go;
			}
		}

		// If it does not have enough capacity, Add in new Prefab
		GameObject newGO = Instantiate(HeroObjects[index].Object);
		newGO.transform.position = newPosition;

		// Add To List
		heroPool_List[index].Add(newGO);

		// Pass to others
		return newGO;
	}

	public GameObject Spawn_A_Random_PickupPrefab(Vector3 newPosition)
	{
		// PickupObjects needs an entry for each pickup type.
		int index = Random.Range(0, (int)PickupType.TOTAL);

		for (int i = 0; i < pickupPool_List[index].Count; i++)
		{
			if (!pickupPool_List[index][i].activeSelf)
			{
				// Fetch
				GameObject go = pickupPool_List[index][i];

				// Set Active: True
				go.SetActive(true);

				// Set up
				go.transform.position = newPosition;

				// Pass to others
				return go;
			}
		}

		// If it does not have enough capacity, Add in new Prefab
		GameObject newGO = Instantiate(PickupObjects[index].Object);
		newGO.transform.position = newPosition;

		// Add To List
		pickupPool_List[index].Add(newGO);

		// Pass to others
		return newGO;
	}
	#endregion

	#endregion
}
