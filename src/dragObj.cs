/*
 * Lets the user drag this object along its local x axis, with the position clamped every frame.
 * Once a drag carries it below XlockMax, it re-arms BodyControl.pump. The Animator is off while
 * dragging so it cannot move the object, and aud1 and aud2 sound on press and release.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]

public class dragObj : MonoBehaviour
{	
	public static bool isOn = false;

	public float XlockMin;
	public float XlockMax;

	private Vector3 screenPoint;
	private Vector3 offset;
	private float lockedYPosition;

	private Animator repet;

	void Start(){
		repet = GetComponent<Animator>();
	}

	void Update()
	{
		// XlockMax is passed as Clamp's lower bound and XlockMin as its upper; y and z are forced
		// to 0.
		transform.localPosition = new Vector3(
			Mathf.Clamp(transform.localPosition.x, XlockMax, XlockMin),0f,0f
		);
	}

	void OnMouseDown()
	{
		GameObject go = GameObject.Find("aud1");
		if(go != null)
			go.GetComponent<AudioSource>().Play();

		isOn = true;
		GetComponent<Animator>().enabled = false;

		lockedYPosition = 0;

		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// Keeps the grab point fixed by subtracting the mouse position, mapped to world space at
		// the object's depth with screen y locked at 0.
		offset = gameObject.transform.localPosition - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, lockedYPosition, screenPoint.z));
	}

	void OnMouseDrag()
	{
		Vector3 newCoord = new Vector3(Input.mousePosition.x, lockedYPosition, screenPoint.z);
		transform.localPosition = Camera.main.ScreenToWorldPoint(newCoord) + offset;

		if(transform.localPosition.x < XlockMax)
		{
			Debug.Log ("Repetir XlockMax Start");
			isOn = false;
			BodyControl.pump = true;
		}
	}

	void OnMouseUp()
	{
		GameObject go = GameObject.Find("aud2");
		if(go != null)
			go.GetComponent<AudioSource>().Play();


		GetComponent<Animator>().enabled = true;

		if(transform.localPosition.x < XlockMax + 0.1f)
		{
			Debug.Log ("Repetir XlockMax End");
		}
	}
}
