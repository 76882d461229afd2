/*
 * A door that vanishes instead of sliding: Open destroys the object without the sound or
 * animation.
 */
using UnityEngine;

[System.Serializable]
public class Grates : Door
{
	public override void Open() {
		Destroy(gameObject);
	}
}
