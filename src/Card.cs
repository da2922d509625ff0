/*
 * Draws a player-skin card from stacked sprites. Start sets layer depths and the base card sprite;
 * Refresh swaps in the shorts, shirt and head for a skin index and, from the saved unlock table,
 * shows either the coloured parts or a grey silhouette. From BasicDepth upward the order is card,
 * head, shorts, shirt.
 */
using UnityEngine;

public class Card : MonoBehaviour
{
    public UI2DSprite SprCard;
    public UI2DSprite SprShorts;
    public UI2DSprite SprTShirt;
    public UI2DSprite SprHead;
    public UI2DSprite SprGrey;
    public bool NewMaterial;
    public int BasicDepth;
    public bool Working = true;

    void Start()
    {

        if (SprCard != null)
        {
            SprCard.depth = BasicDepth;
            SprCard.sprite2D = MonoBehaviourSingleton<PlayerPreview>.Instance.CardBasic;
        }
		// These offsets keep the head under the shorts and the shirt on top, all above the card at
		// BasicDepth.
		SprShorts.depth = BasicDepth + 3;
		SprTShirt.depth = BasicDepth + 4;
		SprHead.depth = BasicDepth + 2;

        UIButton button = GetComponent<UIButton>();
        if (button != null)
        {
            button.tweenTarget = null;
        }
    }

    public void Refresh(int index, bool forceColor = false)
    {
        // Index -1 has no entry in the sprite tables: the card keeps its sprites and shows unlocked.
        if (index != -1)
        {
            SprShorts.sprite2D = MonoBehaviourSingleton<PlayerPreview>.Instance.Tab_Shorts[index];
            SprTShirt.sprite2D = MonoBehaviourSingleton<PlayerPreview>.Instance.Tab_TShirt[index];
            SprHead.sprite2D = MonoBehaviourSingleton<PlayerPreview>.Instance.Tab_Head[index];
        }
        SprShorts.MakePixelPerfect();
        SprTShirt.MakePixelPerfect();
        SprHead.MakePixelPerfect();
        // unlock becomes 1 when the saved SkinTab entry is 1 or forceColor is set; any other saved
        // value leaves the card grey.
        int unlock = 0;
        if (index != -1)
        {
            if (PersistenceData.Instance.SaveData.SkinTab[index] == 1)
            {
                unlock = 1;
            }
            else
            {
                unlock = 0;
            }
        }
        else
        {
            unlock = 1;
        }
        if (forceColor)
        {
            unlock = 1;
        }
        // Without a card sprite the parts keep their current enabled state; only the sprite swaps
        // above take effect.
        if (SprCard != null)
        {
            if (unlock == 0)
            {
                SprCard.sprite2D = MonoBehaviourSingleton<PlayerPreview>.Instance.CardGrey;

                // Index 19 uses gold card backgrounds in both the grey and the unlocked state.
                if (index == 19){
                    
                    SprCard.sprite2D = MonoBehaviourSingleton<PlayerPreview>.Instance.CardGreyGold;
                }
            }
            else
            {
                SprCard.sprite2D = MonoBehaviourSingleton<PlayerPreview>.Instance.CardBasic;
                if (index == 19)
                {

                    SprCard.sprite2D = MonoBehaviourSingleton<PlayerPreview>.Instance.CardBasicGold;
                }
            }

            SprGrey.enabled = (unlock == 0);
            
            // A locked card hides the three coloured layers and shows only the grey silhouette for
            // this index; unlock is 0 only for a real index, so Tab_Grey is never read with -1.
            if (unlock == 0)
            {
                SprShorts.enabled = false;
                SprTShirt.enabled = false;
                SprHead.enabled = false;
                SprGrey.sprite2D = MonoBehaviourSingleton<PlayerPreview>.Instance.Tab_Grey[index];
                SprGrey.MakePixelPerfect();
            }
            else
            {
                SprShorts.enabled = true;
                SprTShirt.enabled = true;
                SprHead.enabled = true;
            }
        }
    }
}
