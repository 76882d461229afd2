// Stand-in for the first-person controller of Unity's Standard Assets
// (UnityStandardAssets.Characters.FirstPerson), which cannot be had here: the members that src/ calls
// and a controller's plain work, written from those calls.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
	/// <summary>
	/// Turns the character about y by "Mouse X" and its camera about x by "Mouse Y", each times a sensitivity.
	/// </summary>
	[System.Serializable]
	public class MouseLook
	{
		public float XSensitivity = 2;
		public float YSensitivity = 2;

		/// <summary>
		/// Nothing to set up: LookRotation turns from the rotations as they are.
		/// </summary>
		public void Init(Transform character, Transform camera) {}

		public void LookRotation(Transform character, Transform camera) {
			character.localRotation *= Quaternion.AngleAxis(Input.GetAxis("Mouse X") * XSensitivity, Vector3.up);
			camera.localRotation *= Quaternion.AngleAxis(-Input.GetAxis("Mouse Y") * YSensitivity, new Vector3(1, 0, 0));
		}
	}

	/// <summary>
	/// While enabled, its MouseLook turns the robot and its camera, and "Vertical" and "Horizontal" set the
	/// robot's velocity along its facing.
	/// </summary>
	public class RigidbodyFirstPersonController : MonoBehaviour
	{
		public Transform cam;
		public MouseLook mouseLook = new MouseLook();
		public float speed = 4;

		public void Start() {
			mouseLook.Init(transform, cam);
		}

		public void Update() {
			mouseLook.LookRotation(transform, cam);
		}

		public void FixedUpdate() {
			Vector3 direction = transform.forward * Input.GetAxis("Vertical") + transform.right * Input.GetAxis("Horizontal");
			GetComponent<Rigidbody>().velocity = direction * speed;
		}
	}
}
