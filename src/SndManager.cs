/*
 * Central audio player for the game, a scene singleton holding inspector-assigned clips.
 * StartManually must run before any play method, because it caches the saved settings and the
 * SfxAnchor child that playSfx parents to. Every one-shot sound becomes a child GameObject with
 * its own AudioSource, named after its kind and kept in allSfxObj; play methods search those names
 * to refuse duplicates, and Update destroys finished ones. Looping ambience and the two themes use
 * the dedicated AudioSource fields instead, with VolumeChange doing the theme fades.
 */
using UnityEngine;
using System.Collections.Generic;


public class SndManager : MonoBehaviourSingleton<SndManager> {

	public enum THEME_TYPE
	{
		MENU				= 0,
		GAMEPLAY			= 1
	}

	//USA
	public AudioSource AudioSeasonUSA;
	public AudioClip SfxUSA01_Beach;
	public AudioClip SfxUSA_Wind;
	public AudioClip SfxUSA03_Canyon;
	public AudioClip SfxUSA_CityBg;
	public AudioClip SfxUSA05_Farm;
	public AudioClip SfxUSA06_Texas;
	public AudioClip SfxUSA07_Carrier;
	public AudioClip SfxUSA08_BBQ;
	public AudioClip SfxUSA09_51;
	public AudioClip SfxUSA10_Yellow;

	//sfx
	private List<GameObject> allSfxObj 	= new List<GameObject>();
	/// <summary>
	/// Parent of every spawned sound object; set by StartManually, which must precede any playSfx
	/// call.
	/// </summary>
	private GameObject sfxAnchor			= null;

	public AudioClip[] SfxAplauseTab		= null;
	public AudioClip[] SfxMoanManTab		= null;
	public AudioClip[] SfxMoanWomanTab		= null;
	public AudioClip[] SfxShoutTab			= null;
	public AudioClip[] SfxBallShootUpTab	= null;
	public AudioClip[] SfxBallShootDownTab	= null;
	public AudioClip[] SfxBallShootCourtTab	= null;
	public AudioClip SfxDisappointment;
	public AudioClip SfxReferee;	
	public AudioClip SfxAvans;
	public AudioClip SfxFanfary;
	public AudioClip SfxStorm;

	public AudioClip[] SfxFlash				= null;
	public AudioClip[] SfxTap				= null;

	//voice
	private string V_S_Ending 			= "v_ending";
	/// <summary>
	/// Object names that mark a voice line as playing; isVoicePlaying matches on these, so they
	/// must stay distinct from the other sound names.
	/// </summary>
	private string V_S_Opening 			= "v_opening";
	private string V_S_Neutral 			= "v_neutral";
	private string V_S_Negative 		= "v_negative";
	private string V_S_Positive 		= "v_positive";
	private string V_S_Tournament 		= "v_tournament";

	/// <summary>
	/// Last index played per voice category, -1 before the first pick; the pickers skip it to avoid
	/// an immediate repeat.
	/// </summary>
	private int V_Last_Ending			= -1;
	private int V_Last_Opening			= -1;
	private int V_Last_Neutral			= -1;
	private int V_Last_Negative			= -1;
	private int V_Last_Positive			= -1;
	private int V_Last_Tournament		= -1;

	//theme
	public AudioSource ThemeMenu;
	public AudioSource ThemeGamePlay;

	//voice array clips
	public AudioClip[] VoiceEnding		= null;
	public AudioClip[] VoiceOpening		= null;
	public AudioClip[] VoicePositive	= null;
	public AudioClip[] VoicenNeutral	= null;
	public AudioClip[] VoiceNegative	= null;
	public AudioClip[] VoiceTournament	= null;

	/// <summary>
	/// Saved settings whose Sfx, Voice and Music flags gate the play methods.
	/// </summary>
	private PersistenceData data;

	public void StartManually(){
		data = PersistenceData.Instance;
		// Expects a direct child named SfxAnchor on this object.
		sfxAnchor = this.gameObject.transform.Find("SfxAnchor").gameObject;
	}

