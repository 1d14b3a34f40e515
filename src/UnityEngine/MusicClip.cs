/*
 * Serializable pairing of a music enum value with its clip, plus a reverse lookup from clip to
 * enum.
 */
using System;
using UnityEngine;

namespace UnityEngine
{
	[Serializable]
	public class MusicClip {
		
		public MusicEnum ClipType;
		public AudioClip Clip;
		
		[HideInInspector]
		public float TimeToFadeIn;
		[HideInInspector]
		public float TimeToFadeOut;
		[HideInInspector]
		public bool ShouldChangePitch;


		
		/// <summary>
		/// Returns the type of the first entry whose clip matches, and throws when none does,
		/// including when the array is empty.
		/// </summary>
		internal static MusicEnum GetAudioEnum (AudioClip audioClip, MusicClip[] MusicClips)
		{
			foreach (MusicClip thisMusicClip in MusicClips) {
				if (thisMusicClip.Clip == audioClip) {
					return thisMusicClip.ClipType;
				}
			}
			throw new System.Exception("No matching audioclip could be found");
		}
	}
	
	
}
