/*
 * On any trigger entry, saves a checkpoint through cp and destroys itself, so it fires once.
 */
using UnityEngine;

[System.Serializable]
public class CheckPointGate : MonoBehaviour
{
	public CheckPoints cp;

	public virtual void OnTriggerEnter() {
		cp.CheckPoint();
		Destroy(gameObject);
	}

	public virtual void Main() {

	}
}