	//play actual season ambient
	public void PlayAudioUSA (int tourId)
	{
		// Ambience only starts with sound effects enabled; an unknown id returns before touching
		// the source, leaving any current ambience running.
		if(!data.SaveData.Sfx) return;

		float volume	= 0.25f;
		AudioClip clip	= null;
		// Ids 300 to 311 each pick a clip; 303, 308 and 311 share the city background, and 309
		// alone plays at 0.5 instead of 0.25.
		if (tourId == 300) {
			clip = SfxUSA01_Beach;
		}else if(tourId == 301){
			clip = SfxUSA_Wind;
		}else if(tourId == 302){
			clip = SfxUSA03_Canyon;
		}else if(tourId == 303){
			clip = SfxUSA_CityBg;
		}else if(tourId == 304){
			clip = SfxUSA05_Farm;
		}else if(tourId == 305){
			clip = SfxUSA06_Texas;
		}else if(tourId == 306){
			clip = SfxUSA07_Carrier;
		}else if(tourId == 307){
			clip = SfxUSA08_BBQ;
		}else if(tourId == 308){
			clip = SfxUSA_CityBg;
		}else if(tourId == 309){
			volume = 0.5f;
			clip = SfxUSA10_Yellow;
		}else if(tourId == 310){
			clip = SfxUSA09_51;
		}else if(tourId == 311){
			clip = SfxUSA_CityBg;
		}else
			return;

		AudioSeasonUSA.volume = volume;
		AudioSeasonUSA.clip = clip;
		AudioSeasonUSA.loop = true;
		AudioSeasonUSA.Stop();
		// Starts up to one second into the clip, since Random.value lies in 0 to 1, so repeated
		// starts differ slightly.
		AudioSeasonUSA.time = Random.value;
		AudioSeasonUSA.Play();
	}

	public void StopAudioUSA(){
		AudioSeasonUSA.Stop();
		AudioSeasonUSA.clip = null;
	}	

