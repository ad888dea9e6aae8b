/*
 * Its play method loads the scene named Test, and its Start does nothing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Manager : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void play()
	{
		Application.LoadLevel("Test");
	}
	
	public void Main(){}
}
