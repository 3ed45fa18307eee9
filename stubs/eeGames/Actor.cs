// Stand-in for the eeGames Actor tween component: PerformActing plays its steps, a short scale
// punch of the object (up by a third and back) over a few frames.
using UnityEngine;

namespace eeGames.Actor
{
	public class Actor : MonoBehaviour
	{
		const float duration = 0.3f;
		float elapsed = -1;

		/// <summary>Starts the tween from its first step.</summary>
		public void PerformActing() { elapsed = 0; }

		void Update()
		{
			if (elapsed < 0)
				return;
			elapsed += Time.deltaTime;
			float t = Mathf.Clamp01(elapsed / duration);
			float scale = 1 + (t < 0.5f ? t : 1 - t) * 2f / 3f;
			transform.localScale = new Vector3(scale, scale, scale);
			if (t >= 1)
				elapsed = -1;
		}
	}
}
