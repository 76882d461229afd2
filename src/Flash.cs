/*
 * Blinks the renderer in an endless coroutine started by Start. The renderer is hidden for a
 * quarter second, then shown for a quarter second, and this repeats.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Flash : MonoBehaviour
{
	public virtual void Start() {
		StartCoroutine(UpdateLoop());
	}

	public virtual IEnumerator UpdateLoop() {
		while (true)
		{
			yield return new WaitForSeconds(0.25f);
			GetComponent<Renderer>().enabled = false;
			yield return new WaitForSeconds(0.25f);
			GetComponent<Renderer>().enabled = true;
		}
	}

	public virtual void Main() {

	}
}
