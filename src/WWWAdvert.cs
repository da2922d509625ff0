/*
 * Downloads an advert image and its link text in two coroutines and caches them in PlayerPrefs.
 * Each successful download calls saveAll, which stores the PNG as Base64 together with the link
 * only when both are present and pass the size checks; otherwise it writes empty strings to both
 * keys. Because either coroutine can finish first, the earlier one blanks the keys and the later
 * one writes the complete pair.
 */
using System;
using System.Collections;
using UnityEngine;

public class WWWAdvert : MonoBehaviourSingleton<WWWAdvert>
{
	public static string KEY_IMG = "_ADVERT_IMG";

	public static string KEY_LINK = "_ADVERT_LINK";

	public Texture2D TextureAdvert;

	private Texture2D texDownload;

	private string link = string.Empty;

	public string HttpLink = string.Empty;

	private void Awake()
	{
	}

	public IEnumerator LoadImg()
	{
		Debug.Log("WWWAdvert LoadImg");
		WWW www = new WWW("http://advert-host.example/tennis/DownloadAdvert/Advert.png");
		yield return www;
		// A failed request skips saveAll, so whatever PlayerPrefs held before stays as it was.
		if (www.isDone && www.error == null && !(www.texture == null))
		{
			texDownload = www.texture;
			texDownload.filterMode = FilterMode.Point;
			saveAll();
		}
		else
		{
			Debug.LogError("WWWAdvert Error 1 " + www.isDone + "   " + www.error);
		}
		www.Dispose();
		www = null;
	}

	public IEnumerator LoadLink()
	{
		Debug.Log("WWWAdvert LoadLink");
		WWW www = new WWW("http://advert-host.example/tennis/DownloadAdvert/link.xml");
		yield return www;
		if (www.isDone && www.error == null)
		{
			link = www.text;
			saveAll();
		}
		else
		{
			Debug.LogError("WWWAdvert Error 2 " + www.isDone + "   " + www.error);
		}
		www.Dispose();
		www = null;
	}

	private void saveAll()
	{
		// The image must exceed 50 by 50 pixels and the link must be longer than 5 characters; for
		// example, a 40-pixel-wide image blanks both keys.
		if (texDownload != null && texDownload.width > 50 && texDownload.height > 50 && link.Length > 5)
		{
			Debug.Log("----- SAVEALL " + texDownload + "    " + link + "!");
			byte[] bytes = texDownload.EncodeToPNG();
			// PlayerPrefs stores only strings, ints and floats, so the PNG bytes are
			// Base64-encoded.
			string value = Convert.ToBase64String(bytes);
			PlayerPrefs.SetString(KEY_IMG, value);
			PlayerPrefs.SetString(KEY_LINK, link);
		}
		else
		{
			PlayerPrefs.SetString(KEY_IMG, string.Empty);
			PlayerPrefs.SetString(KEY_LINK, string.Empty);
		}
	}
}
