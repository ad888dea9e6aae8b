/*
 * Destroys any object tagged Pieton that enters this trigger, then asks the parent object to run
 * its Respawn method.
 */
using System;
using UnityEngine;

[System.Serializable]
public class KillPieton : MonoBehaviour
{
	public virtual void  OnTriggerEnter( Collider other)
	{
		if(other.gameObject.tag=="Pieton")
		{
			Destroy(other.gameObject);
			transform.parent.SendMessage("Respawn");
		}
	}
	
	public void Main(){}
}
