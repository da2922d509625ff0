/*
 * Switches the card sprite between two shaders. Refresh applies Normal only when amount is 1 and
 * BlackWhite for any other value, and does nothing unless both shaders are assigned.
 */
using UnityEngine;

public class PhotoCard : MonoBehaviour
{
    private UI2DSprite sprite;
    public bool NewMaterial = false;
    public Shader Normal;

    public Shader BlackWhite;
    public float Amount = 0.25f;

    private void Start()
    {
        sprite = this.GetComponent<UI2DSprite>();
    }

    public void Refresh(int amount)
    {
        if (this.Normal == null || this.BlackWhite == null)
        {
            return;
        }

        // Fetched here as well in case Refresh runs before Start.
        if (this.sprite == null)
        {
            this.sprite = this.GetComponent<UI2DSprite>();
        }

        if (amount == 1)
        {
            this.sprite.shader = this.Normal;
        }
        else
        {
            this.sprite.shader = this.BlackWhite;
        }
    }
}
