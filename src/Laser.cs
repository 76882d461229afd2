using UnityEngine;

[System.Serializable]
public class Laser : MonoBehaviour
{
	public LineRenderer line;
	public Transform particles;

	public virtual void Start() {}

	public virtual void Update() {
		RaycastHit r = new RaycastHit();

		// The beam and particles update only when the ray hits something within 100 units.
		if(Physics.Raycast(transform.position, transform.forward, out r, 100))
		{
			line.SetPosition(0, transform.position);
			line.SetPosition(1, r.point);
			particles.position = r.point;

			BotControl s = r.collider.GetComponent<BotControl>();
			// A robot named "BotRock" is immune, and this matches Gutter.
			if (s && r.collider.gameObject.name.CompareTo("BotRock") != 0) s.Kill();
		}
	}

	public virtual void Main() {

	}
}
