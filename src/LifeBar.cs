/*
 * Scales BarToScale on x to value divided by MaxValue, with negative values clamped to zero; for
 * example, 50 of 100 gives 0.5.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LifeBar : MonoBehaviour
{
	public	Transform BarToScale;
	public	float MaxValue = 100;

	public virtual void UpdateBar( float value)
	{
		float Scalemax = Mathf.Max(0, value);
		Scalemax = Scalemax / MaxValue;
		BarToScale.localScale = new Vector3(Scalemax,1,1);
	}
	
	public void Main(){}
}
