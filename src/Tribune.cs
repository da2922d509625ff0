/*
 * Fills a stand of 35 seats with random spectator sprites and makes one of them stand up at random
 * intervals. Awake caches the five chair rows and the front, back and chair renderers, then
 * destroys the object if it lies more than 5 units past either horizontal edge of the camera view.
 * Init clears every row, picks a share of seats without repeats, assigns sprites from
 * PeopleManager and keeps their PersonTribune components in seatTransArr. MakeHappy, ResetPeople
 * and Update act only on that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tribune : MonoBehaviour
{
	private Transform rowA;

	private Transform rowB;

	private Transform rowC;

	private Transform rowD;

	private Transform rowE;

	private SpriteRenderer sprFront;

	private SpriteRenderer sprBack;

	public Camera Camera2D;

	public bool Active = true;

	/// <summary>
	/// Seat numbers still free during Init; each pick removes one, so no seat is filled twice.
	/// </summary>
	private List<int> seatArr = new List<int>();

	private List<SpriteRenderer> sprChair = new List<SpriteRenderer>();

	/// <summary>
	/// Five rows of seven; getSeat maps seat numbers 0 to 34 onto them.
	/// </summary>
	private int NUM_ALL_SEATS = 35;

	/// <summary>
	/// Spectators placed by the last Init; MakeHappy, ResetPeople and Update touch only these.
	/// </summary>
	private List<PersonTribune> seatTransArr = new List<PersonTribune>();

	/// <summary>
	/// Seconds until the next random spectator stands; Update counts it down.
	/// </summary>
	private float standTime;

	[HideInInspector]
	public bool CanMakePeople = true;

	private void Awake()
	{
		rowA = base.transform.Find("ChairA");
		rowB = base.transform.Find("ChairB");
		rowC = base.transform.Find("ChairC");
		rowD = base.transform.Find("ChairD");
		rowE = base.transform.Find("ChairE");
		sprFront = base.transform.Find("Front").GetComponent<SpriteRenderer>();
		sprBack = base.transform.Find("Back").GetComponent<SpriteRenderer>();
		sprChair.Add(base.transform.Find("ChairA").GetComponent<SpriteRenderer>());
		sprChair.Add(base.transform.Find("ChairB").GetComponent<SpriteRenderer>());
		sprChair.Add(base.transform.Find("ChairC").GetComponent<SpriteRenderer>());
		sprChair.Add(base.transform.Find("ChairD").GetComponent<SpriteRenderer>());
		sprChair.Add(base.transform.Find("ChairE").GetComponent<SpriteRenderer>());
		// The world x of the left and right screen edges, which Camera2D gives here for the
		// off-screen test below, so Camera2D must already be set when Awake runs.
		float screenLeftX = Camera2D.ScreenToWorldPoint(new Vector3(0f, 0f, 0f)).x;
		float screenRightX = Camera2D.ScreenToWorldPoint(new Vector3(Screen.width, 0f, 0f)).x;
		bool offScreen = false;
		// A 5-unit margin: the stand is culled only if its pivot lies more than 5 units beyond
		// either edge.
		if (base.transform.position.x + 5f < screenLeftX)
		{
			offScreen = true;
		}
		if (base.transform.position.x - 5f > screenRightX)
		{
			offScreen = true;
		}
		if (offScreen)
		{
			// The object is removed at once, so its Update never runs.
			Object.DestroyImmediate(base.gameObject);
		}
	}

	public void Init(float percent)
	{
		// When CanMakePeople is false, Init leaves the seats exactly as they are and clears
		// nothing.
		if (!CanMakePeople)
		{
			return;
		}
		Clear();
		// An inactive stand stays empty after the clear.
		if (!Active)
		{
			return;
		}
		// Percent is clamped to 0.1 to 1, so at least 3 seats fill: 35 * 0.1 = 3.5, which
		// truncates to 3.
		if (percent > 1f)
		{
			percent = 1f;
		}
		if (percent < 0.1f)
		{
			percent = 0.1f;
		}
		seatTransArr.Clear();
		seatArr.Clear();
		for (int i = 0; i < NUM_ALL_SEATS; i++)
		{
			seatArr.Add(i);
		}
		// The cast truncates, so percent 0.5 gives (int)17.5 = 17 people.
		int peopleCount = (int)(NUM_ALL_SEATS * percent);
		for (int j = 0; j < peopleCount; j++)
		{
			// Picking from the remaining list and removing the pick samples seats without
			// repetition.
			int index = Random.Range(0, seatArr.Count);
			int number = seatArr[index];
			seatArr.RemoveAt(index);
			SpriteRenderer seat = getSeat(number);
			seat.sprite = MonoBehaviourSingleton<PeopleManager>.Instance.GetRandomPerson();
			PersonTribune personTribune = seat.transform.GetComponent<PersonTribune>();
			personTribune.Reset();
			seatTransArr.Add(personTribune);
		}
		// Each fill starts a new countdown before the first spectator stands.
		drawStandTime();
	}

	private SpriteRenderer getSeat(int number)
	{
		// The seat number splits into row = number / 7 and position = number % 7; for example, 23
		// gives row 3 (ChairD) and child "2". Init passes only 0 to 34, so row is always set.
		int rowIndex = number / 7;
		int seatIndex = number % 7;
		Transform row = null;
		switch (rowIndex)
		{
		case 0:
			row = rowA;
			break;
		case 1:
			row = rowB;
			break;
		case 2:
			row = rowC;
			break;
		case 3:
			row = rowD;
			break;
		case 4:
			row = rowE;
			break;
		}
		switch (seatIndex)
		{
		case 0:
			return row.Find("0").GetComponent<SpriteRenderer>();
		case 1:
			return row.Find("1").GetComponent<SpriteRenderer>();
		case 2:
			return row.Find("2").GetComponent<SpriteRenderer>();
		case 3:
			return row.Find("3").GetComponent<SpriteRenderer>();
		case 4:
			return row.Find("4").GetComponent<SpriteRenderer>();
		case 5:
			return row.Find("5").GetComponent<SpriteRenderer>();
		case 6:
			return row.Find("6").GetComponent<SpriteRenderer>();
		default:
			return null;
		}
	}

	/// <summary>
	/// Removes every spectator sprite in the five rows; the chair renderers on the row objects
	/// themselves are left alone.
	/// </summary>
	public void Clear()
	{
		clearRow(rowA);
		clearRow(rowB);
		clearRow(rowC);
		clearRow(rowD);
		clearRow(rowE);
	}

	private void clearRow(Transform trans)
	{
		// Every child must have a SpriteRenderer, or the sprite assignment throws.
		for (int i = 0; i < trans.childCount; i++)
		{
			trans.GetChild(i).GetComponent<SpriteRenderer>().sprite = null;
		}
	}

	/// <summary>
	/// Reactivates the stand and reskins it; the one chair sprite goes to all five row renderers.
	/// </summary>
	public void ChangeLook(Sprite front, Sprite chair, Sprite back)
	{
		base.gameObject.SetActive(true);
		sprFront.sprite = front;
		sprBack.sprite = back;
		for (int i = 0; i < sprChair.Count; i++)
		{
			sprChair[i].sprite = chair;
		}
	}

	/// <summary>
	/// Affects only the spectators placed by the last Init.
	/// </summary>
	public void MakeHappy()
	{
		for (int i = 0; i < seatTransArr.Count; i++)
		{
			seatTransArr[i].Happy = true;
		}
	}

	public void ResetPeople()
	{
		for (int i = 0; i < seatTransArr.Count; i++)
		{
			seatTransArr[i].Reset();
		}
	}

	private void drawStandTime()
	{
		// The integer Random.Range excludes its maximum, so the wait is a whole 2 to 9 seconds.
		standTime = Random.Range(2, 10);
	}

	private void Update()
	{
		// With nobody seated, the countdown is frozen.
		if (seatTransArr.Count != 0)
		{
			standTime -= Time.deltaTime;
			// On expiry a new wait is drawn first, then one random tracked spectator stands; the
			// same one can be picked again.
			if (standTime < 0f)
			{
				drawStandTime();
				seatTransArr[Random.Range(0, seatTransArr.Count)].StandUp();
			}
		}
	}
}
