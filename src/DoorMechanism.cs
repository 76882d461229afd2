/*
 * Opens the linked door when zapped; LightBot calls Zap on a ray hit.
 */
using UnityEngine;

[System.Serializable]
public class DoorMechanism : MonoBehaviour
{
	public Door door;

	public virtual void Zap() {
		door.Open();
	}

	public virtual void Main() {

	}
}
