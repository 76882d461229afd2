/*
 * Bot that flies under player control and can carry rigidbodies. Update repeats the base input and
 * hacking steps by calling the base Hacking and CheckCanHack directly, then applies mouse look,
 * while FixedUpdate moves the bot from the axis inputs. A left click toggles a grab. A grabbed
 * body is made kinematic and pulled each frame toward one unit below the bot, with every line
 * renderer drawn to it.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

[System.Serializable]
public class FlyingBot : BotControl
{
	public Rigidbody myRigidbody;
	public Transform forward;
	public float speed = 10;

	public MouseLook mouseLook;
	public Rigidbody grabbed;
	public LineRenderer[] lines;
	public Vector3 lineTarget;

	public override void Start() {
		// Gives the look helper this body and the camera, which LookRotation later turns.
		mouseLook.Init(transform, cam.transform);
	}

	public override void Update() {
		if (isActive)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Interact();
				Cursor.lockState = CursorLockMode.Locked;
				Cursor.visible = false;
			}

			if (Input.GetMouseButton(1))
			{
				Cursor.lockState = CursorLockMode.Locked;
				Cursor.visible = false;
				base.Hacking();
			}
			else
			{
				hackingBar.progress = 0;
			}

			base.CheckCanHack();

			MouseLooking();
		}
		// This runs even when the bot is inactive, so a carried body keeps following after control
		// passes to another bot.
		if(grabbed)
		{	
			// Position and rotation each close a deltaTime*6 fraction of the remaining gap per
			// frame, about 10% at 60 fps.
			grabbed.gameObject.transform.position = Vector3.Lerp(grabbed.gameObject.transform.position, transform.position - Vector3.up, Time.deltaTime * 6);
			grabbed.gameObject.transform.rotation = Quaternion.Slerp(grabbed.gameObject.transform.rotation, transform.rotation, Time.deltaTime * 6);
			for(int i = 0;i < lines.Length;i++)
			{
				lines[i].SetPosition(0, lines[i].transform.position);
				lines[i].SetPosition(1, grabbed.gameObject.transform.position);
			}
				
		} else 
		{
			for(int i = 0;i < lines.Length;i++)
			{
				lines[i].SetPosition(0, lines[i].transform.position);
				// Both ends at the same point leave the line with no visible length.
				lines[i].SetPosition(1, lines[i].transform.position);
			}
		}
	}

	public override void Interact() {
		if (grabbed)
		{
			// Releasing makes the body non-kinematic again, so it falls under physics.
			grabbed.isKinematic = false;
			grabbed = null;
		}
		else
		{
			RaycastHit hit;
			if(Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, 20))
			{
				Rigidbody body = hit.collider.GetComponent<Rigidbody>();
				if (body)
				{
					grabbed = body;
					grabbed.isKinematic = true;
				}
			}
		}
	}

	public virtual void MouseLooking() {
		// Mouse look is skipped while time is stopped.
		if(Mathf.Abs(Time.timeScale) < float.Epsilon) return;
		float oldYaw = transform.eulerAngles.y;
		mouseLook.LookRotation (transform, cam.transform);
		// The yaw change this frame is applied to the velocity, so momentum turns with the bot.
		// For example, a 90 degree turn swings a forward drift sideways.
		Quaternion turn = Quaternion.AngleAxis (transform.eulerAngles.y - oldYaw, Vector3.up);
		myRigidbody.velocity = turn * myRigidbody.velocity;
	}

	public virtual void FixedUpdate() {
		if(!isActive) return;
		MoveInput();
	}


	public virtual void MoveInput() {
		// Each step moves speed*deltaTime per unit of input along the forward transform's axes.
		// For example, speed 10 with a 0.02 s fixed step gives 0.2 units at full input.
		Vector3 direction = (forward.forward * Time.deltaTime * speed * Input.GetAxis("Vertical"));
		direction += forward.right * Time.deltaTime * speed * Input.GetAxis("Horizontal");
		myRigidbody.MovePosition(transform.position + direction);
	}
}
