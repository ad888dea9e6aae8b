/*
 * Each frame resets left to zero and dims the GUI texture to alpha 0.2. For every touch inside the
 * texture, it brightens it to 0.75 and adds deltaTime times sensitivity to left.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LeftBT : BtControl
{
	public	float left = 0;
	public	float sensitivity = 3;

	public virtual void  Update()
	{
		left = 0;
		Color c = guiTexture.color;
		c.a = 0.2f;
		guiTexture.color = c;
		
		foreach( Touch touch in Input.touches)
		{
		    if(guiTexture.HitTest(touch.position)){
		    	Color hc = guiTexture.color;
		    	hc.a = 0.75f;
		    	guiTexture.color = hc;
		    	left = left + Time.deltaTime*sensitivity;
		    }
		}
	}
	
	public void Main(){}
}
