/*
 * Sets the sound's pitch each frame to the rigidbody's speed times multiplier, so a body at rest
 * gets pitch zero.
 */
using UnityEngine;

[System.Serializable]
public class DriveSound : MonoBehaviour
{
	public Rigidbody rb;
	public AudioSource sound;
	public float multiplier = 1;

	public virtual void Start() {}

	public virtual void Update() {
		sound.pitch = rb.velocity.magnitude * multiplier;
	}

	public virtual void Main() {

	}
}
