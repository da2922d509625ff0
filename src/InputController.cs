/*
 * Routes menu input outside gameplay and loading: the B button or Space clicks the first active
 * menu, and a finished touch becomes a swipe direction for that menu. Menus are collected once in
 * Awake, so menus created later are not seen. detectSwipe compares the end point with the start
 * saved when the touch began.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    public enum SWIPE_DIR {SWIPE_NONE, SWIPE_LEFT, SWIPE_RIGHT, SWIPE_UP, SWIPE_DOWN };
    public MindBeh Mind;
    private float beginTouchTime;
    private Vector3 beginTouchPosition = Vector3.zero;
    private MenuBase[] tabMenus;
    private float swipeMinLen = 10.0f;


    void Awake()
    {
        this.tabMenus = FindObjectsOfType<MenuBase>();
    }
	// Update is called once per frame
	void Update () {
        if (this.Mind.IsPlaying()){
            return;
        }
        if (MonoBehaviourSingleton<View>.Instance.ViewType == View.VIEW_TYPE.VIEW_LOADING){
            return;
        }
        if(Input.GetButtonDown("B") || Input.GetKeyDown(KeyCode.Space))
        {
            for (int i = 0; i < this.tabMenus.Length; i++)
            {
                if (this.tabMenus[i].IsActive)
                {
                    this.tabMenus[i].Click();
                    break;
                }
            }
        }
        foreach (Touch t in Input.touches)
        {
            // Began stores the start point and time; Moved is ignored, and only Ended or Canceled
            // produces a swipe.
            if (t.phase == TouchPhase.Began)
            {
                this.beginTouchPosition = t.position;
                this.beginTouchTime = Time.realtimeSinceStartup;
            }
            else if(t.phase == TouchPhase.Moved)
            {
            }
            else
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    for (int i = 0; i < this.tabMenus.Length; i++)
                    {
                        if(this.tabMenus[i].IsActive)
                        {
                            this.tabMenus[i].InputSwipe(this.detectSwipe(t.position));
                            break;
                        }

                    }
                }
            }
            // Only the first touch in the frame is handled.
            break;
        }
	}
    
    private InputController.SWIPE_DIR detectSwipe(Vector3 touchPos)
    {
        // Touches lasting longer than 0.4 seconds never count as swipes.
        if (Time.realtimeSinceStartup - this.beginTouchTime > 0.4f){
            return SWIPE_DIR.SWIPE_NONE;
        }
        Vector2 d = touchPos - beginTouchPosition;
        // The larger axis decides the direction, a tie goes horizontal, and the move must exceed
        // 10 pixels on that axis: (-30, 12) is a left swipe, (5, 8) is none.
        if (Mathf.Abs(d.x) >= Mathf.Abs(d.y))
        {
            if (Mathf.Abs(d.x) > this.swipeMinLen)
            {
                if(d.x<= 0)
                {
                    return SWIPE_DIR.SWIPE_LEFT;
                }
                else
                {
                    return SWIPE_DIR.SWIPE_RIGHT;
                }
            }
        }
        else
        {
            if (Mathf.Abs(d.y) > this.swipeMinLen)
            {
                if (d.y <= 0)
                {
                    return SWIPE_DIR.SWIPE_DOWN;
                }
                else
                {
                    return SWIPE_DIR.SWIPE_UP;
                }
            }
        }
        return SWIPE_DIR.SWIPE_NONE;
    }
}
