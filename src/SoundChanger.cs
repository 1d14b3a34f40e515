/*
 * Switches the music through AudioController when anything enters its trigger, and can also start
 * that music at Start.
 */
using UnityEngine;

public class SoundChanger : MonoBehaviour {
	
	private AudioController myAudioController;
	public MusicEnum Music;
	public float FadeOutTime;
	public float FadeInTime;
	public bool ShouldChangePitch;
	public bool ShouldLoop = true;
	public bool ShouldInitiallyPlay = false;
	
	void Start(){
		this.myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
        
        
		if(this.ShouldInitiallyPlay){
			myAudioController.FadeinAudio(Music, FadeOutTime, FadeInTime, ShouldChangePitch, ShouldLoop);
		}
	}
	
	/// <summary>
	/// Any collider triggers the change, not only the player.
	/// </summary>
	void OnTriggerEnter (Collider colliderObject) {
		
		myAudioController.FadeinAudio(Music, FadeOutTime, FadeInTime, ShouldChangePitch, ShouldLoop);
		
	}
}
