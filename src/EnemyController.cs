/*
 * Drives a pooled enemy that orbits the world origin and, when homing, turns its mesh toward the
 * player. A spawner enables it and then calls Init to start movement; until then Update does
 * nothing. Touching a wall trigger kills it: Die scores one point, tells its spawner, leaves the
 * enemy list and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour
{
	public EnemyMoveType moveType;
	public Transform T_MyMesh;

	CharacterStatus status = CharacterStatus.NORMAL;

	Transform T_Player;
	Vector3 moveDir;
	Vector3 faceDir;
	float faceAngle;

	float MOVEMENT_SPEED = 40f;
	float MOVE_ROTATE_SPEED = 180f;

	float RADIUS_WHEN_FAR = 40f;
	float ATTACK_RANGE = 1f;

	bool IsDead = false;
	const float DieAnimationDuration = 0.1f;

	bool StartMove = false;

	SpawnerController spawnerController_cs;


	public void Init (bool move, EnemyMoveType newMoveType)
	{
		StartMove = move;
		moveType = newMoveType;
		if (moveType == EnemyMoveType.HOMING)
		{
			if (!T_Player)
			{
				T_Player = Singleton<SpawnManager>.Instance.GetPlayerTransform();
			}
		}
	}

	public void SetSpawnController(SpawnerController newSpawnerController_cs)
	{
		spawnerController_cs = newSpawnerController_cs;
	}

	/// <summary>
	/// Pooled objects are re-enabled, so this clears the dead flag and halts motion until Init runs
	/// again.
	/// </summary>
	void OnEnable()
	{
		status = CharacterStatus.NORMAL;
		StartMove = false;
		IsDead = false;
	}
	
	void Update()
	{
		if (!StartMove)
			return;
		
		if (IsDead)
			return;
		
		if (status == CharacterStatus.NORMAL)
		{
			if (moveType == EnemyMoveType.MOVE)
			{
				// Orbits the origin about the mesh's right axis at 40 degrees per second, so
				// turning the mesh steers the orbit.
				transform.RotateAround(Vector3.zero, T_MyMesh.right, MOVEMENT_SPEED * Time.deltaTime);
			}
			else if (moveType == EnemyMoveType.HOMING)
			{
				transform.RotateAround(Vector3.zero, T_MyMesh.right, MOVEMENT_SPEED * Time.deltaTime);
				Update_AI_PathFind_Movement();
			}
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Wall")
		{
			Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_ParticlePrefab
				(ParticleType.HURT_RED, transform.position);

			Die();
		}
	}

	void Update_AI_PathFind_Movement()
	{
		// Player position in this object's local space, normalized; only its x and z are used to
		// face the mesh.
		moveDir = this.transform.InverseTransformPoint(T_Player.transform.position);
		moveDir.Normalize();

		faceDir = moveDir;
		
		if (T_Player)
		{
			if (Vector3.Distance(this.transform.position, T_Player.position) > RADIUS_WHEN_FAR)
			{
			}
			else if (Vector3.Distance(transform.position, T_Player.position) < ATTACK_RANGE)
			{
				moveDir = Vector3.zero;
			}
		}
		
		if (faceDir != Vector3.zero)
		{
			faceAngle = GetAngleFromJoystickDirection(new Vector2(faceDir.x, faceDir.z));
			T_MyMesh.localEulerAngles = new Vector3(0 
			                                           , Mathf.Lerp(T_MyMesh.localEulerAngles.y
			                                                        , faceAngle, MOVE_ROTATE_SPEED*Time.deltaTime)
			                                           , 0);
		}
	}

	/// <summary>
	/// Atan2(x, y) measures degrees from +y toward +x in (-180, 180]; a negative x adds 360, giving
	/// 0 to 360, e.g. (-1, 0) gives -90 and then 270.
	/// </summary>
	public float GetAngleFromJoystickDirection(Vector2 p_vector2)
	{
		if(p_vector2.x < 0)
		{
			return 360-(Mathf.Atan2(p_vector2.x,p_vector2.y) * Mathf.Rad2Deg*-1);
		}
		else
		{
			return Mathf.Atan2(p_vector2.x,p_vector2.y) * Mathf.Rad2Deg;
		}
	}

	public void Die()
	{
		// The spawner link is cleared after use so a second Die does not notify the spawner again.
		if (spawnerController_cs)
		{
			spawnerController_cs.Die();

			spawnerController_cs = null;
		}

		IsDead = true;

		Singleton<UI_GameplayManager>.Instance.IncrementScore(1);

		Singleton<SpawnManager>.Instance.RemoveEnemyFromList(this.transform);

		this.gameObject.SetActive(false);
		StopAllCoroutines();
	}

	IEnumerator Co_Dead(float waitForSec)
	{
		yield return new WaitForSeconds(waitForSec);
		
		gameObject.SetActive(false);
	}

	public bool IsEnemyDead()
	{
		return IsDead;
	}
}
