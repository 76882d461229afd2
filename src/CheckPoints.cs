/*
 * Saves and restores the position and rotation of each transform in bots, using arrays indexed in
 * parallel with bots. Start registers the instance as the static main and saves a first
 * checkpoint, and pressing R restores the last save.
 */
using UnityEngine;

[System.Serializable]
public class CheckPoints : MonoBehaviour
{
	public Transform[] bots;
	public Vector3[] savedSpots;
	public Quaternion[] savedRots;

	public static CheckPoints main;

	public virtual void Start() {
		main = this;
		// The arrays are sized from bots here, so index i always matches bots[i].
		savedSpots = new Vector3[bots.Length];
		savedRots = new Quaternion[bots.Length];
		CheckPoint();
	}

	public virtual void Update() {
		if (Input.GetKeyDown(KeyCode.R)) ResetCheckPoint();
	}

	public virtual void CheckPoint() {
		for (int i = 0;i < bots.Length;i++) {
			savedSpots[i] = bots[i].position;
			savedRots[i] = bots[i].rotation;
		}
	}

	public virtual void ResetCheckPoint() {
		for (int i = 0;i < bots.Length;i++) {
			bots[i].position = savedSpots[i];
			bots[i].rotation = savedRots[i];
		}
	}

	public static void Reset() {
		// Depends on Start having already set main.
		main.ResetCheckPoint();
	}

	public virtual void Main() {

	}
}
