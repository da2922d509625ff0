// Stand-in for NGUI's buttons (UIWidgetContainer, UIButtonColor, UIButton) and EventDelegate: keeps the state, runs onClick on OnClick().
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
	public enum State
	{
		Normal,
		Pressed = 2,
		Disabled,
	}

	public GameObject tweenTarget;

	public State state { get; private set; }

	public virtual void SetState (State state, bool instant)
	{
		this.state = state;
	}
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	bool mIsEnabled = true;

	public virtual bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			if (mIsEnabled == value) return;
			mIsEnabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	/// <summary>
	/// The player's tap on the button (host side): runs onClick when the button is enabled.
	/// </summary>
	public virtual void OnClick ()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback ();

	// Kept as the target and method name, as NGUI serializes them, so a copied button calls its copy.
	public MonoBehaviour target;
	public string methodName;
	Callback mCallback;

	public EventDelegate (Callback call)
	{
		mCallback = call;
		target = call.Target as MonoBehaviour;
		methodName = call.Method.Name;
	}

	public static void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del == null) continue;
			if (del.target != null) del.target.GetType().GetMethod(del.methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(del.target, null);
			else if (del.mCallback != null) del.mCallback();
		}
	}
}
