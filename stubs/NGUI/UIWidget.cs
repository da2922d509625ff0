// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UIBasicSprite, UI2DSprite, UIDrawCall): no drawing, they keep what is set on them.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
}

public class UIWidget : UIRect
{
	Color mColor = Color.white;
	int mWidth = 100;
	int mHeight = 100;
	int mDepth = 0;

	// Never called: nothing is drawn here.
	public UIDrawCall.OnRenderCallback onRender;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public int width { get { return mWidth; } set { mWidth = value < 2 ? 2 : value; } }

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public void SetDimensions (int w, int h)
	{
		mWidth = w < 2 ? 2 : w;
		mHeight = h < 2 ? 2 : h;
	}

	/// <summary>
	/// Fits a BoxCollider on the same object to the widget's size.
	/// </summary>
	public void ResizeCollider ()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null) box.size = new Vector3(mWidth, mHeight, box.size.z);
	}

	/// <summary>
	/// As NGUI: rounds the local position and resets the scale to 1 (sign kept).
	/// </summary>
	public virtual void MakePixelPerfect ()
	{
		Transform t = transform;
		Vector3 pos = t.localPosition;
		t.localPosition = new Vector3((float)System.Math.Round(pos.x), (float)System.Math.Round(pos.y), (float)System.Math.Round(pos.z));
		Vector3 ls = t.localScale;
		t.localScale = new Vector3(ls.x < 0f ? -1f : 1f, ls.y < 0f ? -1f : 1f, 1f);
	}
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
	public int fontSize { get; set; } = 16;
}

public abstract class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D { get; set; }
	public Shader shader { get; set; }

	/// <summary>
	/// As NGUI: also sizes the widget to the sprite's pixels (rounded up to even numbers).
	/// </summary>
	public override void MakePixelPerfect ()
	{
		base.MakePixelPerfect();
		if (sprite2D == null) return;
		int w = (int)System.Math.Round(sprite2D.rect.width);
		int h = (int)System.Math.Round(sprite2D.rect.height);
		SetDimensions(w + (w & 1), h + (h & 1));
	}
}

public class UIDrawCall : MonoBehaviour
{
	public delegate void OnRenderCallback (Material mat);
}