	public void PlayVoiceEnding(int seasonNum)
	{
		if(!data.SaveData.Voice) return;

		if(isVoicePlaying()) return;

		// Drops that many entries from the end of the array: with six ending clips, season 1
		// allows indexes 0 to 3, and after index 2 last time the picks are 0, 1 or 3. Other
		// seasons use the whole array.
		int excludedClipCount	= 0;
		if( seasonNum == 1){
			excludedClipCount = 2;
		}else if( seasonNum == 2){
			excludedClipCount = 0;
		}
		//tournament var
		List<int> candidates = new List<int>(10);
		// Skipping the last played index stops the same line playing twice in a row, unless it is
		// the only usable clip.
		for (int i = 0; i < VoiceEnding.Length - excludedClipCount; i++) {
			if(V_Last_Ending == i) continue;
			candidates.Add(i); 
		}
		if (candidates.Count == 0) candidates.Add(V_Last_Ending);
		V_Last_Ending = candidates[Random.Range(0, candidates.Count)];
		playSfx(VoiceEnding[V_Last_Ending], V_S_Ending);
	}
	public void PlayVoiceOpening(int seasonNum)
	{
		if(!data.SaveData.Voice) return;

		if(isVoicePlaying()) return;

		// Season 1 drops the last four clips, season 2 the last two, season 3 none but skips
		// indexes 6 and 7 below.
		int excludedClipCount 	= 0;
		if( seasonNum == 1){
			excludedClipCount = 4;
		}else if( seasonNum == 2){
			excludedClipCount = 2;
		}else if( seasonNum == 3){
			excludedClipCount = 0;
		}
		//tournament var
		List<int> candidates = new List<int>(10);
		for(int i=0; i<VoiceOpening.Length - excludedClipCount; i++){
			if(V_Last_Opening == i)  continue;
			if(seasonNum == 3 && (i == 6 || i == 7  ) ) continue; //skip for season USA
			candidates.Add(i);
		}

		if (candidates.Count == 0) candidates.Add(V_Last_Opening);
		V_Last_Opening = candidates[Random.Range(0, candidates.Count)];
		playSfx(VoiceOpening[V_Last_Opening], V_S_Opening);
	}
	/// <summary>
	/// Same scheme as the ending lines: season 1 omits the last two clips, other seasons use all,
	/// and the previous pick is skipped.
	/// </summary>
	public void PlayVoiceNeutral(int seasonNum)
	{
		if(!data.SaveData.Voice) return;

		if(isVoicePlaying()) return;

		int excludedClipCount 	= 0;
		if( seasonNum == 1){
			excludedClipCount = 2;
		}else if( seasonNum == 2){
			excludedClipCount = 0;
		}
		//tournament var
		List<int> candidates = new List<int>(15);
		for(int i=0; i<VoicenNeutral.Length - excludedClipCount; i++){
			if(V_Last_Neutral == i) continue;
			candidates.Add(i);
		}
		if (candidates.Count == 0) candidates.Add(V_Last_Neutral);
		V_Last_Neutral = candidates[Random.Range(0, candidates.Count)];
		playSfx(VoicenNeutral[V_Last_Neutral], V_S_Neutral);
	}
	/// <summary>
	/// Same selection as PlayVoiceNeutral, over VoicePositive.
	/// </summary>
	public void PlayVoicePositive(int seasonNum)
	{
		if(!data.SaveData.Voice) return;

		if(isVoicePlaying()) return;

		int excludedClipCount 	= 0;
		if( seasonNum == 1){
			excludedClipCount = 2;
		}else if( seasonNum == 2){
			excludedClipCount = 0;
		}
		//tournament var
		List<int> candidates = new List<int>(20);
		for(int i=0; i<VoicePositive.Length - excludedClipCount; i++){
			if(V_Last_Positive == i) continue;
			candidates.Add(i);
		}
		if (candidates.Count == 0) candidates.Add(V_Last_Positive);
		V_Last_Positive = candidates[Random.Range(0, candidates.Count)];
		playSfx(VoicePositive[V_Last_Positive], V_S_Positive);
	}
	/// <summary>
	/// Same selection as PlayVoiceNeutral, over VoiceNegative.
	/// </summary>
	public void PlayVoiceNegative(int seasonNum)
	{
		if(!data.SaveData.Voice) return;

		if(isVoicePlaying()) return;

		int excludedClipCount 	= 0;
		if( seasonNum == 1){
			excludedClipCount = 2;
		}else if( seasonNum == 2){
			excludedClipCount = 0;
		}
		//tournament var
		List<int> candidates = new List<int>(15);
		for(int i=0; i<VoiceNegative.Length - excludedClipCount; i++){
			if(V_Last_Negative == i) continue;
			candidates.Add(i);
		}
		if (candidates.Count == 0) candidates.Add(V_Last_Negative);
		V_Last_Negative = candidates[Random.Range(0, candidates.Count)];
		playSfx(VoiceNegative[V_Last_Negative], V_S_Negative);
	}
	/// <summary>
	/// Tournament lines ignore the season and only avoid repeating the previous pick.
	/// </summary>
	public void PlayVoiceTournament()
	{
		if(!data.SaveData.Voice) return;

		if(isVoicePlaying()) return;

		//tournament var
		List<int> candidates = new List<int>(10);
		for(int i=0; i<VoiceTournament.Length; i++){
			if(V_Last_Tournament == i) continue;
			candidates.Add(i);
		}
		if (candidates.Count == 0) candidates.Add(V_Last_Tournament);
		V_Last_Tournament = candidates[Random.Range(0, candidates.Count)];
		playSfx(VoiceTournament[V_Last_Tournament], V_S_Tournament);
	}

	/// <summary>
	/// True while any voice object of any category is still tracked, so voice lines never overlap;
	/// a finished one keeps counting until Update removes it.
	/// </summary>
	private bool isVoicePlaying()
	{
		for(int i=0; i<allSfxObj.Count; i++ ){
			if(allSfxObj[i].name.Equals(V_S_Ending)) 	  	return true;
			if(allSfxObj[i].name.Equals(V_S_Opening)) 	  	return true;
			if(allSfxObj[i].name.Equals(V_S_Neutral)) 	  	return true;
			if(allSfxObj[i].name.Equals(V_S_Negative)) 	  	return true;
			if(allSfxObj[i].name.Equals(V_S_Positive))   	return true;
			if(allSfxObj[i].name.Equals(V_S_Tournament)) 	return true;
		}
		return false;
	}		

