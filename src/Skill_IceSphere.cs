/*
 * Grows a sphere from startSize toward maxSize for expandDuration seconds, holds it for
 * expanded_stayDuration, then deactivates it, killing any live enemy it touches.
 */
using UnityEngine;

public class Skill_IceSphere : BaseSkill
{
    [Header("Override Setup")]
    public float startSize;
    public float maxSize;
    public float expandSpeed;
    public float expandDuration;
    public float expanded_stayDuration;

    public float nextExpandDuration;
    public float nextExpandedDuration;
    private float currScale, t;

    public override void OnEnable()
    {
        // Replaces the base OnEnable, so LIFESPAN and the trail setting are not applied. For
        // example, enabled at time 10 with durations 1 and 2, it grows until 11 and holds until
        // 13; either Update or the timer then calls Die.
        t = 0;
        currScale = startSize;
        transform.localScale = (Vector3.one * startSize);
        StartCoroutine(DieInSeconds(expandDuration + expanded_stayDuration));
        nextExpandDuration = Time.time + expandDuration;
        nextExpandedDuration = nextExpandDuration + expanded_stayDuration;
    }

    public override void Update()
    {
        // Expand
        if (Time.time >= nextExpandDuration)
        {
            if (Time.time >= nextExpandedDuration)
            {
                // Die
                Die();
            }
            else
            {
                Debug.Log("Staying Expanded");
            }
        }
        else
        {
            currScale += (expandSpeed * Time.deltaTime);
            // With the lower bound equal to the value, this only caps the scale at maxSize.
            currScale = Mathf.Clamp(currScale, currScale, maxSize);
            transform.localScale = Vector3.one * currScale;
        }
    }

    public override void OnTriggerEnter(Collider col)
    {
        // Hits don't use up the sphere.
        if (col.tag == "Enemy")
        {
            EnemyController enemy_cs = col.GetComponent<EnemyController>();
            if (enemy_cs && (!enemy_cs.IsEnemyDead()))
            {
                Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_ParticlePrefab(hurtParticleType, enemy_cs.transform.position);

                enemy_cs.Die();
            }
        }
    }
}
