// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenScale): linear, played once, on real (unscaled) time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float mFactor = 0f;
	bool mStarted = false;
	float mLastTime = 0f;

	void Update ()
	{
		float time = Time.realtimeSinceStartup;
		float delta = mStarted ? time - mLastTime : 0f;
		mStarted = true;
		mLastTime = time;

		mFactor += duration <= 0f ? 1f : delta / duration;
		if (duration <= 0f || mFactor > 1f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			// On finishing, this stub only disables itself, while NGUI's tween also runs its
			// onFinished callbacks at this point.
			OnUpdate(mFactor, true);
			enabled = false;
		}
		else OnUpdate(mFactor, false);
	}

	public void PlayForward ()
	{
		enabled = true;
		Update();
	}

	public void ResetToBeginning ()
	{
		mStarted = false;
		mFactor = 0f;
		OnUpdate(mFactor, false);
	}

	// Starts a forward tween on go from where it is now.
	internal static T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		UITweener tw = comp;
		tw.mStarted = false;
		tw.mFactor = 0f;
		tw.duration = duration;
		tw.enabled = true;
		return comp;
	}

	internal abstract void OnUpdate (float factor, bool isFinished);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	internal override void OnUpdate (float factor, bool isFinished)
	{
		// Only a UIWidget on the same object is faded here, whereas NGUI's TweenAlpha also drives
		// other rects such as panels, and renderers.
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	internal override void OnUpdate (float factor, bool isFinished)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		if (duration <= 0f)
		{
			comp.OnUpdate(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
