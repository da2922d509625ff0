// Stand-in for NGUI's scrolling (UIPanel, UIScrollView, SpringPanel, UICenterOnChild, UIGrid, UIWrapContent, UIDragScrollView).
using UnityEngine;

public class UIPanel : UIRect
{
	Vector2 mClipCenter = Vector2.zero;
	Vector2 mClipSize = Vector2.zero;
	bool mClipped = false;

	// How far the content was scrolled in world space; the clip region stays where it was (NGUI's clipOffset).
	internal Vector3 mScrolled = Vector3.zero;

	/// <summary>
	/// Clip region centred at (x, y) in the panel's space.
	/// </summary>
	public void SetRect (float x, float y, float width, float height)
	{
		mClipCenter = new Vector2(x, y);
		mClipSize = new Vector2(width, height);
		mClipped = true;
	}

	/// <summary>
	/// Left bottom, left top, right top, right bottom of the clip region (the screen when not clipped).
	/// </summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector2 size = mClipped ? mClipSize : new Vector2(Screen.width, Screen.height);
			float x0 = mClipCenter.x - size.x * 0.5f, x1 = mClipCenter.x + size.x * 0.5f;
			float y0 = mClipCenter.y - size.y * 0.5f, y1 = mClipCenter.y + size.y * 0.5f;
			Transform t = transform;
			return new Vector3[] {
				t.TransformPoint(new Vector3(x0, y0, 0f)) - mScrolled,
				t.TransformPoint(new Vector3(x0, y1, 0f)) - mScrolled,
				t.TransformPoint(new Vector3(x1, y1, 0f)) - mScrolled,
				t.TransformPoint(new Vector3(x1, y0, 0f)) - mScrolled,
			};
		}
	}

	// Moves the panel's content by a world offset, leaving the clip region in place.
	internal void Scroll (Vector3 offset)
	{
		transform.position = transform.position + offset;
		mScrolled = mScrolled + offset;
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
	}

	public Movement movement = Movement.Horizontal;
	public UICenterOnChild centerOnChild = null;

	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null)
			{
				mPanel = GetComponent<UIPanel>();
				if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
			}
			return mPanel;
		}
	}

	/// <summary>
	/// Moves the content by a world-space offset.
	/// </summary>
	public virtual void MoveAbsolute (Vector3 absolute)
	{
		panel.Scroll(absolute);
	}

	/// <summary>
	/// Puts the content back where it was laid out (no scrolling).
	/// </summary>
	public void ResetPosition ()
	{
		panel.Scroll(Vector3.zero - panel.mScrolled);
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished ();
}

public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;

	/// <summary>
	/// The project's addition: scrolls so that target sits at panelCenter (world space), along the axes the
	/// scroll view moves on, then calls onFinished as the spring would on arrival (done at once here).
	/// </summary>
	public void CenterOnPos (Transform target, Vector3 panelCenter)
	{
		UIScrollView scrollView = null;
		for (Transform t = transform; t != null && scrollView == null; t = t.parent) scrollView = t.GetComponent<UIScrollView>();
		if (target == null || scrollView == null) return;

		Vector3 offset = panelCenter - target.position;
		if (scrollView.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
		if (scrollView.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
		offset.z = 0f;
		scrollView.panel.Scroll(offset);
		if (onFinished != null) onFinished();
	}
}

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>
	/// Lays the active children out in one row (Horizontal) or column (Vertical), starting at the grid's origin.
	/// </summary>
	public virtual void Reposition ()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * n, 0f, z) : new Vector3(0f, -cellHeight * n, z);
			++n;
		}
	}
}

public class UIWrapContent : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
}
