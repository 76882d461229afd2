/*
 * Bot whose left click spins its two blades for one second with a sound. It also destroys an
 * object named Crate within 5 units of the camera, emitting 30 particles and playing the crate
 * sound.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SawBot : BotControl
{
	public ParticleSystem particles;
	public Transform blade1;
	public Transform blade2;
	public AudioSource sawSound;
	public AudioSource crateSound;

	public override void Interact() {
		if (isActive)
		{
			// Restarting the coroutine begins a fresh one-second spin on every click instead of
			// running two at once.
			StopCoroutine("Saw");
			StartCoroutine("Saw");

			RaycastHit hit;

			if(Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, 5) && hit.collider.name.CompareTo("Crate") == 0)
			{
				particles.Emit(30);
				crateSound.Play();
				Destroy(hit.collider.gameObject);
			}
		}
	}

	public virtual IEnumerator Saw() {
		sawSound.Play();
		float start = Time.time;
		while (Time.time - start < 1)
		{
			// Yielding first means the blades start turning on the frame after the click.
			yield return null;
			Vector3 angles1 = blade1.localEulerAngles;
			// At 900 degrees per second the blades make about 2.5 turns during the one-second run.
			angles1.y = blade1.localEulerAngles.y + 900 * Time.deltaTime;
			blade1.localEulerAngles = angles1;

			Vector3 angles2 = blade2.localEulerAngles;
			angles2.y = blade2.localEulerAngles.y + 900 * Time.deltaTime;
			blade2.localEulerAngles = angles2;
		}
	}
}
