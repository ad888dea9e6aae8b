/*
 * Makes a 3D object act as a button. It raycasts from the chosen camera on a first-touch start on
 * Android or a left-mouse release elsewhere, and calls Click when the hit collider's object has
 * this object's name. Click plays the shared sound, shrinks the button, locks repeats and starts
 * rescale. After 0.25 s, rescale restores the size, arranges the unlock and sends the action
 * message with no argument. Unlike BtGUi, it has no Param or NoAnimated option, so it always
 * animates. Start must run first to find the manager, camera and sound.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BtUi : MonoBehaviour
{
	public	string action = string.Empty;
	public	bool MainCam;
	public	string	ManagerName = string.Empty;
	public	bool shouldSetTime = false;
	
	private	GameObject Manager;
	private	AudioSource snd;
	private	bool hasClicked = false;
	private	float scaledDown = 0;
	private	float baseScale = 0;
	
	private	Camera cam;

	public virtual void Start()
	{
		Manager = GameObject.Find(ManagerName);
		if(MainCam)
			cam = GameObject.Find("Main Camera").GetComponent("Camera") as Camera;
		else
			cam = GameObject.Find("UiCamera").GetComponent("Camera") as Camera;
		
		snd = GameObject.Find("SonClick").GetComponent("AudioSource") as AudioSource;
		
		baseScale = transform.localScale.x;
		// Example: a starting x scale of 1 gives scaledDown 0.1, so a press shows 0.9 until
		// rescale sets x and y back to 1.
		scaledDown = transform.localScale.x/10;
	}
	
	public virtual void Update()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount>0)
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					RaycastHit hit = new RaycastHit();
					Vector3 mp = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y,0f);
					Ray ray = cam.ScreenPointToRay(mp);
					if(Physics.Raycast(ray, out hit, Mathf.Infinity))
						if(hit.collider.gameObject.name == name)
							Click();
				}
		}
		else
		{
			if(Input.GetMouseButtonUp(0))
			{
				RaycastHit hit = new RaycastHit();
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				// The touch branch casts without limit, but mouse clicks only reach colliders
				// within 400 units of the camera.
				if(Physics.Raycast(ray, out hit, 400))
					if(hit.collider.gameObject.name == gameObject.name)
						Click();
			}
		}
	}
	
	public virtual IEnumerator canClickAgain()
	{
		yield return new WaitForSeconds(0.5f);
		hasClicked=false;
	}
	
	public virtual IEnumerator pop()
	{
		transform.localScale = new Vector3(transform.localScale.x - scaledDown, transform.localScale.y, transform.localScale.z);
		transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - scaledDown, transform.localScale.z);
		
		yield return new WaitForSeconds(0.25f);
		
		transform.localScale = new Vector3(baseScale, transform.localScale.y, transform.localScale.z);
		transform.localScale = new Vector3(transform.localScale.x, baseScale, transform.localScale.z);
	}

	public virtual IEnumerator rescale()
	{
		yield return new WaitForSeconds(0.25f);
		
		if(shouldSetTime)
			hasClicked = false;
		
		StartCoroutine(canClickAgain());
			
		transform.localScale = new Vector3(baseScale, transform.localScale.y, transform.localScale.z);
		transform.localScale = new Vector3(transform.localScale.x, baseScale, transform.localScale.z);
		
		// This goes to every component on the object that Start found by ManagerName.
		Manager.SendMessage(action);
	}

	public virtual void Click()
	{
		// Blocks repeats until canClickAgain clears the flag 0.5 s after the delay, or until the
		// delay ends when shouldSetTime is set.
		if(!hasClicked)
		{
			snd.Play();
			if(shouldSetTime)
				Time.timeScale = 1;
			
			transform.localScale = new Vector3(transform.localScale.x - scaledDown, transform.localScale.y, transform.localScale.z);
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - scaledDown, transform.localScale.z);
			
			hasClicked = true;
			StartCoroutine(rescale());
		}
	}
	
	public void Main(){}
}
