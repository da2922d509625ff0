/*
 * Scrolls a credits list upward on its own. It stops while the list is pressed and eases back
 * toward speedVec once the press is released.
 */
using UnityEngine;

public class ScrollCreditsAnim : MonoBehaviour
{
	public GameObject container;

	public UIScrollView scrollView;
	public UIWrapContent wrap;
	public UIDragScrollView dragScroll;
	
	public Vector3 speedVec = new Vector3 (0, 1f, 0);
	private Vector3 speed = Vector3.zero;

	private bool isDown = false;

	public void Lunch ()
	{
	}

	void Update ()
	{
		if (isDown) {
			// While pressed, speed drops to zero so manual dragging is not fought by the
			// auto-scroll.
			speed.y = 0;
		} else {
			if (speed.y < speedVec.y)
			{
				if (speed.y < speedVec.y + 0.001f)
				{
					speed = speedVec;
				}

				speed = Vector3.Lerp (speed, speedVec, Time.deltaTime);
			}
		}

		// Only a positive upward speed moves the view; a zero speed leaves it where the drag left
		// it.
		if (speed.y > 0) {
			scrollView.MoveAbsolute (speed * Time.deltaTime);
		}
	}

	private void OnPress (bool isDown)
	{
		this.isDown = isDown;
	}
}
