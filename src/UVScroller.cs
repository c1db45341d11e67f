using UnityEngine;

/// <summary>
/// Scrolls its object's texture while enabled; BodyControl switches it off at the last round and on
/// again at a Spell or bottle reload.
/// </summary>
public class UVScroller : MonoBehaviour
{
	public float scrollSpeed = 0.5f;

	private float offset;

	void Update ()
	{
		offset += scrollSpeed * Time.deltaTime;
		GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (offset, 0);
	}
}
