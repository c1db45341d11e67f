/*
 * Shows frame time and frame rate at the top of the screen, computed from a smoothed frame time.
 */
using UnityEngine;

public class fpscount : MonoBehaviour
{
	private float deltaTime;
	
	void Update ()
	{
		// Moves 10% toward each new frame time: from 0.02 with a 0.03 frame it becomes 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;
		
		GUIStyle style = new GUIStyle();
		
		Rect rect = new Rect(0, 0, w, h*2/100);
		style.alignment = TextAnchor.UpperCenter;
		// Integer math: a screen 1080 pixels high gives 54-point text.
		style.fontSize = h*5/100;
		style.normal.textColor = new Color (0.1f, 0.1f, 0.5f, 1.0f);
		
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		
		GUI.Label(rect, text, style);
	}
}
