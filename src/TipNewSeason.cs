/*
 * Singleton tip announcing a new season, titled by the tournament type and closable with the
 * hardware back button.
 */
using UnityEngine;
using SA.Common.Pattern;

public class TipNewSeason : MonoBehaviourSingleton<TipNewSeason>
{
    public UILabel TxtTitle;

	public void Close ()
	{
		HardwareButtonService.RemoveListener (Close);
		gameObject.SetActive (false);
		transform.localPosition = Declaration.TRASH;
	}

	public void Show (MenuTournament.TOUR_TYPE tourType)
	{
		// Any type other than the three seasons falls back to the first season's title.
		if (tourType == MenuTournament.TOUR_TYPE.T_SEASON_1)
			TxtTitle.text = Localization.Get ("MENU_TOURNAMENTS_TITLE");
		else if (tourType == MenuTournament.TOUR_TYPE.T_SEASON_2)
			TxtTitle.text = Localization.Get ("MENU_WEATHER_TITLE");
		else if (tourType == MenuTournament.TOUR_TYPE.T_SEASON_3)
			TxtTitle.text = Localization.Get ("MENU_USA_TITLE");
		else
			TxtTitle.text = Localization.Get ("MENU_TOURNAMENTS_TITLE");

		transform.localPosition = Vector3.zero;
		gameObject.SetActive (true);
		// Close removes this same listener, so each Show is undone by one Close, whether from the
		// button or elsewhere.
		HardwareButtonService.AddListener (Close);
	}
}
