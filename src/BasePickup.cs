/*
 * Runs a pooled pickup that bobs and spins until a timer, the player or a wall removes it. A
 * spawner calls Init to reset the bob state and start the lifespan timer, and Update then animates
 * the mesh each frame. On touching the player it either fires its skill at once through the
 * pooling manager or hands its skill type to the player. Every removal goes through Die, which
 * also lowers the spawn manager's pickup count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasePickup : MonoBehaviour
{
    [Header("Basic Setup")]
    public SkillType skillType;
    public PickupUsage pickupUsage;
    private float LIFESPAN;

    [Header("Choose Particles")]
    public ParticleType PS_CollectType;

    [Header("Reference")]
    public Transform T_Mesh;

    private float HeightLerpSpeed = 2;
    private float RotateSpeed = 200;
    private Vector2 height = new Vector2(0, 1);
    float modifier = 1;
    private float t;
    private PlayerController player_cs;

    // Use this when something spawns it
    public void Init(float newLifespan)
    {
        // Resets the bob phase and direction so a reused instance starts at the bottom of its
        // cycle, moving up.
        modifier = 1;
        t = 0;
        T_Mesh.localPosition = new Vector3(0, T_Mesh.localPosition.y + height.y, 0);
        LIFESPAN = newLifespan;
        StartCoroutine(DieInSeconds(LIFESPAN));
    }

    private void Update()
    {
        // Bob up and down
        if (t > 1)
        {
            t = 1;
            modifier = -modifier;
        }
        else if (t < 0)
        {
            t = 0;
            modifier = -modifier;
        }
        // t ping-pongs between 0 and 1 at 2 per second, so one up-and-down cycle takes a second.
        // The bound is checked before stepping, so t can overshoot by one frame's step, and
        // Vector3.Lerp clamps that.
        t += HeightLerpSpeed * modifier * Time.deltaTime;
        T_Mesh.localPosition = Vector3.Lerp(Vector3.up * height.x, Vector3.up * height.y, t);
        
        // Rotation
        T_Mesh.Rotate((Vector3.up * RotateSpeed * Time.deltaTime));
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            player_cs = col.GetComponent<PlayerController>();
            if (player_cs)
            {
                // The skill spawns at the pickup's position, facing the way the player's mesh
                // faces. Only KOTL_BLAST and HOMING_MISSLE get an Init call.
                if (pickupUsage == PickupUsage.ACTIVATE_IMMEDIATELY)
                {
                    // Pick up
                    GameObject GO = Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_SkillPrefab(skillType, transform.position);
                    GO.transform.rotation = player_cs.Get_TMeshRotation();

                    if (skillType == SkillType.KOTL_BLAST)
                    {
                        Skill_KotlBlast go_cs = GO.GetComponent<Skill_KotlBlast>();
                        if (go_cs)
                        {
                            go_cs.Init();
                        }
                    }
                    else if (skillType == SkillType.HOMING_MISSLE)
                    {
                        Skill_HomingMissle go_cs = GO.GetComponent<Skill_HomingMissle>();
                        if (go_cs)
                        {
                            go_cs.Init();
                        }
                    }
                    Die();
                }
                else if (pickupUsage == PickupUsage.ACTIVATE_BY_TOUCH)
                {
                    // A player already holding a skill leaves the pickup in place until its
                    // lifespan ends.
                    if (!player_cs.IsHoldingOnToSkillType())
                    {
                        player_cs.StoreSkillType(skillType);
                        Die();
                    }
                }
            }
        }
        if (col.tag == "Wall")
        {
            Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_ParticlePrefab(PS_CollectType, transform.position);
            Die();
        }
    }

    public virtual IEnumerator DieInSeconds(float waitForSec)
    {
        yield return new WaitForSeconds(waitForSec);
        Die();
    }

    public virtual void Die()
    {
        Singleton<SpawnManager>.Instance.DecrementPickup_CurrentCount();
        gameObject.SetActive(false);
        // Also ends the pending DieInSeconds timer, so a pickup removed by a trigger decrements
        // the count only once.
        StopAllCoroutines();
    }
}
