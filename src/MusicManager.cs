/*
 * Plays background music on channelOne and effects on channelTwo through a single instance, set by
 * the first Awake. Music changes fade channelOne's volume with the FadeAudio coroutine. Stop
 * methods queue a stop of channelOne in the static callbackDelegate, which runs once when a fade
 * finishes and is then cleared. Starting new music clears that queue first.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour {
	
	public delegate void Callback();
	public static MusicManager.Callback callbackDelegate;
	public AudioSource channelOne, channelTwo;
	public AudioClip defaultBgMusicMainMenu, defaultBgMusicForAllLevels, defaultBgMusicCredits;
	public bool playBgMusic = true;
	/// <summary>
	/// Both volumes are copied to the channels in Awake, and fades move channelOne between 0 and
	/// BgMusicVolume.
	/// </summary>
	public float BgMusicVolume = 1.5f;
	public float FXVolume = 1.5f;
	public float fadeTime = .5f;
	
	private static MusicManager instance;
	
	public static MusicManager Instance{
		get { return instance; }
	}
	
	void Awake() {
		if( instance == null )
			instance = this;
		
		channelOne.volume = BgMusicVolume;
		channelTwo.volume = FXVolume;
	}
	
	public void PlayLevelMusic() {
		
		if( !playBgMusic ) return;
		
		if( defaultBgMusicForAllLevels == null ) return;
		
		// The fade's first step runs before the clip is assigned and already sets volume near
		// zero, so the new clip begins almost silent.
		StartCoroutine( FadeAudio( fadeTime, Flags.Fade.In, channelOne ) );
		PlayMusicChannelOne(defaultBgMusicForAllLevels);
	}
	
	public void StopLevelMusic() {
		
		if( !playBgMusic ) return;
		
		StartCoroutine( FadeAudio( .5f, Flags.Fade.Out, channelOne ) );
		callbackDelegate = delegate() {
			Stop( channelOne );
		};
	}
	
	public void PlayMenuMusic() {
		
		if( !playBgMusic ) return;
		
		if( defaultBgMusicMainMenu == null ) return;
		
		StartCoroutine( FadeAudio( fadeTime, Flags.Fade.In, channelOne ) );
		PlayMusicChannelOne(defaultBgMusicMainMenu);
	}
	
	public void StopMenuMusic() {
		
		if( !playBgMusic ) return;
		
		StartCoroutine( FadeAudio( .5f, Flags.Fade.Out, channelOne ) );
		callbackDelegate = delegate() {
			Stop( channelOne );
		};
	}
	
	public void PlayCreditsMusic() {
		
		if( !playBgMusic ) return;
		
		if( defaultBgMusicCredits == null ) return;
		
		StartCoroutine( FadeAudio( fadeTime, Flags.Fade.In, channelOne ) );
		PlayMusicChannelOne(defaultBgMusicCredits);
	}
	
	public void StopCreditsMusic() {
		
		if( !playBgMusic ) return;
		
		StartCoroutine( FadeAudio( .5f, Flags.Fade.Out, channelOne ) );
		callbackDelegate = delegate() {
			Stop( channelOne );
		};
	}
	
	public void StartFX( AudioClip defaultFXSound ) {
		PlaySoundOneShot(defaultFXSound);
	}
	
	public void StartFXSecond( AudioClip defaultFXSound ) {
		PlayMusicChannelTwo(defaultFXSound);
		
		// Play replaces channelTwo's current clip, and the coroutine stops the channel after the
		// clip's length in seconds.
		StartCoroutine( StopFXSecond( defaultFXSound.length ));
	}
	
	public void StopFX() {
		Stop( channelTwo );
	}
		
	IEnumerator StopFXSecond( float lengthSound ) {
		yield return new WaitForSeconds(lengthSound);
		Stop(channelTwo);
	}
	
	private void PlayMusicChannelOne( AudioClip clip ) {
		if( channelOne && clip ) {
			// A stop still waiting for its fade-out must not stop the music started here.
			callbackDelegate = null;
			channelOne.clip = clip;
			channelOne.Play();
		}
	}
	
	private void PlayMusicChannelTwo( AudioClip clip ) {
		if( channelTwo && clip ) {
			channelTwo.clip = clip;
			channelTwo.Play();
		}
	}
	
	private void PlaySoundOneShot(AudioClip clip) {
		if( channelTwo && clip ) {
			// PlayOneShot lets this effect overlap whatever channelTwo is already playing.
			channelTwo.PlayOneShot(clip, channelTwo.volume);
		}
	}
	
	private void Stop( AudioSource src ) {
		src.Stop();
	}
	
	private IEnumerator FadeAudio(float timer, Flags.Fade fadeType, AudioSource src ) {
		float start = fadeType == Flags.Fade.Out ? BgMusicVolume : 0.0f;
		float end = fadeType == Flags.Fade.Out ? 0.0f : BgMusicVolume;
		
		float i = 0.0f;
		// The loop ends once summed frame time passes 1, so a fade takes about one second. At i =
		// 0.5, a fade-out from 1.5 sets the volume to 0.75.
		while (i <= 1.0f)
		{
			i += Time.deltaTime;
			src.volume = Mathf.Lerp(start, end, i);
			yield return null;
		}
		
		// Fades in either direction run the pending callback, so a queued stop fires when the
		// first fade still running finishes.
		if (callbackDelegate != null)
			callbackDelegate();
		callbackDelegate= null;
	}
}
