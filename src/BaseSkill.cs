/*
 * Gives pooled skill objects their shared behaviour. Each enable restarts a LIFESPAN timer and
 * sets the trail's visibility. Update moves the object along moveDir, and a trigger with a live
 * enemy spawns a hurt particle and kills that enemy. Subclasses override these virtual members,
 * and Die deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Timed_Collider_Settings
{
    /// <summary>
    /// Seconds the collider stays off before DelayToOnCollider turns it on.
    /// </summary>
    public float Delay_Before_On_Col;
    /// <summary>
    /// Seconds it then stays on before being turned off again.
    /// </summary>
    public float On_Col_For_HowLong;
}

public class BaseSkill : MonoBehaviour
{
    [Header("Basic Setup")]
    public float LIFESPAN = 3;
    public float MOVEMENT_SPEED;

    [Header("Trail Setup")]
    public bool ShowTrail;
    public GameObject GO_TrailGO;

    [Header("Select Hurt Particle")]
    public ParticleType hurtParticleType;

    [HideInInspector]
    public Vector3 moveDir;

    [HideInInspector]
    float nextOnColTime;
    public Timed_Collider_Settings Timed_Collider_Setup;

    public virtual void OnEnable()
    {
        // Clears timers left over from an earlier use before starting a fresh lifespan.
        StopAllCoroutines();
        StartCoroutine(DieInSeconds(LIFESPAN));
        GO_TrailGO.SetActive(ShowTrail);
    }
    
    public void ShowTrailFunction(bool show)
    {
        GO_TrailGO.SetActive(show);
    }

    /// <summary>
    /// Must be run with StartCoroutine. Without a Collider it only waits out both delays.
    /// </summary>
    public IEnumerator DelayToOnCollider()
    {
        // Make collider not show
        Collider col = GetComponent<Collider>();
        if (col)
        {
            col.enabled = false;
        }
        yield return new WaitForSeconds(Timed_Collider_Setup.Delay_Before_On_Col);
        // After X secs, make col show
        if (col)
        {
            col.enabled = true;
        }
        yield return new WaitForSeconds(Timed_Collider_Setup.On_Col_For_HowLong);
        if (col)
        {
            col.enabled = false;
        }
    }

    // Move Particle straight
    public virtual void Update()
    {
        // moveDir has to be set by the caller, and while it is zero the skill stays still.
        transform.position += (moveDir * MOVEMENT_SPEED * Time.deltaTime);
    }

    // Damage
    public virtual void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Enemy")
        {
            EnemyController enemy_cs = col.GetComponent<EnemyController>();
            // The skill is not used up by a hit, so it can kill several enemies during its
            // lifespan.
            if (enemy_cs && (!enemy_cs.IsEnemyDead()))
            {
                Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_ParticlePrefab(hurtParticleType, enemy_cs.transform.position);

                enemy_cs.Die();
            }
        }
    }

    public virtual IEnumerator DieInSeconds(float waitForSec)
    {
        yield return new WaitForSeconds(waitForSec);
        Debug.Log("Die after IEnumerator");
        Die();
    }

    public virtual void Die()
    {
        gameObject.SetActive(false);
        StopAllCoroutines();
    }
}
