using UnityEngine;

/// <summary>
/// The game's two scenes as code (no scene file loads here): 0 the splash (SceneSplash), 1 the menus
/// and the court (SceneGame). Register hands them to the engine; the helpers below build objects
/// the way the editor did, and make the blank placeholders that stand for the missing art.
/// </summary>
public static class GameScenes
{
	private static Texture2D blank;

	public static void Register()
	{
		EngineHost.RegisterScene(0, SceneSplash.Build);
		EngineHost.RegisterScene(1, SceneGame.Build);
	}

	public static GameObject Obj(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
		}
		if (!active)
		{
			go.SetActive(false);
		}
		return go;
	}

	public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	public static UI2DSprite Sprite2D(string name, Transform parent)
	{
		UI2DSprite sprite = Add<UI2DSprite>(name, parent);
		sprite.sprite2D = Spr(name);
		return sprite;
	}

	public static SpriteRenderer Rend(string name, Transform parent)
	{
		SpriteRenderer renderer = Add<SpriteRenderer>(name, parent);
		renderer.sprite = Spr(name);
		return renderer;
	}

	/// <summary>
	/// A button the player taps: UIButton.OnClick runs the handler.
	/// </summary>
	public static T Button<T>(string name, Transform parent, EventDelegate.Callback click) where T : UIButton
	{
		T button = Add<T>(name, parent);
		Label("Label", button.transform, name);
		if (click != null)
		{
			button.onClick.Add(new EventDelegate(click));
		}
		return button;
	}

	public static PadButton Btn(string name, Transform parent, EventDelegate.Callback click)
	{
		return Button<PadButton>(name, parent, click);
	}

	public static Camera Cam(string name, Transform parent, float size, Vector3 position)
	{
		Camera cam = Add<Camera>(name, parent);
		cam.orthographicSize = size;
		cam.transform.position = position;
		return cam;
	}

	public static Sprite Spr(string name)
	{
		if (blank == null)
		{
			blank = new Texture2D(4, 4);
			blank.name = "blank";
		}
		Sprite sprite = Sprite.Create(blank, new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	/// <summary>
	/// Placeholders name_0 .. name_(count-1), as many as the code indexes.
	/// </summary>
	public static Sprite[] Sprs(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			sprites[i] = Spr(name + "_" + i);
		}
		return sprites;
	}

	public static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	public static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
		{
			clips[i] = Clip(name + "_" + i);
		}
		return clips;
	}
}
