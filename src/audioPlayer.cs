/*
 * Plays a clip when the collider named First Person Controller enters this object's trigger; the
 * Q, W and E keys choose which of three clips that will be.
 */
using UnityEngine;

public class audioPlayer : MonoBehaviour
{
	public AudioSource myAudio;
	
	public AudioClip sound1;
	public AudioClip sound2;
	public AudioClip sound3;
	
	void Start ()
	{
		// Overwrites the field with a newly added source, so a source set in the Inspector is not
		// the one played.
		myAudio = gameObject.AddComponent<AudioSource>();
		myAudio.playOnAwake = false;
		myAudio.clip = sound1;
	}
	
	void OnTriggerEnter (Collider trigger)
	{
		if(trigger.name == "First Person Controller")
		{
			print ("collision with player");
			myAudio.Play();
		}
	}
	
	void Update ()
	{
		if (Input.GetKeyDown("q"))
		{
			myAudio.clip = sound1;
		}
		
		if (Input.GetKeyDown("w"))
		{
			myAudio.clip = sound2;
		}
		
		if (Input.GetKeyDown("e"))
		{
			myAudio.clip = sound3;
		}
	}
}
