/*
 * Sizes the attached widget to 55% of the screen in each dimension at Awake, refits its collider,
 * and sets the sprite's alpha.
 */
using UnityEngine;

public class BgResize : MonoBehaviour {
	public float ForceAlpha;
	void Awake()
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            Vector2 sz = widget.localSize;
            widget.SetDimensions((int)(Screen.width * 0.55f), (int)(Screen.height * 0.55f));
            widget.ResizeCollider();
        }
        UI2DSprite spr = GetComponent<UI2DSprite>();
        if (spr != null)
        {
			Color c = spr.color;
            c.a = 150f/255f;
			// Alpha defaults to 150/255; only a positive ForceAlpha overrides it, so zero or a
			// negative value keeps the default.
			if(ForceAlpha > 0)
			{
				c.a = ForceAlpha;
			}
            spr.color = c;
        }
    }
}
