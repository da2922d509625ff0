/*
 * Shows the player's saved look on every tagged preview sprite. Awake collects the sprites by tag
 * into three lists, and refresh writes head, shirt and shorts sprites chosen by SkinIndex,
 * ShirtIndex and ShortsIndex from the save data. Random, Skin, Shorts and TShirt change those
 * indices using the unlocked look ids and then call refresh; none of them saves. Other popups read
 * the Tab_ arrays through the singleton instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerPreview : MonoBehaviourSingleton<PlayerPreview>
{
    [SerializeField]
    public List<UI2DSprite> SprHead;
    [SerializeField]
    public List<UI2DSprite> SprTShirt;
    [SerializeField]
    public List<UI2DSprite> SprShort;

    [SerializeField]
    public Sprite[] Tab_Head;
    [SerializeField]
    public Sprite[] Tab_TShirt;
    [SerializeField]
    public Sprite[] Tab_Shorts;

    [SerializeField]
    public Sprite CardBasic;
    [SerializeField]
    public Sprite CardGrey;

    [SerializeField]
    public Sprite CardBasicGold;
    [SerializeField]
    public Sprite CardGreyGold;

    [SerializeField]
    public Sprite[] Tab_Grey;

    private void Awake()
    {
        // Tagged objects are appended to whatever the serialized lists already contain.
        GameObject[] list = GameObject.FindGameObjectsWithTag("Prev_Ply_Head_X");

        for (int i = 0; i < list.Length; ++i)
        {
            this.SprHead.Add(list[i].GetComponent<UI2DSprite>());
        }

        list = GameObject.FindGameObjectsWithTag("Prev_Ply_TShirt_X");
        for (int i = 0; i < list.Length; ++i)
        {
            this.SprTShirt.Add(list[i].GetComponent<UI2DSprite>());
        }

        list = GameObject.FindGameObjectsWithTag("Prev_Ply_Shorts_X");
        for (int i = 0; i < list.Length; ++i)
        {
            this.SprShort.Add(list[i].GetComponent<UI2DSprite>());
        }

        this.refresh();
    }

    public void Random()
    {
        List<int> unlocks = PersistenceData.Instance.SaveData.GetUnlockLooks();
        // Each part is drawn independently, so head, shirt and shorts can come from different
        // looks; the int Range excludes unlocks.Count.
        PersistenceData.Instance.SaveData.SkinIndex = unlocks[UnityEngine.Random.Range(0, unlocks.Count)];
        PersistenceData.Instance.SaveData.ShirtIndex = unlocks[UnityEngine.Random.Range(0, unlocks.Count)];
        PersistenceData.Instance.SaveData.ShortsIndex = unlocks[UnityEngine.Random.Range(0, unlocks.Count)];

        this.refresh();
    }

    /// <summary>
    /// Steps through the unlocked look ids with wraparound; when the current id is not unlocked,
    /// left starts at the last one, while right starts at 0.
    /// </summary>
    public void Skin(bool left)
    {
        // Stays -1 when SkinIndex is not among the unlocked ids.
        int activeIndex = -1;
        List<int> unlocks = PersistenceData.Instance.SaveData.GetUnlockLooks();

        for (int i = 0; i < unlocks.Count; ++i)
        {
            if (unlocks[i] == PersistenceData.Instance.SaveData.SkinIndex)
            {
                activeIndex = i;
                break;
            }
        }

        if (left)
        {
    		// Example with unlocks {0, 2, 5} and SkinIndex 0: left wraps to 5, right moves to 2.
    		if(activeIndex <= 0)
    		{
    			activeIndex = unlocks.Count - 1;
    		}
    		else
    		{
    			activeIndex--;
    		}
        }
        else
        {
            if (activeIndex >= unlocks.Count - 1)
            {
                activeIndex = 0;
            }
            else
            {
                ++activeIndex;
            }
        }

        PersistenceData.Instance.SaveData.SkinIndex = unlocks[activeIndex];
        this.refresh();
    }

    /// <summary>
    /// Same stepping as Skin, applied to ShortsIndex.
    /// </summary>
    public void Shorts(bool left)
    {
        int activeIndex = -1;
        List<int> unlocks = PersistenceData.Instance.SaveData.GetUnlockLooks();

        for (int i = 0; i < unlocks.Count; ++i)
        {
            if (unlocks[i] == PersistenceData.Instance.SaveData.ShortsIndex)
            {
                activeIndex = i;
                break;
            }
        }

        if (left)
        {
    		if(activeIndex <= 0)
    		{
    			activeIndex = unlocks.Count - 1;
    		}
    		else
    		{
    			activeIndex--;
    		}
        }
        else
        {
            if (activeIndex >= unlocks.Count - 1)
            {
                activeIndex = 0;
            }
            else
            {
                ++activeIndex;
            }
        }

        PersistenceData.Instance.SaveData.ShortsIndex = unlocks[activeIndex];
        this.refresh();
    }

    /// <summary>
    /// Same stepping as Skin, applied to ShirtIndex.
    /// </summary>
    public void TShirt(bool left)
    {
        int activeIndex = -1;
        List<int> unlocks = PersistenceData.Instance.SaveData.GetUnlockLooks();

        for (int i = 0; i < unlocks.Count; ++i)
        {
            if (unlocks[i] == PersistenceData.Instance.SaveData.ShirtIndex)
            {
                activeIndex = i;
                break;
            }
        }

        if (left)
        {
    		if(activeIndex <= 0)
    		{
    			activeIndex = unlocks.Count - 1;
    		}
    		else
    		{
    			activeIndex--;
    		}
        }
        else
        {
            if (activeIndex >= unlocks.Count - 1)
            {
                activeIndex = 0;
            }
            else
            {
                ++activeIndex;
            }
        }

        PersistenceData.Instance.SaveData.ShirtIndex = unlocks[activeIndex];

        this.refresh();
    }

    /// <summary>
    /// Stored ids index Tab_Head, Tab_TShirt and Tab_Shorts directly, so every id written to the
    /// save must be within those arrays.
    /// </summary>
    private void refresh()
    {
        for (int i = 0; i < SprHead.Count; ++i)
        {
            this.SprHead[i].sprite2D = this.Tab_Head[PersistenceData.Instance.SaveData.SkinIndex];
            this.SprHead[i].MakePixelPerfect();
        }

        for (int i = 0; i < SprTShirt.Count; ++i)
        {
            this.SprTShirt[i].sprite2D = this.Tab_TShirt[PersistenceData.Instance.SaveData.ShirtIndex];
            this.SprTShirt[i].MakePixelPerfect();
        }

        for (int i = 0; i < SprShort.Count; ++i)
        {
            this.SprShort[i].sprite2D = this.Tab_Shorts[PersistenceData.Instance.SaveData.ShortsIndex];
            this.SprShort[i].MakePixelPerfect();
        }
    }

    /// <summary>
    /// Public entry so other code can redraw the preview after changing the save data.
    /// </summary>
    public void RefreshAll()
    {
        this.refresh();
    }
}
