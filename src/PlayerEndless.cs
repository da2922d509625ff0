/*
 * Fills one endless leaderboard row with rank, name and best score, shows the basic picture, and
 * tints the background for the local player.
 */
using System;
using UnityEngine;

public class PlayerEndless : MonoBehaviour
{
    public UILabel TxtName;
    public UILabel TxtScore;
    public UILabel TxtNum;

    public UI2DSprite SprPicture;
    public Sprite SprBasic;
    public Color ClrBackground;

    public UI2DSprite SprBg;

    public void Init(string id, int num, string name, int best, bool isPlayer, bool isGC)
    {
        // An empty name is shown as "Player".
        if (name.Length == 0 || name.Equals(string.Empty))
        {
            name = "Player";
        }

        this.gameObject.SetActive(true);
        // The rank gets a trailing dot, so 3 shows as "3.".
        TxtNum.text = num.ToString() + ".";
        TxtName.text = name;
        TxtScore.text = best.ToString();

        SprPicture.sprite2D = SprBasic;
        SprPicture.MakePixelPerfect();

        if (isPlayer)
        {
            SprBg.color = ClrBackground;
        }
        else
        {
            SprBg.color = Color.white;
        }
    }
}
