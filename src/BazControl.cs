/*
 * Drives a single-shot device from mouse clicks. Update raycasts each left click and sends the hit
 * to Trigger, Button or Load, matching on the hit object's name. Load sets the load flag, and
 * Trigger starts the shoot coroutine only while that flag is set. Shoot clears the flag first, so
 * each load allows one shot. Shots can flash or vibrate through the Android activity, and every
 * sixth load calls another activity method.
 */
using UnityEngine;
using System.Collections;

public class BazControl : MonoBehaviour
{
	public GameObject _trigger;
	public GameObject _button;
	public GameObject _shell;

	public AudioClip audioTrigger;
	public AudioClip audioButton;
	public AudioClip audioShell;

	private AudioSource magazineAudio;
	private AudioSource buttonAudio;
	private AudioSource triggerAudio;
	private AudioSource shellAudio;

	private Animator aaShell;
	private Animator aaTrigger;
	private Animator aaButton;

	public ParticleSystem effShoot;

	private bool buttonOn;

	/// <summary>
	/// Set by Load and cleared at the start of shoot; Trigger fires only while it is true.
	/// </summary>
	bool load;

	int countreklama;
	int count;

	void Start ()
	{
		triggerAudio = _trigger.GetComponent<AudioSource> ();
		triggerAudio.clip = audioTrigger;

		shellAudio = _shell.GetComponent<AudioSource> ();
		shellAudio.clip = audioShell;

		aaTrigger = _trigger.GetComponent<Animator>();
		aaButton = _button.GetComponent<Animator>();
		aaShell = _shell.GetComponent<Animator>();
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0))
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if ( Physics.Raycast(ray, out hit ))
			{
				// Only names are compared, so any object sharing one of these names also counts,
				// and several branches can run for one click if the names coincide.
				if( hit.collider.gameObject.name == _trigger.name)  { Trigger(); }
				if( hit.collider.gameObject.name == _button.name)   { Button();  }
				if( hit.collider.gameObject.name == _shell.name)    { Load();	 }
			}
		}

		if (Input.GetMouseButtonUp (0))
		{
			aaTrigger.Play("Stop");
		}
	}

	void Trigger()
	{
		aaTrigger.Play("Start");
		triggerAudio.Play();
		if(load) StartCoroutine ( "shoot");	
	}

	IEnumerator shoot ()
	{
		load = false;
		opt();

		if(effShoot != null)
			effShoot.Emit(1);

		aaShell.Play("Start");
		shellAudio.Play();
		shake.fire = true;
		// Holds the shell in its Start animation for 0.6 seconds before returning it to iddle.
		yield return new WaitForSeconds (0.6f);
		aaShell.Play("iddle");
	}

	void Button()
	{
		buttonOn = true;
		aaButton.Play("Start");
	}

	void Load()
	{
		reklamaStart();
		load = true;
		aaShell.Play("load");
	}  

	void opt()
	{
		if(instant.flash)
		{
			Debug.Log ("Flash");
			// The Java call is made only in player builds, not in the editor.
			if(!Application.isEditor)
			{
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{ 
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						jo.Call("Flash",string.Empty);
					}}}}

		if(instant.vibrate)
		{
			Debug.Log ("Vibrate");
			if(!Application.isEditor)
			{
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{ 
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						jo.Call("Vibrate",string.Empty);
					}}}}
	}

	void reklamaStart ()	
	{
		count ++;
		countreklama ++;
		// count rises once per Load and resets at 6, so the call below runs on loads 6, 12, 18 and
		// so on.
		if(count >= 6)
		{
			Debug.Log ("REKLAMA HOME");
			countreklama = 0;
			count = 0;

			if(!Application.isEditor)
			{
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{ 
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						jo.Call("reklama_Home_NoAdmob",string.Empty);
					}}}}
	}
}
