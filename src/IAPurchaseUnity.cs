/*
 * Registers every outfit as a non-consumable product with Unity IAP when the object wakes, then
 * waits for OnInitialized to hand over the store controller; until that happens, BuyProduct and
 * GetProductData refuse every index. A purchase runs from BuyProduct through
 * controller.InitiatePurchase to either ProcessPurchase or OnPurchaseFailed. Each of those
 * outcomes, and a refused BuyProduct as well, ends in transactionEnd, which raises
 * OnTransactionEnd. ProcessPurchase turns the product id back into its index by searching
 * productIds, so the array's order is the only link between a product and the outfit it unlocks.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Store purchases of outfits and ad removal. Product index = outfit id - 8, so index 11
/// (IAP_12_UNLOCK_ALIEN_REM_ADS) is outfit 19, which also removes ads. Only a paid purchase unlocks.
/// </summary>
public class IAPurchaseUnity : MonoBehaviourSingleton<IAPurchaseUnity>, IStoreListener
{
	/// <summary>
	/// Added to a product index to get the outfit id passed to UnlockCharacter: index 20 becomes
	/// outfit 28, and the last index becomes productIds.Length - 1 + 8.
	/// </summary>
	private const int FIRST_OUTFIT = 8;

	/// <summary>
	/// Raised after a refused BuyProduct, after a failed purchase and after every ProcessPurchase
	/// call, including one for an id missing from productIds; left null, nothing is notified.
	/// </summary>
	public System.Action OnTransactionEnd;

	/// <summary>
	/// Null until OnInitialized stores it; it stays null for good if initialization fails, so every
	/// later BuyProduct ends at once.
	/// </summary>
	private IStoreController controller;
	/// <summary>
	/// The position of an id in this array is the product index that BuyProduct and GetProductData
	/// take and that ProcessPurchase recovers with Array.IndexOf; reordering or inserting entries
	/// shifts which outfit each product unlocks.
	/// </summary>
	private string[] productIds;

	void Awake()
	{
		// One product per buyable outfit, in outfit order (8..207).
		productIds = new string[] {
			DeclarationsInApp.IAP_01_UNLOCK_NINJA, DeclarationsInApp.IAP_02_UNLOCK_REDNOSE, DeclarationsInApp.IAP_03_UNLOCK_BASKETSHOT, DeclarationsInApp.IAP_04_UNLOCK_ZOMBIE,
			DeclarationsInApp.IAP_05_UNLOCK_COWBOY, DeclarationsInApp.IAP_06_UNLOCK_SIRTIE, DeclarationsInApp.IAP_07_UNLOCK_FOOTBALL, DeclarationsInApp.IAP_08_UNLOCK_BLINK,
			DeclarationsInApp.IAP_09_UNLOCK_CLOWN, DeclarationsInApp.IAP_10_UNLOCK_PIRATE, DeclarationsInApp.IAP_11_UNLOCK_ROBOT, DeclarationsInApp.IAP_12_UNLOCK_ALIEN_REM_ADS,
			DeclarationsInApp.IAP_13_UNLOCK_FRANKY, DeclarationsInApp.IAP_14_UNLOCK_DJ, DeclarationsInApp.IAP_15_UNLOCK_FLYMAN, DeclarationsInApp.IAP_16_UNLOCK_KNIGHT,
			DeclarationsInApp.IAP_17_UNLOCK_MEXICAN, DeclarationsInApp.IAP_18_UNLOCK_PLANEMAN, DeclarationsInApp.IAP_19_UNLOCK_PUMPKIN, DeclarationsInApp.IAP_20_UNLOCK_TURIST,
			DeclarationsInApp.IAP_21_UNLOCK_ANGELO, DeclarationsInApp.IAP_22_UNLOCK_ASTRONOUT, DeclarationsInApp.IAP_23_UNLOCK_BEAR, DeclarationsInApp.IAP_24_UNLOCK_DEVIL,
			DeclarationsInApp.IAP_25_UNLOCK_GOLFER, DeclarationsInApp.IAP_26_UNLOCK_INDIAN, DeclarationsInApp.IAP_27_UNLOCK_REAPER, DeclarationsInApp.IAP_28_UNLOCK_SIR,
			DeclarationsInApp.IAP_29_UNLOCK_SOLDIER, DeclarationsInApp.IAP_30_UNLOCK_THING, DeclarationsInApp.IAP_31_UNLOCK_GUARD, DeclarationsInApp.IAP_31_UNLOCK_BULLDOG,
			DeclarationsInApp.IAP_31_UNLOCK_SOCCER, DeclarationsInApp.IAP_31_UNLOCK_JOKER, DeclarationsInApp.IAP_31_UNLOCK_PIG, DeclarationsInApp.IAP_31_UNLOCK_PUNK,
			DeclarationsInApp.IAP_31_UNLOCK_SHERLOCK, DeclarationsInApp.IAP_31_UNLOCK_ENGLISHMAN, DeclarationsInApp.IAP_31_UNLOCK_POLICEMAN, DeclarationsInApp.IAP_31_UNLOCK_FARMER,
			DeclarationsInApp.IAP_31_UNLOCK_BLUEJACKET, DeclarationsInApp.IAP_31_UNLOCK_QUEEN, DeclarationsInApp.IAP_31_UNLOCK_CAT, DeclarationsInApp.IAP_31_UNLOCK_CHINESE,
			DeclarationsInApp.IAP_31_UNLOCK_CLEOPATRA, DeclarationsInApp.IAP_31_UNLOCK_FAIR, DeclarationsInApp.IAP_31_UNLOCK_KARATEMAN, DeclarationsInApp.IAP_31_UNLOCK_NURSE,
			DeclarationsInApp.IAP_31_UNLOCK_PRISONER, DeclarationsInApp.IAP_31_UNLOCK_SHE, DeclarationsInApp.IAP_3_UNLOCK_PAMELA, DeclarationsInApp.IAP_3_UNLOCK_TDRIVER,
			DeclarationsInApp.IAP_3_UNLOCK_EAGLE, DeclarationsInApp.IAP_3_UNLOCK_HIPIS, DeclarationsInApp.IAP_3_UNLOCK_FARMER, DeclarationsInApp.IAP_3_UNLOCK_SALOONGIRL,
			DeclarationsInApp.IAP_3_UNLOCK_PILOT, DeclarationsInApp.IAP_3_UNLOCK_GIRIL, DeclarationsInApp.IAP_3_UNLOCK_FBI, DeclarationsInApp.IAP_3_UNLOCK_FORESTGUARD,
			DeclarationsInApp.IAP_3_UNLOCK_DRAGON, DeclarationsInApp.IAP_3_UNLOCK_STATUE, DeclarationsInApp.IAP_3_UNLOCK_LINCOLN, DeclarationsInApp.IAP_3_UNLOCK_ELVIS,
			DeclarationsInApp.IAP_3_UNLOCK_MARLIN, DeclarationsInApp.IAP_3_UNLOCK_RAMBO, DeclarationsInApp.IAP_3_UNLOCK_WONDER, DeclarationsInApp.IAP_3_UNLOCK_HARLEY,
			DeclarationsInApp.IAP_3_UNLOCK_TERMINATOR, DeclarationsInApp.IAP_3_UNLOCK_BASEBALL, DeclarationsInApp.IAP_3_UNLOCK_TURKEY, DeclarationsInApp.IAP_3_UNLOCK_VIKING,
			DeclarationsInApp.IAP_3_UNLOCK_ELF, DeclarationsInApp.IAP_3_UNLOCK_MERLIN_WIZ, DeclarationsInApp.IAP_3_UNLOCK_GINGER, DeclarationsInApp.IAP_3_UNLOCK_DOC,
			DeclarationsInApp.IAP_3_UNLOCK_WATER, DeclarationsInApp.IAP_3_UNLOCK_FIRE, DeclarationsInApp.IAP_3_UNLOCK_NATURE, DeclarationsInApp.IAP_3_UNLOCK_ELECTRO,
			DeclarationsInApp.IAP_4_UNLOCK_EMPEROR, DeclarationsInApp.IAP_4_UNLOCK_GRANDMA, DeclarationsInApp.IAP_4_UNLOCK_KIMONO, DeclarationsInApp.IAP_4_UNLOCK_KUNGFU,
			DeclarationsInApp.IAP_4_UNLOCK_LATEX, DeclarationsInApp.IAP_4_UNLOCK_OLDMAN, DeclarationsInApp.IAP_4_UNLOCK_PANDA, DeclarationsInApp.IAP_4_UNLOCK_SUIT,
			DeclarationsInApp.IAP_4_UNLOCK_UMBRELLA, DeclarationsInApp.IAP_4_UNLOCK_WARRIOR, DeclarationsInApp.IAP_4_UNLOCK_BLOB, DeclarationsInApp.IAP_4_UNLOCK_CYCLOPS,
			DeclarationsInApp.IAP_4_UNLOCK_DRACULA, DeclarationsInApp.IAP_4_UNLOCK_EVILQUEEN, DeclarationsInApp.IAP_4_UNLOCK_FRANKENBRIDE, DeclarationsInApp.IAP_4_UNLOCK_GHOST,
			DeclarationsInApp.IAP_4_UNLOCK_GNOME, DeclarationsInApp.IAP_4_UNLOCK_GHOTIC, DeclarationsInApp.IAP_4_UNLOCK_INVISIBLE, DeclarationsInApp.IAP_4_UNLOCK_MEDUSA,
			DeclarationsInApp.IAP_4_UNLOCK_MINOTAOUR, DeclarationsInApp.IAP_4_UNLOCK_MUMMY, DeclarationsInApp.IAP_4_UNLOCK_REPTILAN, DeclarationsInApp.IAP_4_UNLOCK_RINGGIRL,
			DeclarationsInApp.IAP_4_UNLOCK_SKELETON, DeclarationsInApp.IAP_4_UNLOCK_SLENDERMAN, DeclarationsInApp.IAP_4_UNLOCK_SPIDER, DeclarationsInApp.IAP_4_UNLOCK_VAMPIRE,
			DeclarationsInApp.IAP_4_UNLOCK_WOLF, DeclarationsInApp.IAP_4_UNLOCK_WITCH, DeclarationsInApp.IAP_4_UNLOCK_YETI, DeclarationsInApp.IAP_4_UNLOCK_ZOMBIE,
			DeclarationsInApp.IAP_4_UNLOCK_ARTIST, DeclarationsInApp.IAP_4_UNLOCK_BUILDER, DeclarationsInApp.IAP_4_UNLOCK_BISNESWOMAN, DeclarationsInApp.IAP_4_UNLOCK_CHIMNEYSWEAP,
			DeclarationsInApp.IAP_4_UNLOCK_FIREMAN, DeclarationsInApp.IAP_4_UNLOCK_HANDYMAN, DeclarationsInApp.IAP_4_UNLOCK_JUDGE, DeclarationsInApp.IAP_4_UNLOCK_LUMBERJACK,
			DeclarationsInApp.IAP_4_UNLOCK_MAID, DeclarationsInApp.IAP_4_UNLOCK_MIME, DeclarationsInApp.IAP_4_UNLOCK_MINER, DeclarationsInApp.IAP_4_UNLOCK_NERD,
			DeclarationsInApp.IAP_4_UNLOCK_PIZZABOY, DeclarationsInApp.IAP_4_UNLOCK_PILOT, DeclarationsInApp.IAP_4_UNLOCK_DIVER, DeclarationsInApp.IAP_4_UNLOCK_SINGER,
			DeclarationsInApp.IAP_4_UNLOCK_SOLDIER, DeclarationsInApp.IAP_4_UNLOCK_FLIGHTATEND, DeclarationsInApp.IAP_4_UNLOCK_SURGEON, DeclarationsInApp.IAP_4_UNLOCK_USCOP,
			DeclarationsInApp.IAP_4_UNLOCK_ALPINIST, DeclarationsInApp.IAP_4_UNLOCK_ARCHEOLOG, DeclarationsInApp.IAP_4_UNLOCK_BABY, DeclarationsInApp.IAP_4_UNLOCK_BETTLEJUICE,
			DeclarationsInApp.IAP_4_UNLOCK_CHARLIE, DeclarationsInApp.IAP_4_UNLOCK_COWGIRL, DeclarationsInApp.IAP_4_UNLOCK_CTHULU, DeclarationsInApp.IAP_4_UNLOCK_FISHERMAN,
			DeclarationsInApp.IAP_4_UNLOCK_FROGMAN, DeclarationsInApp.IAP_4_UNLOCK_FUTURESOLDIER, DeclarationsInApp.IAP_4_UNLOCK_GLADIOATOR, DeclarationsInApp.IAP_4_UNLOCK_GREENMILE,
			DeclarationsInApp.IAP_4_UNLOCK_HARPY, DeclarationsInApp.IAP_4_UNLOCK_HEADLESS, DeclarationsInApp.IAP_4_UNLOCK_HORSE, DeclarationsInApp.IAP_4_UNLOCK_HOUSEWIFE,
			DeclarationsInApp.IAP_4_UNLOCK_JANE, DeclarationsInApp.IAP_4_UNLOCK_JIN, DeclarationsInApp.IAP_4_UNLOCK_KABUKI, DeclarationsInApp.IAP_4_UNLOCK_KAYAN,
			DeclarationsInApp.IAP_4_UNLOCK_MAGIC, DeclarationsInApp.IAP_4_UNLOCK_MARIACHI, DeclarationsInApp.IAP_4_UNLOCK_MASK, DeclarationsInApp.IAP_4_UNLOCK_MECH,
			DeclarationsInApp.IAP_4_UNLOCK_MUCHALUCHA, DeclarationsInApp.IAP_4_UNLOCK_NAPOLEON, DeclarationsInApp.IAP_4_UNLOCK_ORC, DeclarationsInApp.IAP_4_UNLOCK_PIRATEGIRL,
			DeclarationsInApp.IAP_4_UNLOCK_PORTIER, DeclarationsInApp.IAP_4_UNLOCK_PRINCE, DeclarationsInApp.IAP_4_UNLOCK_RA, DeclarationsInApp.IAP_4_UNLOCK_SCOT,
			DeclarationsInApp.IAP_4_UNLOCK_SENATOR, DeclarationsInApp.IAP_4_UNLOCK_SHAMAN, DeclarationsInApp.IAP_4_UNLOCK_SLAVIC, DeclarationsInApp.IAP_4_UNLOCK_SNAKE,
			DeclarationsInApp.IAP_4_UNLOCK_TORREADOR, DeclarationsInApp.IAP_4_UNLOCK_VEGAMAN, DeclarationsInApp.IAP_4_UNLOCK_ALLADIN, DeclarationsInApp.IAP_4_UNLOCK_ALEXANDER,
			DeclarationsInApp.IAP_4_UNLOCK_BARBIE, DeclarationsInApp.IAP_4_UNLOCK_BEE, DeclarationsInApp.IAP_4_UNLOCK_BRIDE, DeclarationsInApp.IAP_4_UNLOCK_CAVEMAN,
			DeclarationsInApp.IAP_4_UNLOCK_ESKIMO, DeclarationsInApp.IAP_4_UNLOCK_FAKIR, DeclarationsInApp.IAP_4_UNLOCK_FENCER, DeclarationsInApp.IAP_4_UNLOCK_GEISHA,
			DeclarationsInApp.IAP_4_UNLOCK_GINGER, DeclarationsInApp.IAP_4_UNLOCK_HAWAII, DeclarationsInApp.IAP_4_UNLOCK_HOTDOG, DeclarationsInApp.IAP_4_UNLOCK_KING,
			DeclarationsInApp.IAP_4_UNLOCK_MRT, DeclarationsInApp.IAP_4_UNLOCK_FUNKGIRL, DeclarationsInApp.IAP_4_UNLOCK_RASTA, DeclarationsInApp.IAP_4_UNLOCK_ROBINHOOD,
			DeclarationsInApp.IAP_4_UNLOCK_SHEAKSPER, DeclarationsInApp.IAP_4_UNLOCK_SKATER, DeclarationsInApp.IAP_4_UNLOCK_ANDROID, DeclarationsInApp.IAP_4_UNLOCK_DRJEKLYY,
			DeclarationsInApp.IAP_4_UNLOCK_GOLDMAN, DeclarationsInApp.IAP_4_UNLOCK_JOANNE, DeclarationsInApp.IAP_4_UNLOCK_LARA, DeclarationsInApp.IAP_4_UNLOCK_REPUNZEL,
			DeclarationsInApp.IAP_4_UNLOCK_SAILOR, DeclarationsInApp.IAP_4_UNLOCK_TAVERNLADY, DeclarationsInApp.IAP_4_UNLOCK_WALLMAN, DeclarationsInApp.IAP_4_UNLOCK_ZORRO
		};

		// StandardPurchasingModule picks the store of the platform the game runs on.
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Non-consumable products are owned once and kept by the store, which suits permanent
		// outfit unlocks.
		for (int i = 0; i < productIds.Length; i++) {
			builder.AddProduct(productIds[i], ProductType.NonConsumable);
		}
		// Initialization finishes later, in OnInitialized or OnInitializeFailed; controller is
		// still null when Awake returns.
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// Only starts the purchase; the result arrives later, through ProcessPurchase or
	/// OnPurchaseFailed.
	/// </summary>
	public void BuyProduct(int index)
	{
		// With the store not ready, or an index such as -1 or productIds.Length, the transaction
		// is ended at once, so whoever waits on OnTransactionEnd is released even though nothing
		// was bought.
		if (controller == null || index < 0 || index >= productIds.Length) {
			Debug.Log("IAP: BuyProduct unknown product " + index);
			transactionEnd();
			return;
		}
		Debug.Log("IAP: BuyProduct " + productIds[index]);
		// No transactionEnd here; the store callback that follows calls it.
		controller.InitiatePurchase(productIds[index]);
	}

	/// <summary>
	/// Gives the store's metadata for a product index (such as its localized price and title), or
	/// null when the store is not ready, the index is out of range or the store has no such
	/// product.
	/// </summary>
	public ProductMetadata GetProductData(int index)
	{
		if (controller == null || index < 0 || index >= productIds.Length) {
			return null;
		}
		// WithID returns null for an id the store did not load.
		Product product = controller.products.WithID(productIds[index]);
		return product != null ? product.metadata : null;
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("IAP: OnInitialized");
		// From here on, BuyProduct and GetProductData accept indexes.
		this.controller = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Only logged: controller stays null, so the shop keeps refusing purchases until a new
		// IAPurchaseUnity wakes.
		Debug.Log("IAP: OnInitializeFailed " + error);
	}

	/// <summary>
	/// Called by the store for each completed purchase; it unlocks the outfit, saves, and reports
	/// the purchase as done.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		string id = e.purchasedProduct.definition.id;
		// An id absent from the list gives -1, so nothing is unlocked or saved, yet the
		// transaction is still ended and reported Complete.
		int index = Array.IndexOf(productIds, id);
		Debug.Log("IAP: ProcessPurchase " + id);
		if (index >= 0) {
			// The ad-removal product unlocks outfit 19 through UnlockAds; PopupPromo equips the outfit.
			if (id == DeclarationsInApp.IAP_12_UNLOCK_ALIEN_REM_ADS) {
				PersistenceData.Instance.SaveData.UnlockAds();
			} else {
				// For example, productIds[20] unlocks outfit 20 + 8 = 28.
				PersistenceData.Instance.SaveData.UnlockCharacter(index + FIRST_OUTFIT);
			}
			PersistenceData.Instance.SaveData.RegisterIAP(id);
			// One Save after both the unlock and RegisterIAP, so the two changes are written
			// together.
			PersistenceData.Instance.Save();
		}
		transactionEnd();
		// Complete tells the store the purchase is handled, so the store does not deliver it
		// again; the save above has already been written by then.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// Nothing is unlocked; the reason (a cancel, for one) is only logged.
		Debug.Log("IAP: OnPurchaseFailed " + product.definition.id + " " + failureReason);
		transactionEnd();
	}

	private void transactionEnd()
	{
		// The null check covers the case where no listener is attached.
		if (OnTransactionEnd != null) {
			OnTransactionEnd();
		}
	}
}
