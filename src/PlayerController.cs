/*
 * Moves the player over a sphere centred on the world origin from keyboard or tilt input, turns
 * its mesh to face the input, and fires a held skill on click or Space. Start reads the control
 * type once, and Init must follow each enable because OnEnable stops movement. Touching a wall or
 * an enemy runs Co_Dead, which stops updates, spawns a hurt particle, and after 0.1 s destroys the
 * mesh and ends the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class PlayerController : MonoBehaviour
{
	const float TILT_SENSITIVITY = 8f;
	const float IGNORE_TILT_THRESHOLD = 0.1f;

	[Header("Movement Setup")]
	float MAX_MOVEMENT_SPEED = 60f;
	
	float MOVEMENT_ROTATE_LERP_MULTIPIER = 8;

	[Header("Reference")]
	public Transform T_MyMesh;
	
	#region DeviceAcceleration
	Vector3 HOLD_PHONE_HALFWAY = new Vector3(0.35f, 0, 0);
	#endregion

	Vector3 moveDir;
	float faceAngle;

	ControlType controlType;

	[Header("Pick Die Particle")]
	public ParticleType hurtParticleType;

	Vector3 impactDir;

	bool IsKnockedBack = false;
	float nextKnockBackFinish;
	const float KNOCK_BACK_DURATION = 0.2f;
	const float KNOCK_BACK_SPEED = 5f;
	const float MAX_KNOCK_BACK_SPEED = 100f;
	float curr_knockback_speed;

	/// <summary>
	/// SkillType.TOTAL means no skill is held.
	/// </summary>
	SkillType holdingSkillType = SkillType.TOTAL;
	public GameObject GO_Store_KOTL_Skill;
    
	bool IsDead = false;
	const float DieAnimationDuration = 0.5f;

	float speed;
	
	bool StartMove = false;

	public void Init (bool move)
	{
		StartMove = move;

		holdingSkillType = SkillType.TOTAL;
		Singleton<WaveManager>.Instance.Init(true);
	}

	#region Get Status Information
	public Vector3 Get_TMeshEulerAngle()
	{
		return T_MyMesh.localEulerAngles;
	}
	
	public Quaternion Get_TMeshRotation()
	{
		return T_MyMesh.rotation;
	}
	
	/// <summary>
	/// Degrees from +y toward +x in 0 to 360, e.g. (0, 1) gives 0 and (-1, 0) gives 270.
	/// </summary>
	public float Get_AngleFromJoystickDirection(Vector2 dir)
	{
		if (dir.x < 0)
		{
			return 360 - (Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg * -1);
		}
		else
		{
			return Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
		}
	}
	#endregion
    
	void UpdateControllerInput()
	{
		if (controlType == ControlType.WASD)
		{
			// Vertical input becomes local x and horizontal becomes negative z; each axis under
			// 0.1 is zeroed, then clamped to ±1.
			moveDir = new Vector3(Input.GetAxis("Vertical")
			                      , 0
			                      , -Input.GetAxis("Horizontal"));

			if (Mathf.Abs(moveDir.x) < IGNORE_TILT_THRESHOLD)
			{
				moveDir.x = 0;
			}
			
			if (Mathf.Abs(moveDir.z) < IGNORE_TILT_THRESHOLD)
			{
				moveDir.z = 0;
			}

			moveDir.x = Mathf.Clamp(moveDir.x, -1.0f, 1.0f);
			moveDir.z = Mathf.Clamp(moveDir.z, -1.0f, 1.0f);
		}
		else if (controlType == ControlType.TILT)
		{
			// With acceleration.y at -0.35 the offset cancels; after scaling by 8, a raw deviation
			// under 0.0125 falls in the dead zone and one over 0.125 saturates at 1.
			moveDir = new Vector3(Input.acceleration.y
			                      , 0
			                      , -Input.acceleration.x) + HOLD_PHONE_HALFWAY;
			
			moveDir *= TILT_SENSITIVITY;
			
			if (Mathf.Abs(moveDir.x) < IGNORE_TILT_THRESHOLD)
			{
				moveDir.x = 0;
			}
			
			if (Mathf.Abs(moveDir.z) < IGNORE_TILT_THRESHOLD)
			{
				moveDir.z = 0;
			}
			
			moveDir.x = Mathf.Clamp(moveDir.x, -1.0f, 1.0f);
			moveDir.z = Mathf.Clamp(moveDir.z, -1.0f, 1.0f);
		}

		if ((Input.GetMouseButtonDown(0)) || (Input.GetKeyDown(KeyCode.Space)))
		{
			// Clicks over UI elements do not fire the skill.
			if (!EventSystem.current.IsPointerOverGameObject())
			{
				if (holdingSkillType != SkillType.TOTAL)
				{
					GameObject go = Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_SkillPrefab(
						holdingSkillType, 
						transform.position);
					
					go.transform.rotation = Get_TMeshRotation();
					
					if (holdingSkillType == SkillType.KOTL_BLAST)
					{
						Skill_KotlBlast skillKotlBlast_cs = go.GetComponent<Skill_KotlBlast>();
						if (skillKotlBlast_cs)
						{
							skillKotlBlast_cs.Init();
						}
					}
					
					// Firing consumes the skill and hides the stored-skill indicator.
					holdingSkillType = SkillType.TOTAL;
					
					GO_Store_KOTL_Skill.SetActive(false);
				}
			}
		}
		
		// Degrees to turn this frame: full input on one axis gives 60 degrees per second, a
		// diagonal up to about 85.
		speed = moveDir.magnitude * MAX_MOVEMENT_SPEED * Time.deltaTime;

		// The facing angle is taken from local input before moveDir is turned into a world axis.
		faceAngle = Get_AngleFromJoystickDirection(new Vector2(-moveDir.z, moveDir.x));

		moveDir = transform.TransformDirection(moveDir);
	}

	void Update_Movement()
	{
		if (moveDir != Vector3.zero)
		{
			// moveDir is the rotation axis about the origin, so the body slides over the sphere
			// perpendicular to it.
			transform.RotateAround(Vector3.zero, moveDir, speed);
		}
	}
	
	void Update_Rotation()
	{
		if (moveDir != Vector3.zero)
		{
			// LerpAngle takes the short way round, so crossing 0/360 does not spin the mesh the
			// long way.
			T_MyMesh.localEulerAngles = new Vector3(0, Mathf.LerpAngle(T_MyMesh.localEulerAngles.y, faceAngle, MOVEMENT_ROTATE_LERP_MULTIPIER*Time.deltaTime), 0);
		}
	}

	public bool IsHoldingOnToSkillType()
	{
		if (holdingSkillType == SkillType.TOTAL)
		{
			return false;
		}
		
		
		return true;
	}

	public void StoreSkillType(SkillType newSkillType)
	{
		holdingSkillType = newSkillType;
		
		if (holdingSkillType == SkillType.KOTL_BLAST)
		{
			GO_Store_KOTL_Skill.SetActive(true);
		}
	}

	void OnEnable()
	{
		StartMove = false;
	}

	void Start()
	{
		controlType = Singleton<MyGameManager>.Instance.GetControlType();
	}
	
	void Update()
	{
		if (!StartMove)
			return;
		
		if (IsDead)
			return;

		// Input is read every frame, even during knockback, so moveDir stays current.
		UpdateControllerInput();

		if (IsKnockedBack)
		{
			if (Time.time >= nextKnockBackFinish)
			{
				IsKnockedBack = false;
			}
			else
			{
				// Lerping from 100 toward 0 by 2×deltaTime gives about 96.8 at 60 fps.
				curr_knockback_speed = Mathf.Lerp (MAX_KNOCK_BACK_SPEED, 0, 2 * Time.deltaTime);

				transform.RotateAround(Vector3.zero, T_MyMesh.right, -moveDir.z * curr_knockback_speed * Time.deltaTime);
			}
		}
		else
		{
			Update_Movement();
			Update_Rotation();
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.transform.tag == "Wall")
		{
			StartCoroutine(Co_Dead(IGNORE_TILT_THRESHOLD));
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Enemy")
		{
			StartCoroutine(Co_Dead(IGNORE_TILT_THRESHOLD));
		}
	}

	IEnumerator Co_Dead(float waitForSec)
	{
		// A disabled script still gets contacts, so a second touch within the delay stops here.
		if (IsDead)
			yield break;
		IsDead = true;

		Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_ParticlePrefab(hurtParticleType, transform.position);

		// Disabling the component halts Update while this coroutine continues to its end.
		this.enabled = false;

		yield return new WaitForSeconds(waitForSec);

		Destroy(T_MyMesh.gameObject);
		
		Singleton<MyGameManager>.Instance.EndGame();
	}
}
