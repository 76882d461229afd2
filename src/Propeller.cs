/*
 * Spins the object about its local y axis at 360 degrees per second, one full turn each second at
 * any frame rate.
 */
using UnityEngine;

[System.Serializable]
public class Propeller : MonoBehaviour
{
	public virtual void Start() {}

	public virtual void Update() {
		Vector3 angles = transform.localEulerAngles;
		angles.y = transform.localEulerAngles.y + Time.deltaTime * 360;
		transform.localEulerAngles = angles;
	}

	public virtual void Main() {

	}
}
