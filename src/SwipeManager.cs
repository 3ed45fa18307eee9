using UnityEngine;

/// <summary>
/// Reads horizontal swipes from the touch input. A swipe is reported on the frame its touch ends,
/// once it has moved far enough sideways.
/// </summary>
public static class SwipeManager {

	const float minSwipeDistance = 50f;

	static Vector2 startPosition;
	static int frame = -1;
	static bool swipeLeft, swipeRight;

	/// <summary>
	/// Looks at this frame's touches once, whichever screen asks first.
	/// </summary>
	static void detectSwipe(){
		if (frame == Time.frameCount)
			return;
		frame = Time.frameCount;
		swipeLeft = false;
		swipeRight = false;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			if (touch.phase == TouchPhase.Began) {
				startPosition = touch.position;
			} else if (touch.phase == TouchPhase.Ended) {
				Vector2 delta = touch.position - startPosition;
				if (Mathf.Abs (delta.x) > minSwipeDistance && Mathf.Abs (delta.x) > Mathf.Abs (delta.y)) {
					swipeLeft = delta.x < 0;
					swipeRight = delta.x > 0;
				}
			}
		}
	}

	public static bool IsSwipingLeft(){
		detectSwipe ();
		return swipeLeft;
	}

	public static bool IsSwipingRight(){
		detectSwipe ();
		return swipeRight;
	}
}
