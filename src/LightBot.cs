/*
 * Bot whose left click plays a short zap effect and opens a door whose DoorMechanism is within
 * zapRange of the camera.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LightBot : BotControl
{
	public ParticleSystem zapper;
	public AudioSource zapSound;
	public float zapRange = 2;

	public override void Interact() {
		if (isActive)
		{
			// Stopping before starting restarts the effect, so an earlier run cannot turn emission
			// off partway through a new one.
			StopCoroutine("Zap");
			StartCoroutine("Zap");

			RaycastHit hit;

			if(Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, zapRange))
			{
				DoorMechanism mechanism = hit.collider.GetComponent<DoorMechanism>();
				if (mechanism) mechanism.Zap();
			}
		}
	}

	public virtual IEnumerator Zap() {
		zapSound.Play();
		zapper.enableEmission = true;
		// Emission stays on for 0.75 seconds per zap.
		yield return new WaitForSeconds(0.75f);
		zapper.enableEmission = false;
	}
}
