/*
 * Builds a blast wall of nine KOTL_PARTS children on a sphere of radius 28 around the world origin
 * and sweeps it around that origin. Init places the parts and records them in ListOfPartsT. Update
 * rotates the parent, which carries every part. When the inherited lifespan timer ends,
 * DieInSeconds detaches and deactivates the parts before the blast itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill_KotlBlast : BaseSkill
{
    List<Transform> ListOfPartsT;
    float gapBetweenSpawn = 2;
    float radius = 28;
    int noOfSpawn_eachside = 4;

    public void Init()
    {
        GameObject GO = null;
        ListOfPartsT = new List<Transform>();
        // Left parts sit 2, 4, 6 and 8 units along -right, filling indices 0 to 3 from nearest to
        // farthest. The middle part is index 4, and right parts fill 5 to 8.
        for (int i = 0; i < noOfSpawn_eachside; i++)
        {
            // Calc LEFT spawn pos
            Vector3 target = transform.position - transform.right * (i + 1) * gapBetweenSpawn;
            // Each point is projected onto the sphere. For example, with the blast at (0, 28, 0)
            // and right along +x, (-2, 28, 0) becomes about (-1.99, 27.93, 0).
            Vector3 finalPos = (target - Vector3.zero).normalized;

            GO = Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_SkillPrefab(SkillType.KOTL_PARTS, (finalPos * radius));
            GO.transform.rotation = transform.rotation;
            GO.transform.up = (GO.transform.position - Vector3.zero).normalized;
            GO.transform.SetParent(transform);
            ListOfPartsT.Add(GO.transform);
        }
        // Calc MID spawn pos
        {
            Vector3 target = transform.position;
            Vector3 finalPos = (target - Vector3.zero).normalized;

            GO = Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_SkillPrefab(SkillType.KOTL_PARTS, (finalPos * radius));
            GO.transform.rotation = transform.rotation;
            GO.transform.up = (GO.transform.position - Vector3.zero).normalized;
            GO.transform.SetParent(transform);
            ListOfPartsT.Add(GO.transform);
        }
        for (int i = 0; i < noOfSpawn_eachside; i++)
        {
            // Calc RIGHT spawn pos
            Vector3 target = transform.position + transform.right * (i + 1) * gapBetweenSpawn;
            Vector3 finalPos = (target - Vector3.zero).normalized;

            GO = Singleton<ObjectPoolingManager>.Instance.Spawn_A_Specific_SkillPrefab(SkillType.KOTL_PARTS, (finalPos * radius));
            GO.transform.rotation = transform.rotation;
            GO.transform.up = (GO.transform.position - Vector3.zero).normalized;
            GO.transform.SetParent(transform);
            ListOfPartsT.Add(GO.transform);
        }

        // Indices 3 and 8 are the outermost parts, so without a blast trail only the two ends show
        // one.
        if (!ShowTrail)
        {
            BaseSkill part_cs = ListOfPartsT[3].GetComponent<BaseSkill>();
            part_cs.ShowTrailFunction(true);
            part_cs = ListOfPartsT[8].GetComponent<BaseSkill>();
            part_cs.ShowTrailFunction(true);
        }
    }

    public override void Update()
    {
        // Sweeps MOVEMENT_SPEED degrees per second around the world origin about the blast's right
        // axis.
        transform.RotateAround(Vector3.zero, transform.right, MOVEMENT_SPEED * Time.deltaTime);
    }

    public override IEnumerator DieInSeconds(float waitForSec)
    {
        yield return new WaitForSeconds(waitForSec);

        // Init must run before this timer fires, since the loop reads ListOfPartsT.
        for (int i = 0; i < ListOfPartsT.Count; i++)
        {
            ListOfPartsT[i].parent = null;
            ListOfPartsT[i].localPosition = Vector3.zero;
            ListOfPartsT[i].rotation = Quaternion.identity;
            ListOfPartsT[i].localScale = Vector3.one * 2;
            ListOfPartsT[i].gameObject.SetActive(false);
        }
        ListOfPartsT = new List<Transform>();

        Die();
    }
}
