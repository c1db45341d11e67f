/*
 * Simulates a reloadable gun driven by mouse clicks on named parts, which Update routes to
 * Trigger, Button or LockRotate. Trigger fires only with rounds left in the static bulletNum, the
 * magazine closed, the lock off and the static pump flag armed. Recoil and the shoot coroutine
 * then spend a round, run effects and end the shot after half of fireRate. Button reloads through
 * Magazine, or through the timed SpellCo or bottleCo coroutines, each refilling bulletNum and
 * clearing pump. A dragObj drag past its limit re-arms pump, and pumpa holds it armed every frame.
 */
using UnityEngine;
using System.Collections;

public class BodyControl : MonoBehaviour
{
	public int bulletFullNum;

	public static int FullNum;
	public static int bulletNum;
	
	public GameObject _magazine;
	public GameObject _laserBm;
	public GameObject _trigger;
	public GameObject _recoil;
	public GameObject _button;
	public GameObject _rotate;
	public GameObject _pump;
	
	public AudioClip audioTrigger;
	public AudioClip audioMagazine;
	public AudioClip audioMagazineClose;
	public AudioClip audioRecoil;
	public AudioClip audioLock;
	public AudioClip audioShoot;
	
	private AudioSource magazineAudio;
	private AudioSource triggerAudio;
	private AudioSource recoilAudio;
	private AudioSource pumpAudio;
	private AudioSource shootAudio;
	private AudioSource LockAudio;
	
	private Animator aaMagazine;
	private Animator aaTrigger;
	private Animator aaRecoil;
	private Animator aaRotate;
	
	public ParticleSystem effShoot;
	public ParticleSystem effShell;

	public bool bottle;
	public GameObject JSc;
	public bool pumpa;
	public static bool pump;
	
	private bool triggerOn;
	private bool recoilOn;
	
	public float fireRate;
	private float minus; 
	
	private bool magazineOn;
	
	public bool Spell;
	public MonoBehaviour someJS;
	public Component setup;

	public GameObject canister;

	bool LockBoo;

	int countreklama;
	/// <summary>
	/// colorRe drives the JSc alpha for canister weapons and colorR the Spell magazine tint; laser
	/// also writes colorR, resetting it to 0 and fading it.
	/// </summary>
	private float colorRe = 1;
	/// <summary>
	/// Starts at 1 and rises once per shot in opt; reklamaStart compares it with four times
	/// bulletFullNum.
	/// </summary>
	int count = 1;
	private float colorR = 1;
	
	void Start ()
	{
		FullNum = bulletFullNum;
		bulletNum = bulletFullNum;

		if (JSc != null)
		{
			someJS = JSc.GetComponent("UVScroller") as MonoBehaviour;
		}
		
		if(_laserBm != null)
			_laserBm.SetActive(false);
		
		magazineAudio = _magazine.GetComponent<AudioSource> ();
		magazineAudio.clip = audioMagazine;
		
		shootAudio = GetComponent<AudioSource> ();
		shootAudio.clip = audioShoot;
		
		triggerAudio = _trigger.GetComponent<AudioSource> ();
		triggerAudio.clip = audioTrigger;
		
		recoilAudio = _recoil.GetComponent<AudioSource> ();
		recoilAudio.clip = audioRecoil;
		
		aaMagazine = _magazine.GetComponent<Animator>();
		aaTrigger = _trigger.GetComponent<Animator>();
		aaRecoil = _recoil.GetComponent<Animator>();
		
		if(_rotate != null)
		{
			LockAudio = _rotate.GetComponent<AudioSource> ();
			LockAudio.clip = audioLock;
			aaRotate = _rotate.GetComponent<Animator>();
			// LockBoo starts false, so this first toggle leaves a weapon with a rotate part locked
			// until that part is clicked.
			LockRotate ();
		}
		
		// For plain weapons this opens the magazine, since magazineOn toggles from false to true,
		// so they cannot fire until Button closes it.
		if(bottle == false && Spell == false)
			Magazine();
		
		// These overwrite what Magazine set: pump is armed and magazineOn stays true, and repetir
		// later clears magazineOn only for bottle and Spell weapons.
		pump = true;
		magazineOn = true;
		triggerOn = false;

		StartCoroutine ( "repetir");
	}

