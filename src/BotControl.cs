/*
 * Base behaviour for a controllable bot. While isActive is set, a left click runs Interact, and
 * holding the right button fills the hacking bar to move control to another bot the camera is
 * aimed at. Each frame CheckCanHack casts a ray up to 100 units and shows the hacking HUD only
 * when a different BotControl is in view, and Hacking advances only while that HUD is shown. Hack
 * and UnHack switch the bot's camera, controller, music and isActive flag together.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

[System.Serializable]
public class BotControl : MonoBehaviour
{
	public bool isActive;
	public GameObject cam;
	public RigidbodyFirstPersonController fpsController;
	public GameObject hackingHUD;
	public ProgressBar hackingBar;
	public AudioSource music;

	public virtual void Start() {}

	public virtual void Update() {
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
				Hacking();
			}
			else
			{
				// Releasing the right button resets the bar, so a hack needs one unbroken hold.
				hackingBar.progress = 0;
			}

			// This runs after Hacking, so Hacking checks the HUD state left by the previous
			// frame's CheckCanHack.
			CheckCanHack();
		}
	}

	public virtual void Interact() {}

	public virtual void Hacking() {
		if (hackingHUD.activeInHierarchy)
		{
			// Adding deltaTime means a full bar takes about one second of holding, since
			// ProgressBar clamps progress at 1.
			hackingBar.progress += Time.deltaTime;

			if (hackingBar.progress >= 1)
			{
				RaycastHit hit;

				// The ray is cast again at completion, so the hack goes to whatever bot is under
				// the crosshair at that moment.
				if(Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, 100))
				{
					BotControl bot = hit.collider.GetComponent<BotControl>();
					if (bot && bot != this)
					{
						hackingHUD.SetActive(false);
						hackingBar.progress = 0;
						// The target is activated by message before this bot is switched off, so
						// one bot holds control after the swap.
						hit.collider.SendMessage("Hack");
						UnHack();
					}
				}
			}
		}
	}

	public virtual void CheckCanHack() {
		RaycastHit hit;

		if(Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, 100))
		{
			BotControl bot = hit.collider.GetComponent<BotControl>();
			if (bot)
			{
				if (bot != this) {
					hackingHUD.SetActive(true);
				} else {
					hackingHUD.SetActive(false);
					hackingBar.progress = 0;
				}
			} else {
				hackingHUD.SetActive(false);
				hackingBar.progress = 0;
			}
		}
		else
		{
			hackingHUD.SetActive(false);
			hackingBar.progress = 0;
		}

	}

	public virtual void Hack() {
		// Each part is null-checked, so a bot may lack a camera, controller or music.
		if(cam) cam.SetActive(true);
		if(fpsController) fpsController.enabled = true;

		isActive = true;
		if(music) music.Play();
	}

	public virtual void UnHack() {
		if(cam) cam.SetActive(false);
		if(fpsController) fpsController.enabled = false;

		isActive = false;
		if(music) music.Stop();
	}

	public virtual void Kill() {
		// A killed bot sends every tracked bot back to the last saved checkpoint.
		CheckPoints.Reset();
	}

	public virtual void Main() {

	}
}
