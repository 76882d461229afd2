/*
 * Slides two door leaves along their local z axis and eases them toward the open or closed
 * positions every frame, depending on open. Start records each leaf's closed z. When open, the
 * left leaf moves openLength toward negative z and the right leaf moves toward positive z.
 */
using UnityEngine;

[System.Serializable]
public class Door : MonoBehaviour
{
	public Transform leftDoor;
	public Transform rightDoor;

	public float openLength = 4;
	public bool open;
	public float speed = 4;

	float leftStart;
	float rightStart;

	public virtual void Start() {
		// Without a leftDoor the component does nothing, which lets subclasses such as Grates skip
		// the leaves.
		if(!leftDoor) return;
		leftStart = leftDoor.localPosition.z;
		rightStart = rightDoor.localPosition.z;
	}

	public virtual void Update() {
		if(!leftDoor) return;
		if (open)
		{
			Vector3 leftPosition = leftDoor.localPosition;
			// Each frame the leaf covers a fraction deltaTime*speed of the remaining gap, for
			// example about 0.067 at 60 fps with speed 4. It slows as it nears the target and only
			// snaps there if that fraction reaches 1.
			leftPosition.z = Mathf.Lerp(leftDoor.localPosition.z, leftStart - openLength, Time.deltaTime * speed);
			leftDoor.localPosition = leftPosition;

			Vector3 rightPosition = rightDoor.localPosition;
			rightPosition.z = Mathf.Lerp(rightDoor.localPosition.z, rightStart + openLength, Time.deltaTime * speed);
			rightDoor.localPosition = rightPosition;
		}
		else
		{
			Vector3 leftPosition = leftDoor.localPosition;
			leftPosition.z = Mathf.Lerp(leftDoor.localPosition.z, leftStart, Time.deltaTime * speed);
			leftDoor.localPosition = leftPosition;

			Vector3 rightPosition = rightDoor.localPosition;
			rightPosition.z = Mathf.Lerp(rightDoor.localPosition.z, rightStart, Time.deltaTime * speed);
			rightDoor.localPosition = rightPosition;
		}
	}

	public virtual void Open() {
		open = true;
		// Needs an AudioSource on the same object.
		GetComponent<AudioSource>().Play();
	}

	public virtual void Close() {
		open = false;
	}

	public virtual void Main() {

	}
}
