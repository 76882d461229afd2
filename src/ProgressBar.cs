/*
 * Shows progress as the bar's local x scale after clamping progress to the 0 to 1 range each
 * frame, so 1.4 draws a full bar.
 */
using UnityEngine;

[System.Serializable]
public class ProgressBar : MonoBehaviour
{
	public Transform bar;
	public float progress;

	public virtual void Start() {}

	public virtual void Update() {
		progress = Mathf.Clamp01(progress);

		Vector3 scale = bar.localScale;
		scale.x = progress;
		bar.localScale = scale;
	}

	public virtual void Main() {

	}
}
