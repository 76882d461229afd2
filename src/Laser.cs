/*
 * Casts a beam forward up to 100 units each frame, drawing the line and placing the particles at
 * the hit point. Any BotControl hit is killed unless its object is named BotRock.
 */
using UnityEngine;

[System.Serializable]
public class Laser : MonoBehaviour
{
	public LineRenderer line;
	public Transform particles;

	public virtual void Start() {}

	public virtual void Update() {
		RaycastHit hit;

		// When nothing is hit, the line and particles keep their positions from the last hit.
		if(Physics.Raycast(transform.position, transform.forward, out hit, 100))
		{
			line.SetPosition(0, transform.position);
			line.SetPosition(1, hit.point);
			particles.position = hit.point;

			BotControl bot = hit.collider.GetComponent<BotControl>();
			if (bot && hit.collider.gameObject.name.CompareTo("BotRock") != 0) bot.Kill();
		}
	}

	public virtual void Main() {

	}
}
