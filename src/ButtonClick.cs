/*
 * Menu button handlers: Start restores normal time speed, and the other methods load scene index
 * 3, quit, or open a store page or a share link that carries that page's address URL-escaped.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour
{
	void Start ()
	{
		Time.timeScale = 1;
	}

	public void Play()
	{
	Application.LoadLevel(3);
	}
	public void Exit()
	{
		Application.Quit();
	}
	public void More()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Games%20Studio&hl=en");
	
	}
	public void ShareFAcebook()
	{
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + System.Uri.EscapeDataString("https://play.google.com/store/apps/developer?id=Example%20Games%20Studio&hl=en"));
	}
	void Update ()
	{

	}
}
