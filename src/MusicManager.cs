/*
 * Swaps background music with fades. ChangeMusic picks a random apocalypse track at night or the
 * current sheep's theme by day, and starts a fade-out if that differs from the playing clip.
 * Update waits for the volume to reach zero, then swaps the clip, and PlayMusic fades it back in
 * over two seconds. While a swap is pending, the fadingOut flag makes ChangeMusic ignore further
 * requests.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour
{
   private enum Fade
   {
      In=0,
      Out,
   }
	
	private static MusicManager instance;
	public AudioClip[] musicNormal;
	public AudioClip[] musicApocalypse;
	public AudioClip tempClip;
	
	private bool fadingOut;
	
	private float fadeTime = 1f;

	private void Awake()
	{
		instance = this;
		
		fadingOut = false;
	}

	private void Start()
	{
		StartCoroutine(FadeAudio(fadeTime, Fade.Out));

		ChangeMusic(true, 0.5f);
	}
	
	private IEnumerator FadeAudio(float timer, Fade fadeType) 
	{
		// The volume moves only between 0 and 0.5, never up to full.
		float start = fadeType == Fade.In ? 0f : 0.5f;
		float end = fadeType == Fade.In ? 0.5f : 0f;
		float i = 0.0f;
		// i advances by deltaTime/timer, so a fade lasts about timer seconds. With timer 2 at 60
		// fps, i grows by about 0.0083 per frame and reaches 1 after roughly 120 frames; Lerp
		// clamps any overshoot past 1.
		float step = 1.0f/timer;
		
		while (i <= 1.0f) {
			i += step * Time.deltaTime;
			audio.volume = Mathf.Lerp(start, end, i);
			yield return new WaitForSeconds(step * Time.deltaTime);
		}
	}

	public void ChangeMusic(bool isDay, float time) {
		if(!fadingOut) {
			AudioClip curClip = audio.clip;
			
			if(!isDay)
			{
				tempClip = musicApocalypse[Random.Range(0, musicApocalypse.Length)];
				audio.loop = true;
			}
			else
			{
				tempClip = CharacterManager.Instance.sheeps[CharacterManager.Instance.currentCharacterIndex].themeSong;
				audio.loop = true;
			}

			if(curClip != tempClip) {
				fadingOut = true;
				StartCoroutine(FadeAudio(time, Fade.Out));
			}
		}
	}
	
	private void Update()
	{
		// The clip is swapped only once a fade-out has fully silenced the source.
		if(fadingOut && audio.volume <= 0.0f) {
			audio.clip = tempClip;
			PlayMusic();
			fadingOut = false;
		}
	}

	public void PlayMusic() {
		StartCoroutine(FadeAudio(2f, Fade.In));
		audio.Play();
	}
	
  	public static MusicManager Instance {
	    get { return instance; }
	}
}
