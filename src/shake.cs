using UnityEngine;

/// <summary>
/// Sits on the main camera. A shot sets fire; the camera then shakes briefly around its rest
/// position and comes back to it.
/// </summary>
public class shake : MonoBehaviour
{
	public static bool fire;

	public float duration = 0.3f;
	public float amount = 0.1f;

	private Vector3 restPosition;
	private float timeLeft;

	void Start ()
	{
		restPosition = transform.localPosition;
	}

	void Update ()
	{
		if (fire)
		{
			fire = false;
			timeLeft = duration;
		}

		if (timeLeft > 0)
		{
			timeLeft -= Time.deltaTime;
			transform.localPosition = restPosition + new Vector3 (Random.Range (-amount, amount), Random.Range (-amount, amount), 0);
		}
		else
		{
			transform.localPosition = restPosition;
		}
	}
}
