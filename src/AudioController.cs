/*
 * Plays the music on its own AudioSource and outlives level loads. Changing the music fades the
 * playing one out and the new one in; a sound area fades the music out while its own sound
 * fades in, and back. With changePitch the pitch drops along with the volume. While music is off
 * everything fades to silence. Fades run in game time; a newer fade on a source stops the older.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioController : MonoBehaviour {

	public MusicClip[] MusicClips;

	private AudioSource musicSource;
	private bool musicOn = true;
	private Dictionary<AudioSource, int> fadeNums = new Dictionary<AudioSource, int>();

	void Awake() {
		DontDestroyOnLoad(gameObject);
		musicSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		musicOn = GameStateController.isMusicOn();
		SpawnController.ThisSpawnController.Register(this);
	}

	internal void FadeinAudio(MusicEnum music, float timeOut, float timeIn, bool changePitch, bool loop) {
		if (musicSource.isPlaying && MusicClip.GetAudioEnum(musicSource.clip, MusicClips) == music) {
			return;
		}
		StartCoroutine(changeMusic(getClip(music), timeOut, timeIn, changePitch, loop, newFade(musicSource)));
	}

	internal void StartSoundArea(MusicEnum sound, float timeOut, float timeIn, bool changePitch, AudioSource areaSource, bool loop) {
		StartCoroutine(fade(musicSource, 0f, timeOut, changePitch, newFade(musicSource)));
		int fadeNum = newFade(areaSource);
		areaSource.clip = getClip(sound);
		areaSource.loop = loop;
		setVolume(areaSource, 0f, changePitch);
		areaSource.Play();
		StartCoroutine(fade(areaSource, 1f, timeIn, changePitch, fadeNum));
	}

	internal void StopSoundArea(float timeOut, bool changePitch, GameObject obj) {
		AudioSource areaSource = obj.audio;
		StartCoroutine(fade(areaSource, 0f, timeOut, changePitch, newFade(areaSource)));
		StartCoroutine(fade(musicSource, 1f, timeOut, changePitch, newFade(musicSource)));
	}

	internal void PlayAtPos(AudioClip clip, float volume, Vector3 pos) {
		AudioSource.PlayClipAtPoint(clip, pos, volume);
	}

	internal int GetIndexToPlay(int count) {
		return Random.Range(0, count);
	}

	// Mutes or restores the music.
	internal void SetMusicOn(bool on) {
		musicOn = on;
		musicSource.volume = on ? 1f : 0f;
	}

	private AudioClip getClip(MusicEnum music) {
		foreach (MusicClip musicClip in MusicClips) {
			if (musicClip.ClipType == music) {
				return musicClip.Clip;
			}
		}
		return null;
	}

	private int newFade(AudioSource source) {
		int fadeNum = (fadeNums.ContainsKey(source) ? fadeNums[source] : 0) + 1;
		fadeNums[source] = fadeNum;
		return fadeNum;
	}

	private void setVolume(AudioSource source, float volume, bool changePitch) {
		source.volume = musicOn ? volume : 0f;
		source.pitch = changePitch ? 0.5f + volume / 2 : 1f;
	}

	private IEnumerator changeMusic(AudioClip clip, float timeOut, float timeIn, bool changePitch, bool loop, int fadeNum) {
		if (musicSource.isPlaying) {
			IEnumerator fadeOut = fade(musicSource, 0f, timeOut, changePitch, fadeNum);
			while (fadeOut.MoveNext()) {
				yield return fadeOut.Current;
			}
			if (fadeNums[musicSource] != fadeNum) {
				yield break;
			}
		}
		musicSource.clip = clip;
		musicSource.loop = loop;
		setVolume(musicSource, 0f, changePitch);
		musicSource.Play();
		IEnumerator fadeIn = fade(musicSource, 1f, timeIn, changePitch, fadeNum);
		while (fadeIn.MoveNext()) {
			yield return fadeIn.Current;
		}
	}

	// Moves the source's volume to the target over time, until a newer fade on that source starts.
	// Counted against Time.time, it ends in the frame that a WaitForSeconds of that time ends.
	private IEnumerator fade(AudioSource source, float to, float time, bool changePitch, int fadeNum) {
		float from = source.volume;
		float start = Time.time;
		while (Time.time < start + time) {
			if (fadeNums[source] != fadeNum) {
				yield break;
			}
			setVolume(source, Mathf.Lerp(from, to, (Time.time - start) / time), changePitch);
			yield return null;
		}
		if (fadeNums[source] == fadeNum) {
			setVolume(source, to, changePitch);
		}
	}
}
