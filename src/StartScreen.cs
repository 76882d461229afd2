/*
 * Start screen that waits for the right button to be held until the bar fills, then hands control
 * to firstBot and removes itself.
 */
using UnityEngine;

[System.Serializable]
public class StartScreen : MonoBehaviour
{
	public ProgressBar progressBar;
	public BotControl firstBot;

	public virtual void Start() {}

	public virtual void Update() {
		if (Input.GetMouseButton(1))
		{
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
			progressBar.progress += Time.deltaTime;
		}
		else
		{
			// The bar drains three times faster than it fills, so releasing at 0.6 empties it in
			// 0.2 seconds.
			progressBar.progress -= Time.deltaTime * 3;
		}

		if (progressBar.progress >= 1)
		{
			firstBot.Hack();
			Destroy(gameObject);
		}
	}

	public virtual void Main() {

	}
}
