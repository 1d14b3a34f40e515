/*
 * Fades an area sound on a GameAudio in while the player is inside this trigger, and out when the
 * player leaves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundArea : MonoBehaviour {
	
	public GameAudio myGameAudio;
	public MusicEnum Sound;
	public float FadeOutTime;
	public float FadeInTime;
	public bool ShouldChangePitch;
	public bool ShouldLoop = true;

	private GameObject PlayerObject;
	
	
	void Start(){
		// Looked up once at Start; only this player's object counts in the trigger callbacks.
		Player returnObj = FindObjectOfType(typeof(Player)) as Player;
		PlayerObject =  returnObj.gameObject;
	}
	
	void OnTriggerEnter (Collider colliderObject) {
		if(colliderObject.gameObject == PlayerObject){
			myGameAudio.myAudioSource.enabled = true;
			myGameAudio.FadeInSound (Sound, FadeOutTime, FadeInTime, ShouldChangePitch, ShouldLoop);
		}
	}
	
	void OnTriggerExit (Collider colliderObject) {
		if(colliderObject.gameObject == PlayerObject){
			myGameAudio.FadeOutSound (FadeOutTime, ShouldChangePitch);
            StartCoroutine(WaitCheckAndStopAudio(this.FadeOutTime));
		}
	}

    private IEnumerator<WaitForSeconds> WaitCheckAndStopAudio(float FadeOutTime)
    {
        yield return new WaitForSeconds(FadeOutTime);

		// Disables the source only if the fade has reached silence by the time FadeOutTime
		// elapses. If the player re-entered and the volume rose above 0, the source stays on.
		if(myGameAudio.myAudioSource.volume == 0){
			myGameAudio.myAudioSource.enabled = false;
		}
    }
}