	//play a ramdon flash sfx with same sinchronization
	public void PlayFlashSfx()
	{
		if(!data.SaveData.Sfx) return;

		// Only one flash sound at a time; a request while one is tracked is dropped.
		string flashSfxName = "flash";
		bool notPlay 	= false;

		for(int i=0; i<allSfxObj.Count; i++ ){
			if(allSfxObj[i].name.Equals(flashSfxName))
			{
				notPlay = true; break;
			}
		}
		if(!notPlay){
			playSfx(SfxFlash[Random.Range(0, SfxFlash.Length)], flashSfxName); 
		}		
	}

	//shout at the beginning of the scape music
	public void PlayShout(){
		if(!data.SaveData.Sfx) return;
		// Shouts have no duplicate check, so several may overlap.
		playSfx(SfxShoutTab[Random.Range(0, SfxShoutTab.Length)], "shout");
	}

	//play each tap user sfx
	public void PlayTap(){
		if(!data.SaveData.Sfx) return;

		// Tap sounds do not stack: any tracked tap object blocks a new one.
		for(int i=0; i<allSfxObj.Count; i++ )
		{
			//at first only one every scene
			if(allSfxObj[i].name.Equals("tap"))
			{
				return;
			}
		}
		playSfx(SfxTap[Random.Range(0, SfxTap.Length)], "tap");
	}

	//play avans
	public void PlayAvans(){
		if(!data.SaveData.Sfx) return;
		// The object is named after the clip itself and plays at half volume.
		playSfx(SfxAvans, SfxAvans.name, 0.5f);
	}

	//play referee at scene drop or crash
	public void PlayReferee(){
		if(!data.SaveData.Sfx) return;
		playSfx(SfxReferee, SfxReferee.name);
	}

	//play sfx player disappointment
	public void PlayDisappointment(){
		if(!data.SaveData.Sfx) return;
		playSfx(SfxDisappointment, SfxDisappointment.name, 0.3f);
	}

	//play ball sfx up
	public void PlayBallShootUp(){
		if(!data.SaveData.Sfx) return;
		playSfx(SfxBallShootUpTab[Random.Range(0, SfxBallShootUpTab.Length)], "ball_shoot_up");
	}
	//play ball sfx down
	public void PlayBallShootDown(){
		if(!data.SaveData.Sfx) return;
		playSfx(SfxBallShootDownTab[Random.Range(0, SfxBallShootDownTab.Length)], "ball_shoot_down");
	}
	//play ball sfx court
	public void PlayBallShootCourt(){
		if(!data.SaveData.Sfx) return;
		playSfx(SfxBallShootCourtTab[Random.Range(0, SfxBallShootCourtTab.Length)], "ball_shoot_court");
	}

	//play moan man sfx
	public void PlayMoanMan(){
		if(!data.SaveData.Sfx) return;
		playSfx(SfxMoanManTab[Random.Range(0, SfxMoanManTab.Length)], "man_moan");
	}

	//play moan woman sfx
	public void PlayMoanWoman(){
		if(!data.SaveData.Sfx) return;
		playSfx(SfxMoanWomanTab[Random.Range(0, SfxMoanWomanTab.Length)], "woman_moan");
	}
		
	//play applause
	public void PlayAplause(int id){
		if(!data.SaveData.Sfx) return;
		// id indexes SfxAplauseTab directly and tags the object aplause_ plus id, so different ids
		// can overlap.
		playSfx(SfxAplauseTab[id], "aplause_" + id.ToString(), 0.4f);
	}

	//play win fanfary
	public void PlayFanfary(){
		if(!data.SaveData.Sfx) return;
		playSfx(SfxFanfary, "fanfary");
	}

