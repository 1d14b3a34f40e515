/*
 * Gives one object its own 3D AudioSource and plays clips on it by sound type, sending positional
 * one-shots and music fades to the shared AudioController. Awake adds the source and fills a
 * lookup from the inspector clips. Start fetches the controller from SpawnController and sets
 * linear rolloff between 1 and 40 units, so calls that reach the controller need Start to have
 * run.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameAudio : MonoBehaviour {

	
	public enum soundTypeEnum
	{
		TakeDamage = 1,
		DoDamage = 2,
		Collect = 3,
		Drag = 4,
		Loop = 5,
		ExtraLife =6,
		Achievement =7, 
		PlayerDie = 8,
		PlayerSpawn = 9,
		On = 10,
		Off =11
	}
    /// <summary>
    /// Created in Awake rather than assigned in the inspector; SoundArea reads and toggles it
    /// directly.
    /// </summary>
    internal AudioSource myAudioSource;
    private AudioController myAudioController;

	
	/// <summary>
	/// When false, Start disables the source after any initial loop has been requested, so nothing
	/// is heard until something enables it again.
	/// </summary>
	public bool IsInitiallyActive = true;
	
	public bool playInitialLoopAudio = false;
	
	//AudioClips 
	
	public AudioClip LoopAudio;
	public AudioClip TakeDmgAudio;
	public AudioClip DoDmgAudio;
	public AudioClip CollectAudio;
	public AudioClip[] CollectAudioArray;
	public AudioClip DragAudio;
	public AudioClip OnAudio;
	public AudioClip OffAudio;
	public AudioClip ExtraLifeAudio;
	public AudioClip AchievementAudio;
	public AudioClip PlayerDieAudio;
	public AudioClip PlayerSpawnAudio;
	
	public GameObject AudioParent;
	
	private int minAudioDistance3D = 1;
	private int maxAudioDistance3D = 40;

	private Dictionary<soundTypeEnum, AudioClip> audioDictionary = new Dictionary<soundTypeEnum, AudioClip>();
	
	void Awake(){
        this.initHashTable();
		myAudioSource = (AudioSource)this.gameObject.AddComponent (typeof(AudioSource));
		
	}
	
	void Start(){
		
		this.myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
		
        myAudioSource.minDistance = minAudioDistance3D;
        myAudioSource.maxDistance = maxAudioDistance3D;
		myAudioSource.rolloffMode = AudioRolloffMode.Linear;
		
		if(playInitialLoopAudio){
			this.PlayAudio (soundTypeEnum.Loop, true, false, Vector3.zero, false);
		}
		
		if(!IsInitiallyActive){
			myAudioSource.enabled = false;
		}
		
	}

    /// <summary>
    /// Copies the clip fields once in Awake. Every soundTypeEnum value gets a key, but its clip is
    /// null if that field was left empty. A second run would throw on the duplicate keys.
    /// </summary>
    private void initHashTable(){
        audioDictionary.Add(soundTypeEnum.TakeDamage, TakeDmgAudio);
        audioDictionary.Add(soundTypeEnum.DoDamage, DoDmgAudio);
        audioDictionary.Add(soundTypeEnum.Collect, CollectAudio );
        audioDictionary.Add(soundTypeEnum.Drag, DragAudio);
        audioDictionary.Add(soundTypeEnum.Loop, LoopAudio);
        audioDictionary.Add(soundTypeEnum.ExtraLife, ExtraLifeAudio);
        audioDictionary.Add(soundTypeEnum.Achievement, AchievementAudio);
        audioDictionary.Add(soundTypeEnum.PlayerDie, PlayerDieAudio);
        audioDictionary.Add(soundTypeEnum.PlayerSpawn, PlayerSpawnAudio);
        audioDictionary.Add(soundTypeEnum.On, OnAudio);
        audioDictionary.Add(soundTypeEnum.Off, OffAudio);
    }

    /// <summary>
    /// Non-standalone requests share this object's single source. Without shouldRestart, a new clip
    /// is ignored while anything plays; with it, the current clip is replaced. Standalone one-shots
    /// go to AudioController.PlayAtPos at playPos, and looping requests always use the object's own
    /// source.
    /// </summary>
    internal void PlayAudio(AudioClip audioClip, bool shouldLoop, bool shouldBeStandalone, Vector3 playPos, bool shouldRestart)
    {
        if (!shouldLoop)
        {

            if (!shouldBeStandalone)
            {
                if (!shouldRestart)
                {
                    if (!myAudioSource.isPlaying)
                    {
                        myAudioSource.loop = false;
                        myAudioSource.clip = audioClip;
                        myAudioSource.Play();
                    }
                }
                else
                {

                    myAudioSource.loop = false;
                    myAudioSource.clip = audioClip;
                    myAudioSource.Play();
                }
            }
            else
            {
                myAudioController.PlayAtPos(audioClip, 1f, playPos);
            }

        }
        else
        {
            //it's looping, okay!
            if (!shouldRestart)
            {
                if (!myAudioSource.isPlaying)
                {
                    this.myAudioSource.loop = true;
                    myAudioSource.clip = audioClip;
                    myAudioSource.Play();
                }
            }
            else
            {
                this.myAudioSource.loop = true;
                myAudioSource.clip = audioClip;
                myAudioSource.Play();
            }
        }

    }
	   
	/// <summary>
	/// Always draws from CollectAudioArray, takes the index from AudioController, and interrupts
	/// whatever the source is playing.
	/// </summary>
	internal void PlayRandom (soundTypeEnum soundType)
	{
		int indexToUse = myAudioController.GetIndexToPlay (CollectAudioArray.Length);
		myAudioSource.loop = false;
		myAudioSource.clip = CollectAudioArray[indexToUse];
		myAudioSource.Play ();
	}
	
	/// <summary>
	/// Follows the same rules as the clip overload after looking up the clip by type, except that a
	/// looping standalone request plays nothing. For example, Checkpoint's Collect calls pass
	/// shouldRestart false, so a second call during the first clip is dropped.
	/// </summary>
	internal void PlayAudio (soundTypeEnum soundType, bool shouldLoop, bool shouldBeStandalone, Vector3 playPos, bool shouldRestart) {

		
        AudioClip audioClip = audioDictionary[soundType];
		
		if(!shouldLoop){
			
			if(!shouldBeStandalone){
				if(!shouldRestart){
					if(!myAudioSource.isPlaying){
						myAudioSource.loop = false;
						myAudioSource.clip = audioClip;
						myAudioSource.Play ();
					}	
				}
				else{
					myAudioSource.loop = false;
					myAudioSource.clip = audioClip;
					myAudioSource.Play ();
				}
			}
			else{
				myAudioController.PlayAtPos (audioClip, 1, playPos );
			}
			
			
		}
		else{
			//it's looping, okay!
			if(!shouldBeStandalone){
				if(!shouldRestart){
					if(!myAudioSource.isPlaying){
						this.myAudioSource.loop =  true;
						myAudioSource.clip = audioClip;
						myAudioSource.Play ();
					}	
				}
				else{
					this.myAudioSource.loop =  true;
					myAudioSource.clip = audioClip;
					myAudioSource.Play ();
				}
			}
		}
		
	}
	
	/// <summary>
	/// Only clears looping, so the current clip plays to its end before stopping;
	/// StopAndInterruptAudio cuts it off at once.
	/// </summary>
	internal void StopAudio(){
		myAudioSource.loop =  false;
		
	}
	
	internal void StopAndInterruptAudio(){
		myAudioSource.Stop ();
	}
	
	/// <summary>
	/// Hands this object's own source to the controller for the fade, which is why SoundArea
	/// enables that source first.
	/// </summary>
	internal void FadeInSound (MusicEnum Sound, float _timeOut, float _timeIn, bool _shouldChangePitch, bool _shouldLoop)
	{
		this.myAudioController.StartSoundArea (Sound, _timeOut, _timeIn, _shouldChangePitch, this.myAudioSource, _shouldLoop);
	}

    internal void FadeOutSound(float FadeOutTime, bool ShouldChangePitch)
    {
        this.myAudioController.StopSoundArea(FadeOutTime, ShouldChangePitch, gameObject);
    }

    /// <summary>
    /// Unlike FadeInSound, this passes no AudioSource to the controller.
    /// </summary>
    internal void ChangeMusic(MusicEnum _musicEnum, float _timeOut, float _timeIn, bool _shouldChangePitch, bool _shouldLoop)
    {
        this.myAudioController.FadeinAudio(_musicEnum, _timeOut, _timeIn, _shouldChangePitch, _shouldLoop);
    }
}

/// <summary>
/// Serializable so instances can be edited as fields in the inspector.
/// </summary>
[Serializable]
public class MoveAudioClip {
		
	[Serializable]
	public enum AudioEnum
	{
		AudioAtPos1 = 1,
		AudioAtPos2 = 2,
		AudioNotice =3
	}
	
	public bool isActive;
	public AudioEnum Audio;
	public AudioClip myAudioClip;
}