	/// <summary>
	/// Plays a short opening cycle: aud1 and recoil Start, then aud2 and recoil Stop at 0.2-second
	/// steps, and after 0.6 seconds in all it re-arms pump.
	/// </summary>
	IEnumerator repetir()
	{
		yield return new WaitForSeconds(0.2f);
		
		GameObject go = GameObject.Find("aud1");
		if(go != null)
		go.GetComponent<AudioSource>().Play();

		aaRecoil.Play("Start");
		
		yield return new WaitForSeconds(0.2f);

		GameObject go2 = GameObject.Find("aud2");
		if(go2 != null)
			go2.GetComponent<AudioSource>().Play();
		
		aaRecoil.Play("Stop");
	
		yield return new WaitForSeconds(0.2f);

		pump = true;

		if(bottle == true)
			magazineOn = false;
		if(Spell == true)	
			magazineOn = false;
	}
	
	void Update ()
	{
		if (Input.GetMouseButtonDown (0))
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			
			if ( Physics.Raycast(ray, out hit ))
			{
				if( hit.collider.gameObject.name == _trigger.name)
				{ 
					triggerAudio.Play();
					Trigger();
				}
					
				if( hit.collider.gameObject.name == _button.name) 
					Button();
				
				if(_rotate != null)
				{
					if( hit.collider.gameObject.name == _rotate.name)
						LockRotate();
				}
			}
		}
		
		if (Input.GetMouseButtonUp (0))
		{
			triggerOn = false;
			aaTrigger.Play("Stop");
		}

