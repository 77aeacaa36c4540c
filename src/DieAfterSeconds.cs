/*
 * Deactivates its GameObject a set number of seconds after each enable; disabling early cancels
 * the pending timer, so re-enabling restarts it.
 */
using UnityEngine;
using System.Collections;

public class DieAfterSeconds : MonoBehaviour
{
	public float DieAfterHowManySeconds;

	void OnEnable()
	{
		StartCoroutine(DieInSeconds(DieAfterHowManySeconds));
	}

	IEnumerator DieInSeconds(float waitSeconds)
	{
		yield return new WaitForSeconds(waitSeconds);
		Die();
	}

	void Die()
	{
		gameObject.SetActive(false);
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}
}
