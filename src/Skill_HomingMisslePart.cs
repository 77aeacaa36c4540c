/*
 * Drives one homing missile part that orbits the world origin while chasing enemies. Each frame
 * Update first settles its target. With no target it asks SpawnManager for one, and if none is
 * left it bursts into a particle and deactivates. A dead target is swapped for a new one, and a
 * live target has the mesh turned toward it. The orbit around the origin runs every frame, and
 * contact with an enemy or a wall ends the part.
 */
using UnityEngine;

public class Skill_HomingMisslePart : BaseSkill
{
    public Transform T_MyMesh;
    private Transform T_Enemy;
    private EnemyController enemy_cs;
    private Vector3 faceDir;
    private float faceAngle;

    /// <summary>
    /// Used as the Lerp weight times deltaTime. At 60 fps the weight is 180/60 = 3, which
    /// Mathf.Lerp clamps to 1, so the turn completes within one frame.
    /// </summary>
    private float MOVE_ROTATE_SPEED = 180;
    private float RADIUS_WHEN_FAR = 40;
    private float ATTACK_RANGE = 1;

    public override void Update()
    {
        if (T_Enemy)
        {
            if (enemy_cs)
            {
                if (!T_Enemy)
                {
                    return;
                }
                if (enemy_cs.IsEnemyDead())
                {
                    T_Enemy = Singleton<SpawnManager>.Instance.Get_AnEnemyT();
                    if (T_Enemy == null)
                    {
                        // No enemy left, die already
                        PrematureDie();
                    }
                    else
                    {
                        if (!T_Enemy)
                        {
                            return;
                        }
                        enemy_cs = T_Enemy.GetComponent<EnemyController>();
                    }
                }
                else
                {
                    Update_AI_PathFind_Movement();
                }
            }
            else
            {
                if (!T_Enemy)
                {
                    return;
                }
                // A target without an EnemyController can't be tracked, so the part ends itself.
                enemy_cs = T_Enemy.GetComponent<EnemyController>();
                if (!enemy_cs)
                {
                    PrematureDie();
                }
            }
        }
        else
        {
            // Find another enemy to target
            T_Enemy = Singleton<SpawnManager>.Instance.Get_AnEnemyT();
            if (T_Enemy == null)
            {
                // No enemy left, die already
                PrematureDie();
            }
        }

        // Move constantly
        transform.RotateAround(Vector3.zero, T_MyMesh.right, MOVEMENT_SPEED * Time.deltaTime);
    }

    public void PrematureDie()
    {
        Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_ParticlePrefab(hurtParticleType, transform.position);
        Die();
    }

    private void Update_AI_PathFind_Movement()
    {
        if (!T_Enemy)
        {
            return;
        }
        // Do up direction
        moveDir = transform.InverseTransformPoint(T_Enemy.transform.position);
        // Target position in this part's local space, so the x and z used below are relative to
        // the part's own axes.
        moveDir.Normalize();
        faceDir = moveDir;

        // Check if far
        if (Vector3.Distance(transform.position, T_Enemy.position) > RADIUS_WHEN_FAR)
        {
        }
        // Check if within radius
        else if (Vector3.Distance(transform.position, T_Enemy.position) < ATTACK_RANGE)
        {
            moveDir = Vector3.zero; // Stop Moving
        }
        else
        {
        }

        // Determine what direction to face
        if (faceDir != Vector3.zero)
        {
            // Local x and z of the target give a heading about the local y axis.
            faceAngle = GetAngleFromJoystickDirection(new Vector2(faceDir.x, faceDir.z));
            T_MyMesh.localEulerAngles = new Vector3(0, Mathf.Lerp(T_MyMesh.localEulerAngles.y, faceAngle, (MOVE_ROTATE_SPEED) * Time.deltaTime), 0);
        }
    }
    public float GetAngleFromJoystickDirection(Vector2 p_vector2)
    {
        // Atan2(x, y) measures clockwise from +y, from -180 to 180. Negative x results are shifted
        // by 360, so the result lies from 0 to 360. For example, (1, 0) gives 90, (-1, 0) gives
        // -90 + 360 = 270, and (0, 1) gives 0.
        if (p_vector2.x < 0)
        {
            return 360 - (Mathf.Atan2(p_vector2.x, p_vector2.y) * Mathf.Rad2Deg * -1);
        }
        else
        {
            return Mathf.Atan2(p_vector2.x, p_vector2.y) * Mathf.Rad2Deg;
        }
    }

    public override void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Enemy")
        {
            EnemyController enemy_cs = col.GetComponent<EnemyController>();
            if (enemy_cs)
            {
                if (!enemy_cs.IsEnemyDead())
                {
                    Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_ParticlePrefab(hurtParticleType, enemy_cs.transform.position);
                    enemy_cs.Die();
                }
                // The part is used up on contact with any enemy, even one that is already dead.
                Die();
            }
        }
        if (col.tag == "Wall")
        {
            Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_ParticlePrefab(hurtParticleType, transform.position);
            Die();
        }
    }
}