		// With pumpa set, clearing pump elsewhere lasts at most one frame.
		if(pumpa == true)
			pump = true;
	}
	
	void Trigger()
	{
		triggerOn = true;
		aaTrigger.Play("Start");
		
		// Fires only with rounds left, the magazine closed, the lock off, the pump armed, and the recoil back.
		if(bulletNum > 0 && magazineOn == false && LockBoo == false && pump == true && recoilOn == false)
		{
			Recoil();
		}
	}
	
	/// <summary>
	/// recoilOn flips on each call. Trigger calls this while it is false to start a shot, and shoot
	/// calls it again after the delay to end it, so a new shot is blocked meanwhile.
	/// </summary>
	void Recoil()
	{
		recoilOn = !recoilOn;
		if(recoilOn)
		{
			recoilAudio.Play();
			aaRecoil.Play("Start");
			StartCoroutine ( "shoot");
		}
		else
		{
			recoilAudio.Play();
			aaRecoil.Play("Stop");
		}
	}
	
	IEnumerator shoot ()
	{
		if(effShoot != null)
			effShoot.Emit(1);

		shake.fire = true;
		shootAudio.Play();
		opt();
		// Trigger's guard keeps this from running at zero; reaching zero disables someJS until
		// SpellCo or bottleCo re-enables it.
		bulletNum -= 1;

		if(bulletNum == 0 && someJS != null)
			someJS.enabled = false;

		if(_laserBm != null)
			StartCoroutine ( "laser");
		
		// Example: a fireRate of 0.4 gives a 0.2-second wait before Recoil clears recoilOn and the
		// next shot can start.
		yield return new WaitForSeconds (fireRate / 2);
		Recoil ();
		
		if(effShell != null)
			effShell.Emit(1);
		
		if (Spell == true)
		{
			// Each shot lowers green and blue by 0.1, reddening the magazine; SpellCo resets them
			// to 1.
			colorR = colorR - 0.1f;
			_magazine.GetComponent<Renderer>().material.color = new Color(1f, colorR, colorR, 1);
		}

		if(canister != null)
		{
			// Each shot lowers the JSc alpha by 0.1, reaching about 0 after ten shots; bottleCo
			// restores it to 1.
			colorRe = colorRe - 0.1f;
			JSc.GetComponent<Renderer>().material.color = new Color(1, 1, 1, colorRe);
		}
	}
	
	void Magazine()
	{
		// Opening greys the button, disarms pump and may call reklamaStart; closing refills
		// bulletNum and plays the close sound.
		magazineOn = !magazineOn;
		if(magazineOn)
		{
			_button.GetComponent<SpriteRenderer>().color = Color.gray;
			aaMagazine.speed = 1;
			aaMagazine.Play("Start");
			pump = false;

			reklamaStart();
		}
		else
		{			
			bulletNum = bulletFullNum;
			_button.GetComponent<SpriteRenderer>().color = Color.white;		
			aaMagazine.Play("iddle");		
			magazineAudio.clip = audioMagazineClose;
			magazineAudio.Play();
		}
	}
	
	void Button()
	{
		magazineAudio.clip = audioMagazine;
		magazineAudio.Play();
		
		if(Spell)
		{
			StartCoroutine ( "SpellCo");
		}
		else if (bottle)
		{
			StartCoroutine ( "bottleCo");
		}
		else
		{
			Magazine();
		}
	}
	
	IEnumerator SpellCo()
	{
		// Only the opening toggle does work, and a press that flips magazineOn back to false just
		// leaves it closed. Rounds refill at once, the magazine closes after 0.5 s, and the close
		// sound follows 0.5 s later.
		magazineOn = !magazineOn;
		if(magazineOn)
		{
			_button.GetComponent<SpriteRenderer>().color = Color.gray;
			aaMagazine.speed = 1;
			aaMagazine.Play("Start");
			bulletNum = bulletFullNum;
			pump = false;

			yield return new WaitForSeconds (0.5f);
			
			if(someJS != null)
				someJS.enabled = true;
			
			colorR = 1;
			_magazine.GetComponent<Renderer>().material.color = new Color(1f, colorR, colorR, 1);	
			_button.GetComponent<SpriteRenderer>().color = Color.white;		
			aaMagazine.Play("iddle");

			magazineOn = false;

			yield return new WaitForSeconds (0.5f);

			magazineAudio.clip = audioMagazineClose;
			magazineAudio.Play();
			
			reklamaStart();
		}
	}
	
	IEnumerator bottleCo()
	{
		// Unlike SpellCo, magazineOn stays true through both waits, so a press within about 1.05 s
		// toggles it false and nothing else runs.
		magazineOn = !magazineOn;
		if(magazineOn)
		{
			_button.GetComponent<SpriteRenderer>().color = Color.gray;
			aaMagazine.speed = 1;
			aaMagazine.Play("Start");
			bulletNum = bulletFullNum;
			pump = false;

			yield return new WaitForSeconds (0.55f);

			_button.GetComponent<SpriteRenderer>().color = Color.white;		
			aaMagazine.Play("iddle");

			JSc.GetComponent<Renderer>().material.color = Color.white;

			if(canister != null)
			{
				colorRe = 1;
				canister.GetComponent<SpriteRenderer>().color = Color.white;
			}

			if(someJS != null)
				someJS.enabled = true;

			yield return new WaitForSeconds (0.5f);

			magazineOn = false;
			magazineAudio.clip = audioMagazineClose;
			magazineAudio.Play();

			reklamaStart();
		}
	}
	
	/// <summary>
	/// Fades the beam in over ten 0.1 steps clamped at 1, holds for 0.05 s, then fades out until
	/// alpha is at or below 0 and hides the beam.
	/// </summary>
	IEnumerator laser()
	{
		_laserBm.SetActive(true);
		colorR = 0;
		_laserBm.GetComponent<Renderer>().material.color = new Color(1, 1, 1, colorR);
		
		yield return new WaitForSeconds (0.1f);
		
		while (colorR < 1)
		{	
			colorR += 0.1f;
			colorR = Mathf.Clamp (colorR,0,1);
			_laserBm.GetComponent<Renderer>().material.color = new Color(1,1,1,colorR);
			yield return new WaitForSeconds (0.01f);
		}
		
		yield return new WaitForSeconds (0.05f);
		
		while (colorR > 0)
		{
			colorR -= 0.1f;
			_laserBm.GetComponent<Renderer>().material.color = new Color(1,1,1,colorR);
			yield return new WaitForSeconds (0.01f);
		}
		_laserBm.SetActive(false);
	}
	
	void LockRotate()
	{
		LockBoo = !LockBoo;
		LockAudio.Play();
		
		if(LockBoo)
			aaRotate.Play("Lock");
		else
			aaRotate.Play("UnLock");
	}

	void opt()
	{
		count +=1;
		if(instant.flash)
		{
			Debug.Log ("Flash");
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
		countreklama ++;
		// Checked only on reloads. With bulletFullNum 6 the threshold is 24, so the first call
		// comes on the reload after 23 shots, because count starts at 1; after it resets to 0,
		// each later call needs 24 shots.
		if(count >= bulletFullNum * 4)
		{
			Debug.Log ("REKLAMA HOME @ Clip");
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
