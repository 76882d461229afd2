/*
 * Turret behaviour whose Start and Update bodies are empty, so it changes nothing at run time.
 */
using UnityEngine;

[System.Serializable]
public class Turret : MonoBehaviour
{
	Quaternion start;

	public virtual void Start() {}

	public virtual void Update() {

	}

	public virtual void Main() {

	}
}
