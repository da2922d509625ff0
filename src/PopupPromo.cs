/*
 * Promotional popup that offers one still-locked costume for purchase. Show takes the
 * locked-costume list from the save data, drops id 21, picks one at random and hands it to
 * showCharacter. showCharacter fills in the unlock-condition text, the hero name and the head,
 * shirt and shorts sprites, and derives the store product index as the costume id minus 8.
 * ClickBuy asks IAPurchaseUnity to buy that product. When the purchase flow ends, onTransactionEnd
 * checks whether the costume is now unlocked; if it is, it equips all three parts, saves,
 * refreshes the preview and writes the character key to the cloud. heroId and productId are the
 * state shared by Show, ClickBuy and that callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class PopupPromo : MonoBehaviour {
	public PadButton BtnBuy;
	public PadButton BtnExit;
	public UILabel TxtCondition;
	public UILabel TxtCondition2;
	public UILabel TxtConditionAlien;
	public UILabel TxtBtnText;
	public UILabel TxtName;
    /// <summary>
    /// Costume id shown by the popup; it is 0 until showCharacter sets it, and onTransactionEnd
    /// reads it to check and equip the bought costume.
    /// </summary>
    private int heroId = 0;
    /// <summary>
    /// Store product index passed to BuyProduct; once a costume is shown it equals heroId - 8, so
    /// costume 8 gives product 0.
    /// </summary>
    private int productId = 0;

    public UI2DSprite SprHead;
    public UI2DSprite SprTShirt;
    public UI2DSprite SprShort;

	/// <summary>
	/// The purchase-completion handler is subscribed once, here, so it stays attached while the
	/// popup is hidden and shown again.
	/// </summary>
	private void Start() {
        transform.localPosition = Declaration.TRASH;

        gameObject.SetActive(false);
        MonoBehaviourSingleton<IAPurchaseUnity>.Instance.OnTransactionEnd += onTransactionEnd;
    }

    /// <summary>
    /// A transaction that ends while the popup is hidden, or that leaves this costume locked (such
    /// as a cancelled purchase), changes nothing.
    /// </summary>
    private void onTransactionEnd() {
        if (gameObject.activeSelf == true && (PersistenceData.Instance.SaveData.IsUnlocked(heroId) == true)) {
            gameObject.SetActive(false);
			transform.localPosition = Declaration.TRASH;

			// Skin, shirt and shorts all take the same id, so the bought costume is worn as a full
			// set.
			PersistenceData.Instance.SaveData.SkinIndex = this.heroId;
			PersistenceData.Instance.SaveData.ShirtIndex = this.heroId;
			PersistenceData.Instance.SaveData.ShortsIndex = this.heroId;

			PersistenceData.Instance.Save();
			MonoBehaviourSingleton<PlayerPreview>.Instance.RefreshAll();
			MonoBehaviourSingleton<Cloud>.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
        }
    }

	public void Show() {
		// Both ids are reset before picking so a value from an earlier showing is not reused; if
		// nothing is left to offer, they stay at 0.
		heroId = 0;
        productId = 0;

		gameObject.SetActive(true);
		transform.localPosition = Vector3.zero;

        int locked = -1;
        // Costume 21 is never offered here, even when it is locked.
        List<int> lockHeroes = PersistenceData.Instance.SaveData.GetLockCostume();

        if (lockHeroes.Contains(21) == true) {
            lockHeroes.Remove(21);
        }     

        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Count - 1; with three locked ids it picks position 0, 1 or 2.
        if (lockHeroes.Count == 0) {
            locked = -1;
        } else {
            locked = lockHeroes[Random.Range(0, lockHeroes.Count)];
        }

        // -1 means nothing is left to sell, so the popup hides itself again. The early return
        // comes before AddListener, so no hardware listener is left registered.
        if (locked == -1) {
			gameObject.SetActive(false);
			transform.localPosition = Declaration.TRASH;
			return;
		} else {
			showCharacter(locked);
        }

        HardwareButtonService.AddListener(ClickExit);
    }

	/// <summary>
	/// Closes without buying. heroId and productId stay set until the next Show, and
	/// onTransactionEnd ignores them because it requires the popup to be active.
	/// </summary>
	public void ClickExit() {
        HardwareButtonService.RemoveListener(ClickExit);

		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		gameObject.SetActive(false);
		transform.localPosition = Declaration.TRASH;
	}

    /// <summary>
    /// Only starts the purchase; the result arrives later through onTransactionEnd.
    /// </summary>
    public void ClickBuy() {
        MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
        MonoBehaviourSingleton<IAPurchaseUnity>.Instance.BuyProduct(productId);
    }

	/// <summary>
	/// Builds the unlock text for costume idLocked from localization keys. Most ids fill the [x] of
	/// MENU_ACHV_WIN_CUP with a town or cup name; the others use a fixed achievement or challenge
	/// key. Ids 12 and 17 put a line break before the town name. Id 22 appends how many perfects
	/// remain, so with PerfectAll at 64 the line ends with 36. Ids without a branch, such as 0 to
	/// 7, 21 and 70 to 72, leave the condition empty.
	/// </summary>
	private void showCharacter(int idLocked) {
		string condition = string.Empty;

		if (idLocked == 8)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("Town_Warsaw"));
		else if (idLocked == 9)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("Town_Tokyo"));
		else if (idLocked == 10)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("Town_Berlin"));
		else if (idLocked == 11)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("Town_Dubai"));
		else if (idLocked == 12)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", "\n" + Localization.Get("Town_NY"));
		else if (idLocked == 13)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("Town_Sydney"));
		else if (idLocked == 14)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("Town_London"));
		else if (idLocked == 15)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("Town_Toronto"));
		else if (idLocked == 16)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("Town_Moscow"));
		else if (idLocked == 17)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", "\n" + Localization.Get("Town_LA"));
		else if (idLocked == 18)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("Town_Beijing"));
		else if (idLocked == 19)
			condition = Localization.Get("MENU_CHARACTER_ALIEN_ADS");
		else if (idLocked == 20)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("Town_Paris"));
		else if (idLocked == 22)
			condition = Localization.Get("MENU_ACHV_MAKE_100_PERFECT") + "\n" + Localization.Get("MENU_ACHV_TOGO").Replace("[x]", (100 - PersistenceData.Instance.SaveData.PerfectAll).ToString());
		else if (idLocked == 23)
			condition = Localization.Get("MENU_ACHV_MAKE_ROW_10_PERFECT");
		else if (idLocked == 24)
			condition = Localization.Get("MENU_ACHV_COMPLETE_RANK_MATCH");
		else if (idLocked == 25)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 26)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 27)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 28)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 29)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 30)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 31)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 32)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 33)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 34)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 35)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 36)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 37)
			condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
		else if (idLocked == 38)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("WF_Liverpool"));
		else if (idLocked == 39)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("WR_Newcastle"));
		else if (idLocked == 40)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("WS_Manchester"));
		else if (idLocked == 41)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("WF_York"));
		else if (idLocked == 42)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("WR_Glasgow"));
		else if (idLocked == 43)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("WS_Birmingham"));
		else if (idLocked == 44)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("WF_Oksford"));
		else if (idLocked == 45)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("WR_Cambridge"));
		else if (idLocked == 46)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("WS_Bristol"));
		else if (idLocked == 47)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("WF_Cardiff"));
		else if (idLocked == 48)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("WR_Edynburg"));
		else if (idLocked == 49)
			condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("WS_London"));
		else if (idLocked == 50)
			condition = Localization.Get("MENU_ACHV_S2_WATERPROOF");
		else if (idLocked == 51)
			condition = Localization.Get("MENU_ACHV_S2_BLINDLUCK");
		else if (idLocked == 52)
			condition = Localization.Get("MENU_ACHV_S2_RANINGCHAMPION");
		else if (idLocked == 53)
            condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
        else if (idLocked == 54)
            condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
        else if (idLocked == 55)
            condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
        else if (idLocked == 56)
            condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
        else if (idLocked == 57)
            condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
        else if (idLocked == 58)
            condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("US_LosAngeles"));
        else if (idLocked == 59)
            condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("US_Alaska"));
        else if (idLocked == 60)
            condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("US_Canyon"));
        else if (idLocked == 61)
            condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("US_SanFrancisco"));
        else if (idLocked == 62)
            condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("US_Farm"));
        else if (idLocked == 63)
            condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("US_Texas"));
        else if (idLocked == 64)
            condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("US_Carrier"));
        else if (idLocked == 65)
            condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("US_BBQ"));
        else if (idLocked == 66)
            condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("US_ChinaTown"));
        else if (idLocked == 67)
            condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("US_Yellowstone"));
        else if (idLocked == 68)
            condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("US_51"));
        else if (idLocked == 69)
            condition = Localization.Get("MENU_ACHV_WIN_CUP").Replace("[x]", Localization.Get("US_NewYork"));
        else if (idLocked == 73)
            condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
        else if (idLocked == 74)
            condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
        else if (idLocked == 75)
            condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
        else if (idLocked == 76)
            condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
        else if (idLocked == 77)
            condition = Localization.Get("MENU_ACHV_COMPLETE_CHALLENGE");
      
        // The PlayerPreview head, shirt and shorts tables are indexed directly by costume id, so
        // idLocked must be a valid index in all three. MakePixelPerfect resizes each widget to its
        // new sprite.
        TxtCondition.text = condition;
        TxtName.text = Helper.GetHeroNameById(idLocked);
        SprHead.sprite2D = MonoBehaviourSingleton<PlayerPreview>.Instance.Tab_Head[idLocked];
        SprHead.MakePixelPerfect();
        SprTShirt.sprite2D = MonoBehaviourSingleton<PlayerPreview>.Instance.Tab_TShirt[idLocked];
        SprTShirt.MakePixelPerfect();     
        SprShort.sprite2D = MonoBehaviourSingleton<PlayerPreview>.Instance.Tab_Shorts[idLocked];
        SprShort.MakePixelPerfect();

        // Product indexes are the costume id minus 8: costume 8 maps to product 0 and costume 20
        // to product 12.
        heroId = idLocked;
		productId = idLocked - 8;
		ProductMetadata productData = MonoBehaviourSingleton<IAPurchaseUnity>.Instance.GetProductData(heroId - 8);

		// When no product data is found, the error is logged, the hardware listener is removed and
		// the popup is hidden.
		if (productData == null) {
			Debug.LogError("MENU CHARACTER invalid product: " + productId);
			HardwareButtonService.RemoveListener(ClickExit);

			gameObject.SetActive(false);
			transform.localPosition = Declaration.TRASH;
		}

		// The buy button shows the store's localized price string.
		TxtBtnText.text = productData.localizedPriceString;

		// Costume 19 shows the separate alien label and hides both regular condition labels. Every
		// other costume shows TxtCondition and TxtCondition2 and hides the alien one.
		if (idLocked == 19) {
			TxtCondition.gameObject.SetActive(false);
			TxtConditionAlien.gameObject.SetActive(true);
			TxtCondition2.gameObject.SetActive(false);

		} else { // all others
			TxtCondition.gameObject.SetActive(true);
			TxtConditionAlien.gameObject.SetActive(false);
			TxtCondition2.gameObject.SetActive(true);
		}
	}
}
