/*
 * Launches ten homing missile parts and takes no part in collisions itself.
 */
using UnityEngine;

public class Skill_HomingMissle : BaseSkill
{
    [Header("[No Of Homing]")]
    private int noOfHomingSpawn = 10;
    private float radius = 28;

    public void Init()
    {
        GameObject GO = null;
        Vector3 positionAtCenter = Vector3.zero;
        // Each part starts at this object's position and rotation, then has its up axis turned
        // away from the world origin.
        for (int i = 0; i < noOfHomingSpawn; i++)
        {
            GO = Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_SkillPrefab(SkillType.HOMING_MISSLE_PARTS, transform.position);
            GO.transform.rotation = transform.rotation;
            GO.transform.up = (GO.transform.position - positionAtCenter).normalized;
        }
    }

    /// <summary>
    /// Replaces the base enemy kill, so the launcher never does damage.
    /// </summary>
    public override void OnTriggerEnter(Collider col)
    {
        
    }
}
