using UnityEngine;

/// <summary>
/// Shakes its object sideways for a moment, then puts it back where it was. Used to show that a
/// purchase or choice was refused.
/// </summary>
public class PlayShakeScript : MonoBehaviour {

	const float duration = 0.4f;
	const float amplitude = 10f;

	Vector3 origin;
	float timeLeft;

	void Update () {
		if (timeLeft > 0) {
			timeLeft -= Time.deltaTime;
			// Swings back and forth around the start position and ends exactly on it.
			transform.localPosition = timeLeft > 0 ? origin + new Vector3 (Mathf.Sin (timeLeft * 50f) * amplitude, 0, 0) : origin;
		}
	}

	public void onClick(){
		// A shake that is still running keeps its first start position.
		if (timeLeft <= 0)
			origin = transform.localPosition;
		timeLeft = duration;
	}
}