	//play storm
	public void PlayStorm(){
		if(!data.SaveData.Sfx) return;

		// Storm is kept to one instance, which lets ParticleSnd call this on every frame particles
		// spawn.
		for(int i=0; i<allSfxObj.Count; i++ )
		{
			if(allSfxObj[i].name.Equals("storm"))
			{
				return;
			}
		}
		playSfx(SfxStorm, "storm");
	}

	/// <summary>
	/// Spawns the object under sfxAnchor and starts it at once; it checks no setting, so callers
	/// gate on the saved flags. The returned object is also tracked for cleanup.
	/// </summary>
	public GameObject playSfx(AudioClip clip, string name, float vol = 1, float pitch = 1)
	{
		GameObject go 		= new GameObject("SfxObject");
		go.transform.parent = sfxAnchor.transform;
		go.name 			= name;

		AudioSource source 	= go.AddComponent<AudioSource>();
		source.volume 		= vol;
		source.clip 		= clip;
		source.pitch		= pitch;
		source.Play();

		allSfxObj.Add(go);

		return go;
	}

	public void PlayTheme(THEME_TYPE type)
	{
		// Starts from silence and adds a VolumeChange that fades up to 0.5; with music off nothing
		// plays.
		if( type == THEME_TYPE.MENU  &&  data.SaveData.Music ){
			ThemeMenu.volume = 0;
			ThemeMenu.Play();
			VolumeChange vChange = ThemeMenu.transform.gameObject.AddComponent<VolumeChange>();
			vChange.Lunch(true);
		}else if( type == THEME_TYPE.GAMEPLAY  &&  data.SaveData.Music ){
			ThemeGamePlay.volume = 0;
			ThemeGamePlay.Play();
			VolumeChange vChange = ThemeGamePlay.transform.gameObject.AddComponent<VolumeChange>();
			vChange.Lunch(true);
		}
	}

	public void PauseTheme(THEME_TYPE type, bool pause)
	{
		// Only the menu theme can be paused or resumed; GAMEPLAY is ignored.
		if( type == THEME_TYPE.MENU  &&  data.SaveData.Music ){
			if(pause){
				ThemeMenu.Pause();
			}else{
				ThemeMenu.UnPause();
			}
		}
	}

	/// <summary>
	/// The menu theme fades out and is stopped by VolumeChange, the gameplay theme is cut
	/// immediately; neither checks the music flag.
	/// </summary>
	public void ThemeSilence(THEME_TYPE type)
	{	
		if( type == THEME_TYPE.MENU  ){		
			VolumeChange vChange = ThemeMenu.transform.gameObject.AddComponent<VolumeChange>();
			vChange.Lunch(false);
		}else if( type == THEME_TYPE.GAMEPLAY  ){
			ThemeGamePlay.volume = 0;
			ThemeGamePlay.Stop();
		}
	}


	/// <summary>
	/// Handles at most one entry per frame because of the break, so four sounds ending together are
	/// cleared over four frames; entries already destroyed elsewhere are simply dropped.
	/// </summary>
	void Update()
	{
		//destroy sfx sources
		for(int i=0; i<allSfxObj.Count; i++ ){
			if(allSfxObj[i] == null){
				allSfxObj.RemoveAt(i);
				break;
			}else{
				if(!allSfxObj[i].GetComponent<AudioSource>().isPlaying){
					Destroy(allSfxObj[i]);
					allSfxObj.RemoveAt(i);
					break;
				}
			}
		}	
	}

	public void AllSndRemove()
	{
		//destroy sfx sources
		for(int i=allSfxObj.Count-1; i>=0; i-- ){
			// The loop walks backwards so RemoveAt does not shift unvisited entries. Only
			// still-playing objects are destroyed here; finished ones are left for Update.
			if(allSfxObj[i].GetComponent<AudioSource>().isPlaying){
				Destroy(allSfxObj[i]);
				allSfxObj.RemoveAt(i);
			}
		}
		// Also stops and clears the looping ambience.
		StopAudioUSA();	
	}
}
