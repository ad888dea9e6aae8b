/*
 * Spawns one pedestrian prefab at Depart, turned to face Destination, after RespawnDelay plus a
 * random 0.5 to 1.5 s. Start runs this once, and each further spawn needs another Respawn call.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CivileSpawner : MonoBehaviour
{
	public	Transform prefabPieton;
	public	Transform Depart;
	public	float	RespawnDelay = 3;
	public	Transform Destination;

	public virtual void  Start()
	{
		StartCoroutine(Respawn());
	}
	
	public virtual IEnumerator Respawn()
	{
		yield return new WaitForSeconds(RespawnDelay + UnityEngine.Random.Range(0.5f, 1.5f));
		Transform tp;
		tp = Instantiate(prefabPieton, Depart.transform.position, Quaternion.identity) as Transform;
		tp.LookAt(Destination.transform);
	}
	
	public void Main(){}
}
