/*
 * Cycles a sprite through TabSprite, one frame per call to Change, and loops back to the first.
 */
using UnityEngine;

public class SearchingAnim : MonoBehaviour
{
    public Sprite[] TabSprite;

    public UI2DSprite SprBall;

    private int index = 0;

    public void Change()
    {
        // Needs at least one sprite; an empty TabSprite makes this index out of range.
        SprBall.sprite2D = TabSprite[index];
        index++;
        if (index >= TabSprite.Length)
        {
            index = 0;
        }
    }

    public void Nothing()
    {
    }

}
