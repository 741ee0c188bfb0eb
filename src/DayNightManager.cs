/*
 * Runs a day/night cycle whose timers count down only while the character moves right. On each
 * switch it changes the music, sun and trap animations, fades the material tints and swaps the
 * particle sets. A static instance, set in Awake, lets coins read isDay. Each completed night
 * raises the survived count and an achievement. Colours are set to the day palette in Awake and
 * OnDestroy, so the shared materials are left in their day tint.
 */
using UnityEngine;
using System.Collections;

public class DayNightManager : MonoBehaviour
{
	private static DayNightManager instance;
	
	public bool isDay;
	
	public float dayTime;
	
	public float nightTime;

	public Material partyPanel;
	public Color partyPanelDay;
	public Color partyPanelNight;

	public Material skyMaterial;
	public Color skyTintNight;
	public Color skyTintDay;

	public Material fireColumns;
	public Color fireColumnsTintNight;
	public Color fireColumnsTintDay;

	public Material[] collumnMaterials;
	public Color colTintNight;
	public Color colTintDay;
	
	private float tempTimeDay;
	
	private float tempTimeNight;
	
	private bool changingMusic;

	public ParticleEmitter apocalypseParticles;

	public ParticleEmitter normalParticles;

	public GameObject sunFX;

	public Transform sunParent;

	public Animation airTrapGeneratorLow;
	public Animation airTrapGeneratorHigh;
	
	private GameMaster gameMaster;
	
	void Awake()
	{
		instance = this;
		Debug.Log(instance.name);
		isDay = true;
		SetDayColors();
		// The countdowns work on copies, so dayTime and nightTime stay intact as the reset values.
		tempTimeDay = dayTime;
		tempTimeNight = nightTime;
		changingMusic = false;
	}
	
	void Start()
	{
		gameMaster = GameMaster.Instance;
	}
	
	void Update()
	{
		if(isDay)
		{
			// Standing still or moving left pauses the cycle.
			if(CharacterMotorC.Instance.movement.velocity.x >0)
				tempTimeDay -= Time.deltaTime;

			if(tempTimeDay<=0)
			{
				// ChangeMusic must run before isDay flips, because it chooses the transition from
				// the current value of isDay.
				ChangeMusic();
				isDay = false;
				StartCoroutine(FadeMaterials(1f,false));
				tempTimeDay = dayTime;
			}
		}
		// This is a separate if rather than an else, so on the frame that night starts, the night
		// timer also ticks once.
		if(!isDay)
		{
			if(CharacterMotorC.Instance.movement.velocity.x >0)
				tempTimeNight -= Time.deltaTime;

			if(tempTimeNight <= 0)
			{
				ChangeMusic();
				isDay = true;
				StartCoroutine(FadeMaterials(1f,true));
				GameMaster.Instance.NbApocSurvived++;
				AchievementManager.Instance.AddProgressToAchievement("Success Sheep",1);
				tempTimeNight = nightTime;
			}
		}			
	}

	public static DayNightManager Instance
	{
		get{
			return instance;
		}
	}
	
	/// <summary>
	/// Each loop adds deltaTime/timer to i. With timer 1 at 60 fps, that is about 0.0167 per step,
	/// so i passes 1 after about 60 steps. Color.Lerp clamps i, so any overshoot still gives the
	/// target colour. The particle objects are toggled on every step.
	/// </summary>
	IEnumerator FadeMaterials(float timer, bool Day)
	{
		float i = 0.0f;
		float step = 1.0f/timer; // amount to increase per second

		while (i <= 1.0)
		{
			i += step*Time.deltaTime; // multiply frame time

			if(Day)
			{
				foreach(var mat in collumnMaterials)
				{
					mat.color = Color.Lerp(colTintNight,colTintDay,i);
				}
				partyPanel.color = Color.Lerp(partyPanelNight,partyPanelDay,i);
				fireColumns.color = Color.Lerp(fireColumnsTintNight,fireColumnsTintDay,i);
				skyMaterial.color = Color.Lerp(skyTintNight,skyTintDay,i);
				if(apocalypseParticles)
					apocalypseParticles.gameObject.active = false;
				if(normalParticles)
					normalParticles.gameObject.active = true;
			}
			else
			{
				foreach(var mat in collumnMaterials)
				{
					mat.color = Color.Lerp(colTintDay,colTintNight,i);
				}
				partyPanel.color = Color.Lerp(partyPanelDay,partyPanelNight,i);
				fireColumns.color = Color.Lerp(fireColumnsTintDay,fireColumnsTintNight,i);
				skyMaterial.color = Color.Lerp(skyTintDay,skyTintNight,i);
				if(apocalypseParticles)
					apocalypseParticles.gameObject.active = true;
				if(normalParticles)
					normalParticles.gameObject.active = false;
			}
			
			// The wait is roughly one frame's duration, scaled by step.
			yield return new WaitForSeconds(step*Time.deltaTime);
		}
	}

	void SetDayColors()
	{
		foreach(var mat in collumnMaterials)
		{
			mat.color = colTintDay;
		}
		partyPanel.color = partyPanelDay;
		fireColumns.color = fireColumnsTintDay;
		skyMaterial.color = skyTintDay;
		if(apocalypseParticles)
			apocalypseParticles.gameObject.active = false;
		if(normalParticles)
			normalParticles.gameObject.active = true;
	}

	/// <summary>
	/// Forces day immediately with no fade, stopping one still running, refills both timers and
	/// brings back the day music over 0.5 seconds.
	/// </summary>
	public void SetDay()
	{
		StopAllCoroutines();
		isDay = true;
		SetDayColors();
		tempTimeDay = dayTime;
		tempTimeNight = nightTime;
		MusicManager.Instance.ChangeMusic(true,0.5f);
	}

	/// <summary>
	/// The branch depends on the state being left: leaving day starts the night music and SunOut,
	/// and leaving night starts SunIn.
	/// </summary>
	public void ChangeMusic()
	{
		if(isDay)
		{
			MusicManager.Instance.ChangeMusic(false,2f);
			sunFX.animation.Play("SunOut");
			airTrapGeneratorLow.animation.Play("AirTrapLowIn");
			airTrapGeneratorHigh.animation.Play("AirTrapLowIn2");
		}
		else
		{
			// Before SunIn plays, the sun parent is moved 300 units ahead of the player in x, at a
			// fixed y and z.
			Vector3 tempPos = GameMaster.Instance.playerPrefab.transform.position;
			tempPos.x+=300;
			tempPos.y=-7;
			tempPos.z=600;
			sunParent.position = tempPos;
			MusicManager.Instance.ChangeMusic(true,2f);
			sunFX.animation.Play("SunIn");
			airTrapGeneratorLow.animation.Play("AirTrapLowOut");
			airTrapGeneratorHigh.animation.Play("AirTrapLowOut");
		}
	}

	void OnDestroy()
	{
		isDay = true;
		SetDayColors();
	}
}
