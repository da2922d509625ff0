/*
 * Holds the sprite renderers of a player figure's parts and swaps their sprites to change its
 * skin, shirt and shorts. Start finds each renderer by child name under the object's first child.
 * ChangeSkin, ChangeTShirt and ChangeShorts each fetch a sprite set from PlayerWearKeeper.Instance
 * by index and copy its entries onto the renderers, several renderers often sharing one entry.
 * ChangeWear records the three ids and applies all three sets. The change methods need Start to
 * have filled the fields, and each set must hold at least 16 skin, 10 shirt or 9 shorts sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerWear : MonoBehaviour
{

	//*****************************************
	//******            BODY 	          *****
	//*****************************************

	public SpriteRenderer Spr_BackArm;
	/// <summary>
	/// Arm renderers drawn from the shirt set: ChangeTShirt gives the back arm pair entry 0, the
	/// back F arm entry 1, the front arm pair 3, the front F pair 4 and the side arm pair 8.
	/// </summary>
	public SpriteRenderer Spr_FrontArmF;
	public SpriteRenderer Spr_FrontArm;
	public SpriteRenderer Spr_BackArmF;
	public SpriteRenderer Spr_BackArm2;
	public SpriteRenderer Spr_SideArm;
	public SpriteRenderer Spr_SideArm2;
	public SpriteRenderer Spr_FrontArmF2;
	public SpriteRenderer Spr_FrontArm2;

	/// <summary>
	/// Body renderers, also set by ChangeTShirt: entry 2 for the back, 5 for all three front
	/// fields, 7 and 6 for the two serve fields and 9 for the side.
	/// </summary>
	public SpriteRenderer Spr_BackBody;
	public SpriteRenderer Spr_ServeBody;
	public SpriteRenderer Spr_FrontBody;
	public SpriteRenderer Spr_ServeBody2;
	public SpriteRenderer Spr_FrontBody2;
	public SpriteRenderer Spr_SideBody;
	public SpriteRenderer Spr_FrontBody3;

	//*****************************************
	//******            SKIN              *****
	//*****************************************

	public SpriteRenderer Spr_SkinBackForearm;
	/// <summary>
	/// Skin renderers set by ChangeSkin; the B, C and F variants repeat the entry of their base
	/// field, for example both serve leg fields take entry 11 and both side head fields take entry
	/// 14.
	/// </summary>
	public SpriteRenderer Spr_SkinBackForearm2;
	public SpriteRenderer Spr_SkinHead;
	public SpriteRenderer Spr_SkinFrontForearmF;
	public SpriteRenderer Spr_SkinFrontForearm;
	public SpriteRenderer Spr_SkinBackLegF;
	public SpriteRenderer Spr_SkinServeLeg;
	public SpriteRenderer Spr_SkinServeLegB;
	public SpriteRenderer Spr_SkinFrontLeg;
	public SpriteRenderer Spr_SkinFrontLegF;
	public SpriteRenderer Spr_SkinServeLeg2;
	public SpriteRenderer Spr_SkinServeLeg2B;
	public SpriteRenderer Spr_SkinFrontHead;
	public SpriteRenderer Spr_SkinBackLeg2;
	public SpriteRenderer Spr_SkinFrontLeg2;
	public SpriteRenderer Spr_SkinFrontLeg2B;
	public SpriteRenderer Spr_SkinHeadBack;
	public SpriteRenderer Spr_SkinServeHead;
	public SpriteRenderer Spr_SkinSideHead;
	public SpriteRenderer Spr_SkinFrontLeg2F;
	public SpriteRenderer Spr_SkinBackForearmF;
	public SpriteRenderer Spr_SkinBackForearmB;
	public SpriteRenderer Spr_SkinFrontLeg2FB;

	/// <summary>
	/// Side skin parts: both side forearm fields take entry 13 and the second side head field takes
	/// entry 14.
	/// </summary>
	public SpriteRenderer Spr_SkinSideForearm;
	public SpriteRenderer Spr_SkinSideForearmB;
	public SpriteRenderer Spr_SkinSideHeadB;

	/// <summary>
	/// Both side leg fields take skin entry 15; the two front forearm variants below repeat entries
	/// 6 and 5, the same as the front forearm fields above.
	/// </summary>
	public SpriteRenderer Spr_SkinSideLeg2;
	public SpriteRenderer Spr_SkinSideLeg2B;
	public SpriteRenderer Spr_SkinFrontForearmFB;
	public SpriteRenderer Spr_SkinFrontForearmB;

	/// <summary>
	/// Takes skin entry 7, like Spr_SkinHead and the other front head fields.
	/// </summary>
	public SpriteRenderer Spr_SkinFrontHeadB;

	/// <summary>
	/// Extra front leg fields: the FC variant takes skin entry 9 and the C variant entry 8,
	/// matching the other front leg fields.
	/// </summary>
	public SpriteRenderer Spr_SkinFrontLeg2FC;
	public SpriteRenderer Spr_SkinFrontLeg2C;
	public SpriteRenderer Spr_SkinFrontHeadC;
	//*****************************************
	//******            SHORTS              *****
	//*****************************************

	public SpriteRenderer Spr_Shorts_Back_Bottom;
	/// <summary>
	/// Shorts renderers; ChangeShorts is the only method here that sets their sprites.
	/// </summary>
	public SpriteRenderer Spr_Shorts_Serve_Bottom;
	public SpriteRenderer Spr_Shorts_Front_Bottom;
	public SpriteRenderer Spr_Shorts_Back_Leg01F;
	public SpriteRenderer Spr_Shorts_Back_Leg01;
	public SpriteRenderer Spr_Shorts_Front_Leg01F;
	public SpriteRenderer Spr_Shorts_Front_BottomB;
	public SpriteRenderer Spr_Shorts_Front_Leg01;
	public SpriteRenderer Spr_Shorts_Side_Bottom;
	public SpriteRenderer Spr_Shorts_Side_Leg01;
	public SpriteRenderer Spr_Shorts_Side_Leg01B;
	public SpriteRenderer Spr_Shorts_Front_BottomC;
	public SpriteRenderer Spr_Shorts_Front_Leg01FB;
	public SpriteRenderer Spr_Shorts_Front_Leg01B;

	//*****************************************

	[HideInInspector]
	public int SkinId;
	/// <summary>
	/// The three ids hold the indices last passed to ChangeWear; calling ChangeSkin, ChangeTShirt
	/// or ChangeShorts directly leaves them unchanged.
	/// </summary>
	[HideInInspector]
	public int TSHirtId;
	[HideInInspector]
	public int ShortsId;

	/// <summary>
	/// Overwrites every renderer field, so references set in the inspector are replaced. Each Find
	/// looks only at direct children of root. If a child is missing or renamed, Find returns null
	/// and the GetComponent call throws, which stops the remaining lookups. A child without a
	/// SpriteRenderer leaves its field unusable, and that fails only later, when a change method
	/// assigns to it.
	/// </summary>
	void Start()
	{

		// The renderers sit under the first child, not under this object; if the children are
		// reordered so that another comes first, every lookup below searches a different parent.
		Transform root = transform.GetChild(0);

		//*****************************************
		//******            BODY 	          *****
		//*****************************************

		Spr_BackArm = root.Find("player_back_arm_4").GetComponent<SpriteRenderer>();
		Spr_FrontArmF = root.Find("player_front_armf_8").GetComponent<SpriteRenderer>();
		Spr_FrontArm = root.Find("player_front_arm_11").GetComponent<SpriteRenderer>();
		Spr_BackArmF = root.Find("player_back_armf_15").GetComponent<SpriteRenderer>();
		Spr_BackArm2 = root.Find("player_back_arm_18").GetComponent<SpriteRenderer>();
		Spr_SideArm = root.Find("player_side_arm_21").GetComponent<SpriteRenderer>();
		Spr_SideArm2 = root.Find("player_side_arm_30").GetComponent<SpriteRenderer>();
		Spr_FrontArmF2 = root.Find("player_front_armf_33").GetComponent<SpriteRenderer>();
		Spr_FrontArm2 = root.Find("player_front_arm_36").GetComponent<SpriteRenderer>();

		Spr_BackBody = root.Find("player_back_body_8").GetComponent<SpriteRenderer>();
		Spr_ServeBody = root.Find("player_serve_body_8").GetComponent<SpriteRenderer>();
		Spr_FrontBody = root.Find("player_front_body_8").GetComponent<SpriteRenderer>();
		Spr_ServeBody2 = root.Find("player_serve_body02_8").GetComponent<SpriteRenderer>();
		Spr_FrontBody2 = root.Find("player_front_body_14").GetComponent<SpriteRenderer>();
		Spr_SideBody = root.Find("player_side_body_24").GetComponent<SpriteRenderer>();
		Spr_FrontBody3 = root.Find("player_front_body_39").GetComponent<SpriteRenderer>();

		//*****************************************
		//******            SKIN              *****
		//*****************************************
		Spr_SkinBackForearm = root.Find("player_back_forearm_2").GetComponent<SpriteRenderer>();
		// The lookup order here differs from the field order, so when adding a part, match each
		// line by field name.
		Spr_SkinBackForearm2 = root.Find("player_back_forearm_5").GetComponent<SpriteRenderer>();
		Spr_SkinHead = root.Find("player_front_head_7").GetComponent<SpriteRenderer>();
		Spr_SkinFrontForearmF = root.Find("player_front_forearmf_9").GetComponent<SpriteRenderer>();
		Spr_SkinFrontForearm = root.Find("player_front_forearm_12").GetComponent<SpriteRenderer>();
		Spr_SkinBackLegF = root.Find("player_back_leg02f_12").GetComponent<SpriteRenderer>();
		Spr_SkinServeLeg = root.Find("player_serve_leg01_12").GetComponent<SpriteRenderer>();
		Spr_SkinServeLegB = root.Find("player_serve_leg01_14").GetComponent<SpriteRenderer>();
		Spr_SkinFrontLegF = root.Find("player_front_leg02f_12").GetComponent<SpriteRenderer>();
		Spr_SkinServeLeg2 = root.Find("player_serve_leg02_12").GetComponent<SpriteRenderer>();
		Spr_SkinFrontHead = root.Find("player_front_head_13").GetComponent<SpriteRenderer>();
		Spr_SkinFrontLeg2 = root.Find("player_front_leg02_14").GetComponent<SpriteRenderer>();
		Spr_SkinServeLeg2B = root.Find("player_serve_leg02_14").GetComponent<SpriteRenderer>();
		Spr_SkinBackLeg2 = root.Find("player_back_leg02_14").GetComponent<SpriteRenderer>();
		Spr_SkinHeadBack = root.Find("player_back_head_16").GetComponent<SpriteRenderer>();
		Spr_SkinServeHead = root.Find("player_serve_head_16").GetComponent<SpriteRenderer>();
		Spr_SkinSideHead = root.Find("player_side_head_16").GetComponent<SpriteRenderer>();
		Spr_SkinFrontLeg2F = root.Find("player_front_leg02f_17").GetComponent<SpriteRenderer>();
		Spr_SkinBackForearmF = root.Find("player_back_forearmf_17").GetComponent<SpriteRenderer>();
		Spr_SkinFrontLeg2B = root.Find("player_front_leg02_19").GetComponent<SpriteRenderer>();
		Spr_SkinBackForearmB = root.Find("player_back_forearm_19").GetComponent<SpriteRenderer>();
		Spr_SkinFrontLeg2FB = root.Find("player_front_leg02f_19").GetComponent<SpriteRenderer>();

		Spr_SkinSideForearm = root.Find("player_side_forearm_22").GetComponent<SpriteRenderer>();
		Spr_SkinSideHeadB = root.Find("player_side_head_23").GetComponent<SpriteRenderer>();
		Spr_SkinSideLeg2 = root.Find("player_side_leg02_27").GetComponent<SpriteRenderer>();
		Spr_SkinSideLeg2B = root.Find("player_side_leg02_29").GetComponent<SpriteRenderer>();
		Spr_SkinSideForearmB = root.Find("player_side_forearm_31").GetComponent<SpriteRenderer>();

		Spr_SkinFrontForearmFB = root.Find("player_front_forearmf_34").GetComponent<SpriteRenderer>();
		Spr_SkinFrontForearmB = root.Find("player_front_forearm_37").GetComponent<SpriteRenderer>();

		Spr_SkinFrontHeadB = root.Find("player_front_head_38").GetComponent<SpriteRenderer>();

		Spr_SkinFrontLeg2FC = root.Find("player_front_leg02f_42").GetComponent<SpriteRenderer>();
		Spr_SkinFrontLeg2C = root.Find("player_front_leg02_44").GetComponent<SpriteRenderer>();

		Spr_SkinFrontHeadC = root.Find("player_front_head_16").GetComponent<SpriteRenderer>();

		//*****************************************
		//******            SHORTS              *****
		//*****************************************

		Spr_Shorts_Back_Bottom = root.Find("player_back_bottom_9").GetComponent<SpriteRenderer>();
		Spr_Shorts_Serve_Bottom = root.Find("player_serve_bottom_9").GetComponent<SpriteRenderer>();
		Spr_Shorts_Front_Bottom = root.Find("player_front_bottom_9").GetComponent<SpriteRenderer>();
		Spr_Shorts_Back_Leg01F = root.Find("player_back_leg01f_11").GetComponent<SpriteRenderer>();
		Spr_Shorts_Back_Leg01 = root.Find("player_back_leg01_13").GetComponent<SpriteRenderer>();
		Spr_Shorts_Front_Leg01F = root.Find("player_front_leg01f_16").GetComponent<SpriteRenderer>();
		Spr_Shorts_Front_BottomB = root.Find("player_front_bottom_15").GetComponent<SpriteRenderer>();
		Spr_Shorts_Front_Leg01 = root.Find("player_front_leg01_18").GetComponent<SpriteRenderer>();
		Spr_Shorts_Side_Bottom = root.Find("player_side_bottom_25").GetComponent<SpriteRenderer>();
		Spr_Shorts_Side_Leg01 = root.Find("player_side_leg01_26").GetComponent<SpriteRenderer>();
		Spr_Shorts_Side_Leg01B = root.Find("player_side_leg01_28").GetComponent<SpriteRenderer>();
		Spr_Shorts_Front_BottomC = root.Find("player_front_bottom_40").GetComponent<SpriteRenderer>();
		Spr_Shorts_Front_Leg01FB = root.Find("player_front_leg01f_41").GetComponent<SpriteRenderer>();
		Spr_Shorts_Front_Leg01B = root.Find("player_front_leg01_43").GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Applies the skin set at index to the skin renderers. PlayerWearKeeper adds one to the index
	/// to build its key, so index 0 reads set "1" and index 7 reads "A8". An index with no set
	/// returns null, and the first assignment then throws.
	/// </summary>
	public void ChangeSkin(int index)
	{

		Sprite[] sprs = PlayerWearKeeper.Instance.GetSkin(index);

		// Entries 0 and 8 each feed three fields and entries 7 and 9 four each; entries 1, 2, 3, 4
		// and 10 feed one field each.
		Spr_SkinBackForearm.sprite = sprs[0];
		Spr_SkinBackForearm2.sprite = sprs[0];
		Spr_SkinHead.sprite = sprs[7];
		Spr_SkinFrontForearmF.sprite = sprs[6];
		Spr_SkinFrontForearm.sprite = sprs[5];
		Spr_SkinBackLegF.sprite = sprs[4];
		Spr_SkinServeLeg.sprite = sprs[11];
		Spr_SkinServeLegB.sprite = sprs[11];
		Spr_SkinFrontLegF.sprite = sprs[9];
		Spr_SkinServeLeg2.sprite = sprs[12];
		Spr_SkinServeLeg2B.sprite = sprs[12];
		Spr_SkinFrontHead.sprite = sprs[7];
		Spr_SkinBackLeg2.sprite = sprs[3];
		Spr_SkinFrontLeg2.sprite = sprs[8];
		Spr_SkinFrontLeg2B.sprite = sprs[8];
		Spr_SkinHeadBack.sprite = sprs[2];
		Spr_SkinServeHead.sprite = sprs[10];
		Spr_SkinSideHead.sprite = sprs[14];
		Spr_SkinFrontLeg2F.sprite = sprs[9];
		Spr_SkinBackForearmF.sprite = sprs[1];
		Spr_SkinBackForearmB.sprite = sprs[0];
		Spr_SkinFrontLeg2FB.sprite = sprs[9];

		// The side fields use entries 13 to 15, the highest read. A 15-sprite set passes every
		// earlier assignment and throws at the side leg fields, leaving the figure partly changed.
		Spr_SkinSideForearm.sprite = sprs[13];
		Spr_SkinSideForearmB.sprite = sprs[13];
		Spr_SkinSideHeadB.sprite = sprs[14];
		Spr_SkinSideLeg2.sprite = sprs[15];
		Spr_SkinSideLeg2B.sprite = sprs[15];
		Spr_SkinFrontForearmFB.sprite = sprs[6];
		Spr_SkinFrontForearmB.sprite = sprs[5];
		Spr_SkinFrontHeadB.sprite = sprs[7];
		Spr_SkinFrontLeg2FC.sprite = sprs[9];
		Spr_SkinFrontLeg2C.sprite = sprs[8];
		Spr_SkinFrontHeadC.sprite = sprs[7];
	}

	/// <summary>
	/// Copies a shirt set onto the arm and body renderers, using every entry from 0 to 9; the index
	/// maps to its key as in ChangeSkin.
	/// </summary>
	public void ChangeTShirt(int index)
	{

		Sprite[] sprs = PlayerWearKeeper.Instance.GetTShirt(index);

		Spr_BackArm.sprite = sprs[0];
		Spr_BackArm2.sprite = sprs[0];
		Spr_BackArmF.sprite = sprs[1];
		Spr_BackBody.sprite = sprs[2];
		Spr_FrontArm.sprite = sprs[3];
		Spr_FrontArm2.sprite = sprs[3];
		Spr_FrontArmF.sprite = sprs[4];
		Spr_FrontArmF2.sprite = sprs[4];
		Spr_FrontBody.sprite = sprs[5];
		Spr_FrontBody2.sprite = sprs[5];
		Spr_FrontBody3.sprite = sprs[5];
		Spr_ServeBody2.sprite = sprs[6];
		Spr_ServeBody.sprite = sprs[7];
		Spr_SideArm.sprite = sprs[8];
		Spr_SideArm2.sprite = sprs[8];
		Spr_SideBody.sprite = sprs[9];
	}

	/// <summary>
	/// Copies a shorts set onto the shorts renderers, using entries 0 to 8; the assignments do not
	/// follow entry order, so check each one by field name.
	/// </summary>
	public void ChangeShorts(int index)
	{

		Sprite[] sprs = PlayerWearKeeper.Instance.GetShorts(index);

		// Entry 3 goes to all three front bottom fields, entries 4 and 5 each go to two front leg
		// fields, and entry 8 goes to both side leg fields.
		Spr_Shorts_Back_Bottom.sprite = sprs[0];
		Spr_Shorts_Serve_Bottom.sprite = sprs[6];
		Spr_Shorts_Back_Leg01F.sprite = sprs[2];
		Spr_Shorts_Front_Bottom.sprite = sprs[3];
		Spr_Shorts_Back_Leg01.sprite = sprs[1];
		Spr_Shorts_Front_Leg01F.sprite = sprs[5];
		Spr_Shorts_Front_BottomB.sprite = sprs[3];
		Spr_Shorts_Front_Leg01.sprite = sprs[4];
		Spr_Shorts_Side_Bottom.sprite = sprs[7];
		Spr_Shorts_Side_Leg01.sprite = sprs[8];
		Spr_Shorts_Side_Leg01B.sprite = sprs[8];
		Spr_Shorts_Front_BottomC.sprite = sprs[3];
		Spr_Shorts_Front_Leg01FB.sprite = sprs[5];
		Spr_Shorts_Front_Leg01B.sprite = sprs[4];
	}

	/// <summary>
	/// Stores the three indices, then applies skin, shirt and shorts in that order. The ids are
	/// stored before any set is looked up, so they are updated even if one of the later calls
	/// throws.
	/// </summary>
	public void ChangeWear(int idHead, int idTShirt, int idShorts)
	{

		SkinId = idHead;
		TSHirtId = idTShirt;
		ShortsId = idShorts;

		ChangeSkin (idHead);
		ChangeTShirt (idTShirt);
		ChangeShorts (idShorts);
	}
}
