/*
 * Base class for menu screens. Awake caches the MenuLogic singleton. Open shows the object at its
 * local origin and sets IsActive, while Close clears IsActive, moves the object aside and hides
 * it. Subclasses override the empty Update, InputSwipe and Click hooks.
 */
using UnityEngine;

public class MenuBase : MonoBehaviour
{
	[HideInInspector]
	public MenuLogic MenuLogic;

	[HideInInspector]
	public bool IsActive = false;

	TweenAlpha tweener;
    public virtual void Awake()
    {
		MenuLogic = MonoBehaviourSingleton<MenuLogic>.Instance;
	}

	public virtual void Open()
	{
		if(tweener != null)
			tweener.PlayForward();

		IsActive = true;
		gameObject.SetActive(true);
		transform.localPosition = Vector3.zero;
	}

	public virtual void Close()
	{
		if(tweener != null)
			tweener.ResetToBeginning();

		IsActive = false;
		gameObject.transform.localPosition = new Vector3(-1000f, 0f, 0f);
		gameObject.SetActive(false);
    }

	public virtual void Update()
	{
    }

    public virtual void InputSwipe(InputController.SWIPE_DIR dir)
    {
    }

	public virtual void Click(){
	}
}
