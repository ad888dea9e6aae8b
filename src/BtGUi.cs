/*
 * Makes a 3D object act as a button. Each frame it casts a ray from the chosen camera, on a
 * first-touch start on Android or a left-mouse release elsewhere. When the ray hits a collider
 * whose object has this object's name, it calls Click. Click plays the shared click sound, shrinks
 * the button unless NoAnimated is set, locks further clicks and starts rescale. After 0.25 s,
 * rescale restores the size, arranges the unlock and sends the action message to the manager
 * object. Start must run first, since it finds the manager, camera and sound and records the base
 * scale.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BtGUi : MonoBehaviour
{
	public	string action = string.Empty;
	public	bool MainCam;
	public	string	ManagerName = string.Empty;
	public	string	Param = string.Empty;
	public	bool shouldSetTime = false;
	
	private	GameObject Manager;
	private	AudioSource snd;
	private	bool hasClicked = false;
	private	float scaledDown = 0;
	private	float baseScale = 0;
	
	private	Camera cam;
	public	bool NoAnimated;

	public virtual void Start()
	{
		Manager = GameObject.Find(ManagerName);
		if(MainCam)
			cam = GameObject.Find("Main Camera").GetComponent("Camera") as Camera;
		else
			cam = GameObject.Find("UiCamera").GetComponent("Camera") as Camera;
		
		snd = GameObject.Find("SonClick").GetComponent("AudioSource") as AudioSource;
		
		// Example: a starting x scale of 2 gives baseScale 2 and scaledDown 0.2. A press shows 1.8
		// on x and the y scale minus 0.2, and the restore then sets both x and y to 2, so y ends
		// equal to the starting x.
		baseScale = transform.localScale.x;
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
				if(Physics.Raycast(ray, out hit, Mathf.Infinity))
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
		// WaitForSeconds counts scaled time, which is why Click sets timeScale to 1 under
		// shouldSetTime so that this wait can finish.
		yield return new WaitForSeconds(0.25f);
		
		// With shouldSetTime the lock is lifted once the wait is over, not 0.5 s later.
		if(shouldSetTime)
			hasClicked = false;
		
		StartCoroutine(canClickAgain());
		
		if(!NoAnimated)
		{
			transform.localScale = new Vector3(baseScale, transform.localScale.y, transform.localScale.z);
			transform.localScale = new Vector3(transform.localScale.x, baseScale, transform.localScale.z);
		}
		
		// An empty Param sends the message with no argument; otherwise Param goes as its single
		// argument.
		if(Param == string.Empty)
			Manager.SendMessage(action);
		else
			Manager.SendMessage(action,Param);
	}

	public virtual void Click()
	{
		// hasClicked drops repeat presses until rescale or canClickAgain clears it.
		if(!hasClicked)
		{
			snd.Play();
			if(shouldSetTime)
				Time.timeScale = 1;
			
			if(!NoAnimated)
			{
				transform.localScale = new Vector3(transform.localScale.x - scaledDown, transform.localScale.y, transform.localScale.z);
				transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - scaledDown, transform.localScale.z);
			}
			
			
			hasClicked = true;
			StartCoroutine(rescale());
		}
	}
	
	public void Main(){}
}
