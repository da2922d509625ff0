/*
 * Positions a cup icon beside an optional gift icon: the gift shows while a prize is still to be
 * won, and the cup shifts 16 units left whenever the gift is visible.
 */
using UnityEngine;

public class CupTabel : MonoBehaviour
{
    public UI2DSprite SprCup;
    public UI2DSprite SprGift;


    public void RefreshCup(Tournament t)
    {
        // IdPrize -1 hides the gift; any other IdPrize of 0 or below leaves the gift's previous
        // enabled state unchanged.
        if (t.IdPrize == -1)
        {
            this.SprGift.enabled = false;
        }
        else if (t.IdPrize > 0)
        {
            if (t.Status == (int)ETournStatus.Won)
            {
                SprGift.enabled = false;
            }
            else
            {
                SprGift.enabled = true;
            }
        }
        // The cup's offset follows the gift's final enabled state, whichever branch set it.
        if (SprGift.enabled == true)
        {
            SprCup.transform.localPosition = new Vector3(-16f, 0f, 0f);
        }
        else
        {
            SprCup.transform.localPosition = Vector3.zero;
        }
    }

    public void RefreshCupMultiplayer()
    {
        // The multiplayer gift stays visible until every unlock from 78 through 87 is set.
        if (PersistenceData.Instance.SaveData.IsUnlocked(78)
            && PersistenceData.Instance.SaveData.IsUnlocked(79)
            && PersistenceData.Instance.SaveData.IsUnlocked(80)
            && PersistenceData.Instance.SaveData.IsUnlocked(81)
            && PersistenceData.Instance.SaveData.IsUnlocked(82)
            && PersistenceData.Instance.SaveData.IsUnlocked(83)
            && PersistenceData.Instance.SaveData.IsUnlocked(84)
            && PersistenceData.Instance.SaveData.IsUnlocked(85)
            && PersistenceData.Instance.SaveData.IsUnlocked(86)
            && PersistenceData.Instance.SaveData.IsUnlocked(87))
        {
            SprGift.enabled = false;
        }
        else
        {
            SprGift.enabled = true;
        }
        if (SprGift.enabled == true)
        {
            SprCup.transform.localPosition = new Vector3(-16f, 0f, 0f);
        }
        else
        {
            SprCup.transform.localPosition = Vector3.zero;
        }
    }
}
