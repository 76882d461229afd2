/*
 * Trigger that sends all bots back to the last checkpoint when anything not named BotRock enters
 * it.
 */
using UnityEngine;

[System.Serializable]
public class Gutter : MonoBehaviour
{
	public virtual void Start() {}

	public virtual void OnTriggerEnter(Collider other) {
		if (other.gameObject.name.CompareTo("BotRock") != 0) CheckPoints.Reset();
	}

	public virtual void Main() {

	}
}
