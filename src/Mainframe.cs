/*
 * Final bot. Its input and hacking methods are empty, so once hacked it hands control to no other
 * bot. Its Hack turns on the camera, music, message and happy display, and hides sad.
 */
using UnityEngine;

[System.Serializable]
public class Mainframe : BotControl
{
	public GameObject message;
	public GameObject happy;
	public GameObject sad;

	public override void Start() {}

	public override void Update() {}

	public override void Interact() {}

	public override void Hacking() {}

	public override void CheckCanHack() {}

	public override void Hack() {
		if(cam) cam.SetActive(true);
		isActive = true;
		if(music) music.Play();
		message.SetActive(true);
		happy.SetActive(true);
		sad.SetActive(false);
	}
}
