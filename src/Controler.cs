/*
 * Declares four private BtControl slots, and its Start and Update are empty, so it has no
 * behaviour of its own.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Controler : MonoBehaviour
{
	private BtControl AccelVAL;
	private BtControl BrakeVAL;
	private BtControl LeftVAL;
	private BtControl RightVAL;
	
	public virtual void  Start()
	{
	}
	
	
	public virtual void  Update()
	{
	}
	
	public void Main(){}
}
