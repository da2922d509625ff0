using UnityEngine;
using System.Xml.Serialization;
using System.IO;
#if !UNITY_TVOS && !UNITY_EDITOR
using SA.Common.Pattern;
#endif

public class PersistenceData : MonoBehaviour
{
	public static PersistenceData Instance;
	public SaveData SaveData;
	public string AdvertisingId = string.Empty;
	[HideInInspector]
	public string PreloadScene = string.Empty;

	public static string KEY = "OTT_SAVE";

	void Awake ()
	{
		if(Instance == null)
		{
			SaveData = new SaveData ();
			Instance = this;
			DontDestroyOnLoad (gameObject);
			Load ();

			RequestAdvertisingId ();
		}
		else if(Instance != null)
		{
			DestroyImmediate (gameObject);
			return;
		}
	}

	public void Save ()
	{
		string xmlString = string.Empty;

		XmlSerializer serializer = new XmlSerializer(SaveData.GetType());
		using(StringWriter textWriter = new StringWriter())
		{
			serializer.Serialize(textWriter, SaveData);
			xmlString = textWriter.ToString();
		}

		PlayerPrefs.SetString (KEY, xmlString);
		PlayerPrefs.Save ();
	}

	//Load save data
	public void Load ()
	{
		if(!PlayerPrefs.HasKey (KEY))
		{
			Save ();
		}
		else
		{
			float previousVersion = SaveData.Version;

			string xml = PlayerPrefs.GetString (KEY);
			XmlSerializer serialise = new XmlSerializer (typeof(SaveData));

			using(TextReader textReader = new StringReader(xml))
			{
				SaveData = (SaveData)serialise.Deserialize (textReader);

				//if there are a new version, we update with this file
				if (SaveData.Version!=previousVersion) {

					SaveData.Version = previousVersion;

					//update MAJOR
					if (previousVersion == 0.2f) {
						for (int i = 38; i < 58; i++) {
							SaveData.SkinTab [i] = 0;
						}
						Save ();
					}

					//update MINOR
					else if (previousVersion == 0.3f) {
						for (int i = 58; i < 88; i++) {
							SaveData.SkinTab [i] = 0;
						}
						Save ();
					}
				}
			}
		}
	}

	public void RequestAdvertisingId(){
		if (!string.IsNullOrEmpty (AdvertisingId)) {
			return;
		}
		//initialize with device identifer but change after request
		AdvertisingId = SystemInfo.deviceUniqueIdentifier;

		#if !UNITY_TVOS && !UNITY_EDITOR
			GooglePlayUtils.ActionAdvertisingIdLoaded += ActionAdvertisingIdLoaded;
			Singleton<GooglePlayUtils>.Instance.GetAdvertisingId();
		#endif
	}

#if !UNITY_TVOS && !UNITY_EDITOR
	void ActionAdvertisingIdLoaded(GP_AdvertisingIdLoadResult res) {
		//this method would be invoked regardless of the result
		//always check for result status before doing something
		GooglePlayUtils.ActionAdvertisingIdLoaded -= ActionAdvertisingIdLoaded;
		if(res.IsSucceeded) {
			AdvertisingId = res.id;
		} else {
			Debug.Log("!!!!! DEVICE IDENT  !!!!! Failed Advertising Id failed to loaed");
		}
	}	
#endif
}
