/*
 * Reward popup for a look prize. Show enables it, moves it from off-screen to the center, sets the
 * three sprites from PlayerPreview's tables by prizeId, plays the fanfare and particles, and hooks
 * the back button. Click reverses all of this and then runs the main menu's multiplayer and
 * challenge tip checks.
 */
using UnityEngine;

public class PopupCharacter : MonoBehaviour
{
    [SerializeField]
    public PadButton BtnPlay;
    [SerializeField]
    public ParticleSystem[] ParticleTab;

    [SerializeField]
    public UILabel TxtTitle;

    [SerializeField]
    public UI2DSprite SprHead;
    [SerializeField]
    public UI2DSprite SprTShirt;
    [SerializeField]
    public UI2DSprite SprShort;

    private void Start()
    {
        // Parked 1000 units to the left and disabled until Show.
        this.transform.localPosition = new Vector3(-1000, 0, 0);
        this.gameObject.SetActive(false);
    }

    public void Show(int prizeId, string title)
    {
        this.gameObject.SetActive(true);
        this.TxtTitle.text = title;
        
        // prizeId indexes all three PlayerPreview tables, so it must be valid for each of them.
        this.SprHead.sprite2D = PlayerPreview.Instance.Tab_Head[prizeId];
        this.SprHead.MakePixelPerfect();

        this.SprTShirt.sprite2D = PlayerPreview.Instance.Tab_TShirt[prizeId];
        this.SprTShirt.MakePixelPerfect();

        this.SprShort.sprite2D = PlayerPreview.Instance.Tab_Shorts[prizeId];
        this.SprShort.MakePixelPerfect();   

        SndManager.Instance.PlayFanfary();

        this.transform.localPosition = Vector3.zero;

        for (int i = 0; i < ParticleTab.Length; ++i)
        {
            ParticleTab[i].Play();
        }

        // The back button acts like Click, which removes this listener again.
        HardwareButtonService.AddListener(Click);

        MenuLogic.Instance.MenuTable.ForceFaceRefresh();
    }

    public void Click()
    {
        HardwareButtonService.RemoveListener(Click);
        SndManager.Instance.PlayTap();
        this.gameObject.SetActive(false);
        this.transform.localPosition = new Vector3(-1000, 0, 0);

        MenuLogic.Instance.MenuMain.TipMultiplayerLogic();
        MenuLogic.Instance.MenuMain.TipChallengeLogic();
    }
}
