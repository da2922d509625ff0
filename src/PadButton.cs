/*
 * Adds a pad highlight to the NGUI button. On the 3D TV view, SetActive presses the button and
 * scales it to 1.1 over 0.2 seconds, or restores normal state and scale, then records IsActive. On
 * other views the call does nothing.
 */
using UnityEngine;

public class PadButton : UIButton
{
    [SerializeField]
    public bool IsActive = false;

    public void SetActive(bool active)
    {
        if (View.Instance.ViewType == View.VIEW_TYPE.VIEW_3D_TV)
        {
            if (active)
            {
                this.SetState(UIButtonColor.State.Pressed, true);
                TweenScale.Begin(this.gameObject, 0.2f, new Vector3(1.1f, 1.1f, 1.1f));
            }
            else
            {
                this.SetState(UIButtonColor.State.Normal, true);
                TweenScale.Begin(this.gameObject, 0.2f, new Vector3(1f, 1f, 1f));
            }

            IsActive = active;
        }
    }
}
