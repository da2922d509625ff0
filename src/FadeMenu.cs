/*
 * Fades a full-screen colour overlay. FadeIn starts opaque and eases the widget alpha to 0,
 * FadeOut starts transparent and eases to 1, and Update runs the stored callback once the target
 * is reached. The first child must hold the UI2DSprite.
 */
using UnityEngine;

public class FadeMenu : MonoBehaviour
{
    [HideInInspector]
    public System.Action actionFun;
    private float speed = 10f;
    private UIWidget widget;
    private bool anim;
    private float toAlpha;
    private UI2DSprite Sprite2D;

	// Use this for initialization
    void Awake()
    {
        this.widget = this.GetComponent<UIWidget>();
        this.Sprite2D = this.transform.GetChild(0).GetComponent<UI2DSprite>();
    }
    
    public void FadeIn(System.Action action, Color c, float spd = 10f)
    {
        this.speed = spd;
        this.actionFun = action;
        if(this.widget == null)
        {
            this.widget = this.GetComponent<UIWidget>();
            this.Sprite2D = this.transform.GetChild(0).GetComponent<UI2DSprite>();
        }
        // With timeScale at zero deltaTime is zero and the fade in Update would never advance.
        if (Time.timeScale == 0f)
        {
            Time.timeScale = 1f;
        }
        this.anim = true;
        this.toAlpha = 0f;
        this.Sprite2D.color = c;
        this.widget.alpha = 1f;
        this.gameObject.SetActive(true);
        this.Sprite2D.enabled = true;
    }

    public void FadeOut(System.Action action, Color c, float spd = 10f)
    {
        
        if (Time.timeScale == 0f)
        {
            Time.timeScale = 1f;
        }
        this.speed = spd;
        this.actionFun = action;
        if (this.widget == null)
        {
            this.widget = this.GetComponent<UIWidget>();
            this.Sprite2D = this.transform.GetChild(0).GetComponent<UI2DSprite>();
        }
        this.anim = true;
        this.toAlpha = 1f;
        this.Sprite2D.color = c;
        this.widget.alpha = 0f;
        this.gameObject.SetActive(true);
        this.Sprite2D.enabled = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(!this.anim)
        {
            return;
        }
        // Exponential ease: at speed 10 and 60 fps each frame closes about a sixth of the
        // remaining gap, so the target is never reached exactly.
        this.widget.alpha = Mathf.Lerp(this.widget.alpha, this.toAlpha, Time.deltaTime * this.speed);
        // Within 0.02 of the target the alpha snaps to it and the fade ends.
        if (Mathf.Abs(this.widget.alpha - this.toAlpha) <= 0.02f)
        {
            this.anim = false;
            this.widget.alpha = this.toAlpha;
            // The callback is cleared before it runs so that a FadeIn or FadeOut started inside it
            // keeps its own callback.
            System.Action action = this.actionFun;
            this.actionFun = null;
            if(action != null)
            {
                action();
            }
            // Skipped when the action started a new fade, which needs the sprite shown.
            if(!this.anim && this.widget.alpha <= 0f)
            {
                this.Sprite2D.enabled = false;
            }
        }
	}
}
