/*
 * Sets up the sky, particle effects and referee sprites for a match from its tournament, and fires
 * storm flashes while a storm lasts. StartMatch resets everything with clean, hides every sky
 * under SkysAnchor and keeps the normal sky unless TournamentsData reports a weather season. It
 * then tests the id for fog, storm and rain in turn. Update acts only for STORM, replaying the
 * storm effects after each random delay. Awake and EndMatch both call clean, which restores the
 * normal sky and referee sprites and stops every cloud.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeatherManager : MonoBehaviourSingleton<WeatherManager>
{
	public enum TYPE
	{
		NONE,
		FOG,
		RAIN,
		STORM
	}

	public Sprite W_Fog;

	public Sprite W_Rain;

	public Sprite W_Storm;

	public Sprite SprRefLeftNormal;

	public Sprite SprRefLeftRain;

	public Sprite SprRefRightNormal;

	public Sprite SprRefRightRain;

	public SpriteRenderer SprRefereeLeft;

	public SpriteRenderer SprRefereeRight;

	public GameObject EffectFog;

	public GameObject EffectRain;

	public GameObject EffectRainLens;

	public GameObject EffectStorm;

	public ParticleSystem ParStorm;

	public ParticleSystem ParLight;

	public ParticleSystem ParRain;

	public Transform SkysAnchor;

	public GameObject SkyNormal;

	public GameObject SkyRain;

	public GameObject SkyStorm;

	public List<CloudBeh> ArrClouds = new List<CloudBeh>();

	public TYPE Type;

	/// <summary>
	/// Seconds left before the next storm flash; only the STORM case in Update counts it down.
	/// </summary>
	public float stormImpacTime;

	private void Awake()
	{
		clean();
	}

	public void StartMatch(Tournament t)
	{
		clean();
		// This runs after clean, so SkyNormal, which clean enabled, is turned off again if it sits
		// under SkysAnchor; each matched branch below re-enables its own sky.
		for (int i = 0; i < SkysAnchor.childCount; i++)
		{
			SkysAnchor.GetChild(i).gameObject.SetActive(value: false);
		}
		// Only tournaments in either weather season get weather; the rest keep the normal sky.
		if (!TournamentsData.IsSeasonWeather(t) && !TournamentsData.IsSeasonWeatherUSA(t))
		{
			Type = TYPE.NONE;
			SkyNormal.SetActive(value: true);
			return;
		}
		// The fog, storm and rain id lists do not overlap, so the test order only matters for an
		// id in none of them, which starts no effect and leaves Type NONE.
		if (IsFog(t.Id))
		{
			SkyRain.SetActive(value: false);
			SkyStorm.SetActive(value: false);
			SkyNormal.SetActive(value: true);
			Animator fogAnimator = EffectFog.GetComponent<Animator>();
			fogAnimator.gameObject.SetActive(value: true);
			fogAnimator.Play(0, 0);
			// The lens effect is skipped on devices Helper.IsWeakDevice reports as weak.
			if (!Helper.IsWeakDevice())
			{
				EffectRainLens.SetActive(value: true);
			}
			Type = TYPE.FOG;
			return;
		}
		if (IsStorm(t.Id))
		{
			SkyRain.SetActive(value: false);
			SkyStorm.SetActive(value: true);
			SkyNormal.SetActive(value: false);
			randomRain();
			EffectRain.SetActive(value: true);
			SprRefereeLeft.sprite = SprRefLeftRain;
			SprRefereeRight.sprite = SprRefRightRain;
			// Only a storm draws a first flash delay; rain leaves stormImpacTime unused because
			// Update ignores it.
			drawStormParams();
			for (int j = 0; j < ArrClouds.Count; j++)
			{
				ArrClouds[j].Init();
			}
			Type = TYPE.STORM;
			return;
		}
		if (IsRain(t.Id))
		{
			SkyRain.SetActive(value: true);
			SkyStorm.SetActive(value: false);
			SkyNormal.SetActive(value: false);
			randomRain();
			EffectRain.SetActive(value: true);
			SprRefereeLeft.sprite = SprRefLeftRain;
			SprRefereeRight.sprite = SprRefRightRain;
			for (int k = 0; k < ArrClouds.Count; k++)
			{
				ArrClouds[k].Init();
			}
			Type = TYPE.RAIN;
		}
	}

	public void EndMatch()
	{
		clean();
	}

	private void Update()
	{
		if (Type == TYPE.NONE)
		{
			return;
		}
		switch (Type)
		{
		case TYPE.STORM:
			stormImpacTime -= Time.deltaTime;
			// On expiry a new delay is drawn first, so flashes repeat every 1.5 to 3 seconds;
			// EffectStorm stays active until clean.
			if (stormImpacTime <= 0f)
			{
				drawStormParams();
				EffectStorm.SetActive(value: true);
				ParStorm.Play();
				ParLight.Play();
			}
			break;
		}
	}

	private void drawStormParams()
	{
		// The float Random.Range gives any value from 1.5 to 3.
		stormImpacTime = Random.Range(1.5f, 3f);
	}

	/// <summary>
	/// Returns every weather visual to the clear state and sets Type to NONE, which stops the storm
	/// timer in Update.
	/// </summary>
	private void clean()
	{
		Type = TYPE.NONE;
		EffectFog.SetActive(value: false);
		EffectRain.SetActive(value: false);
		EffectRainLens.SetActive(value: false);
		EffectStorm.SetActive(value: false);
		SprRefereeLeft.sprite = SprRefLeftNormal;
		SprRefereeRight.sprite = SprRefRightNormal;
		SkyRain.SetActive(value: false);
		SkyStorm.SetActive(value: false);
		SkyNormal.SetActive(value: true);
		for (int i = 0; i < ArrClouds.Count; i++)
		{
			ArrClouds[i].Stop();
		}
	}

	private void randomRain()
	{
		// Uses the first child of EffectRain, which must carry a ParticleSystem.
		ParticleSystem rainParticles = EffectRain.transform.GetChild(0).GetComponent<ParticleSystem>();
		// A coin flip picks the slant; in either branch the start rotation and the sideways
		// velocity have opposite signs.
		if (Random.value < 0.5f)
		{
			rainParticles.startRotation = 0.27925268f;
			// Modules are struct handles, so setting a property on this local copy writes through
			// to the particle system.
			ParticleSystem.VelocityOverLifetimeModule velocityOverLifetime = rainParticles.velocityOverLifetime;
			velocityOverLifetime.x = new ParticleSystem.MinMaxCurve
			{
				constantMax = -4f
			};
		}
		else
		{
			rainParticles.startRotation = -0.27925268f;
			ParticleSystem.VelocityOverLifetimeModule velocityOverLifetime = rainParticles.velocityOverLifetime;
			velocityOverLifetime.x = new ParticleSystem.MinMaxCurve
			{
				constantMax = 4f
			};
		}
		ParticleSystem.EmissionModule emission = ParRain.emission;
		// The emission rate is a whole 120 to 179, since the integer Random.Range excludes its
		// maximum.
		emission.rate = new ParticleSystem.MinMaxCurve
		{
			constantMax = Random.Range(120, 180)
		};
	}

	/// <summary>
	/// Membership tests against fixed id lists; any id not listed returns false.
	/// </summary>
	public static bool IsFog(int id)
	{
		if (id != 200 && id != 203 && id != 206 && id != 209 && id != 113 && id != 115)
		{
			return false;
		}
		return true;
	}

	public static bool IsRain(int id)
	{
		if (id != 201 && id != 204 && id != 207 && id != 210 && id != 308 && id != 310)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Storm has nine ids, the most of the three lists, including 114, 116 and 117 below 200.
	/// </summary>
	public static bool IsStorm(int id)
	{
		if (id != 202 && id != 205 && id != 208 && id != 211 && id != 114 && id != 116 && id != 117 && id != 306 && id != 311)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Inclusive range 200 to 299; for example, 250 is true and 300 is false.
	/// </summary>
	public static bool IsWeather(int id)
	{
		if (200 <= id && id <= 299)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Inclusive range 300 to 399, the same shape as IsWeather.
	/// </summary>
	public static bool IsUSA(int id)
	{
		if (300 <= id && id <= 399)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Ids below 200 give 1, 200 to 299 give 2 and 300 to 399 give 3, and anything from 400 up
	/// falls back to 1; for example, 305 gives 3 and 450 gives 1.
	/// </summary>
	public static int GetSeasonNum(int id)
	{
		if (id < 200)
		{
			return 1;
		}
		if (200 <= id && id <= 299)
		{
			return 2;
		}
		if (300 <= id && id <= 399)
		{
			return 3;
		}
		return 1;
	}
}
