/*
 * Fills one opponent slot. Three Init overloads show a named player, a numbered machine opponent,
 * or a multiplayer opponent with a flag; each sets the saved and selected markers and stores
 * Index. InitBlank and InitSave change only the blank cover and the saved marker.
 */
using System;
using UnityEngine;

public class OpponentData : MonoBehaviour
{
    [SerializeField]
    public UILabel TxtName;
    [SerializeField]
    public UILabel TxtSurName;
    [SerializeField]
    public UILabel TxtCenterName;
    [SerializeField]
    public UI2DSprite SprSaved;
    [SerializeField]
    public UI2DSprite SprSelected;
    [SerializeField]
    public UI2DSprite SprFace;
    [SerializeField]
    public UI2DSprite SprFlag;
    [SerializeField]
    public UI2DSprite SprBlank;
    private PlayerData dataPlayer;
    public int Index;

    /// <summary>
    /// Player opponent: the name is split into first-name and surname labels, and the centered
    /// label is hidden.
    /// </summary>
    public void Init(PlayerData p, bool saved, bool selected, int index)
    {
        this.dataPlayer = p;
        this.SprBlank.enabled = false;
        this.SprSaved.gameObject.SetActive(saved);
        this.SprSelected.gameObject.SetActive(selected);

        // The second split part becomes the surname; a one-word name has an empty surname.
        string[] names = this.dataPlayer.Name.Split(new Char[] { ' ' });
        // Words after the second one are not shown anywhere.
        TxtName.text = names[0];
        TxtSurName.text = names.Length > 1 ? names[1] : string.Empty;

        Index = index;

        if (this.SprFace != null)
        {
            // LookSkin indexes SprFaces directly, so it must lie within that array.
            SprFace.sprite2D = SpriteKeeper.Instance.SprFaces[p.LookSkin];
            SprFace.MakePixelPerfect();
        }

        TxtName.gameObject.SetActive(true);
        TxtSurName.gameObject.SetActive(true);
        TxtCenterName.gameObject.SetActive(false);
    }

    /// <summary>
    /// Machine opponent: the label shows the localized name plus index + 1, so index 0 reads as
    /// number 1; the saved marker is always hidden here.
    /// </summary>
    public void Init(bool saved, bool selected, int index)
    {
        this.SprBlank.enabled = false;
        this.SprSaved.gameObject.SetActive(false);
        this.SprSelected.gameObject.SetActive(selected);

        TxtCenterName.text = Localization.Get("MENU_TOURNAMENTS_MACHINE_NAME") + " " + (index + 1).ToString();

        Index = index;

        if (this.SprFace != null)
        {
            SprFace.sprite2D = SpriteKeeper.Instance.SprFaceMachine;
            SprFace.MakePixelPerfect();
        }

        TxtName.gameObject.SetActive(false);
        TxtSurName.gameObject.SetActive(false);
        TxtCenterName.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only turns the blank cover on and clears the selection; labels and face keep whatever they
    /// showed before.
    /// </summary>
    public void InitBlank()
    {
        this.SprBlank.enabled = true;
        this.SprSelected.gameObject.SetActive(false);
    }

    public void InitSave(bool enable)
    {
        this.SprSaved.gameObject.SetActive(enable);
    }

    /// <summary>
    /// The name goes to TxtName alone, TxtSurName and TxtCenterName are left untouched, and the
    /// blank cover follows opponent.Fake.
    /// </summary>
    public void Init(MultiOpponent opponent, bool saved, bool selected, int index)
    {
        this.SprBlank.enabled = false;
        this.SprSaved.gameObject.SetActive(saved);
        this.SprSelected.gameObject.SetActive(selected);

        // opponent.Flag indexes SprMultiFlags directly.
        this.SprFlag.sprite2D = SpriteKeeper.Instance.SprMultiFlags[opponent.Flag];

        TxtName.text = opponent.Name;
        Index = index;

        if (this.SprFace != null)
        {
            SprFace.sprite2D = SpriteKeeper.Instance.SprFaces[opponent.FaceId];
            SprFace.MakePixelPerfect();
        }

        TxtName.gameObject.SetActive(true);

        this.SprBlank.enabled = opponent.Fake;
    }
}
