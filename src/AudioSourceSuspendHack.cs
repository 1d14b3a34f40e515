/*
 * Stops every AudioSource in the scene when the application pauses, and replays the ones that had
 * progressed when it resumes.
 */
using UnityEngine;

public class AudioSourceSuspendHack : MonoBehaviour {
	private class AudioSourceInfo {
		public AudioSource audioSource;
		public float time;
		public bool wasPlaying ;
	}

	private AudioSourceInfo[] sourcesToBeResumed;
	
	private void OnApplicationPause(bool pause) {
				if (pause) {
						AudioSource[] sources = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
						if (sources != null && sources.Length > 0) {
								sourcesToBeResumed = new AudioSourceInfo[sources.Length];
                
								for (int i = 0; i < sourcesToBeResumed.Length; ++i) {
										sourcesToBeResumed [i] = new AudioSourceInfo ();
										sourcesToBeResumed [i].audioSource = sources [i];
										// The position is captured before Stop. Any source with
										// time above zero counts as playing, including one that
										// was only paused partway through a clip.
										sourcesToBeResumed [i].time = sources [i].time;
										if (sources [i].time > 0.0f) {
												sourcesToBeResumed [i].wasPlaying = true;
										} else {
												sourcesToBeResumed [i].wasPlaying = false;
										}
										sources [i].Stop ();
								}
						} else {
								sourcesToBeResumed = null;
						}
				} else {
            
						// A resume with no snapshot, such as when no sources existed at pause,
						// does nothing.
						if (sourcesToBeResumed != null && sourcesToBeResumed.Length > 0) {
                
								foreach (AudioSourceInfo info in sourcesToBeResumed) {
										if (info.wasPlaying) {
												// Restores the saved position so playback continues
												// from where it was stopped.
												info.audioSource.time = info.time;
												info.audioSource.Play ();
										}
								}
				
						}
				}
		}
}
