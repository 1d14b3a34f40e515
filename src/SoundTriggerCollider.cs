/*
 * Wakes objects as they enter this trigger and puts them back to sleep when they leave. It enables
 * or disables the AudioSources under a GameAudio's AudioParent, starts or stops a ParticleEmitter,
 * and plays or stops sprite animations on breadcrumbs, enemies and wind. Each kind of component is
 * checked separately, so one collider can match several.
 */
using UnityEngine;

public class SoundTriggerCollider: MonoBehaviour {
	
	void OnTriggerEnter (Collider newCollider) {
		
			
		//GameAudio check
		GameAudio objAudio = (GameAudio)newCollider.GetComponent(typeof(GameAudio));
		if(objAudio != null){

			GameObject objToTurnAudioOn = objAudio.AudioParent;
			// Includes AudioParent itself as well as its children, so every source in that subtree
			// is switched, not just the GameAudio's own.
			Component[] audioTypes = objToTurnAudioOn.GetComponentsInChildren(typeof(AudioSource));
			
			foreach(Component thisAudio in audioTypes){
				AudioSource thisAudioSource = thisAudio as AudioSource;
				thisAudioSource.enabled = true;
			}			
		}
		
		//ParticleCheck
		ParticleEmitter objEmitter = (ParticleEmitter)newCollider.GetComponent(typeof(ParticleEmitter));

		
		if(objEmitter != null){
			// Sets isTrigger on the collider that entered; the exit handler sets it back to false.
			newCollider.isTrigger = true;//should on the same main object
			
			if(!objEmitter.emit){
				objEmitter.emit = true;
			}
		}
		
		//atomatic breadcrumb check
		ConsumableBreadcrumb objCBreadcrumb = (ConsumableBreadcrumb)newCollider.GetComponent(typeof(ConsumableBreadcrumb));

		// PlayAnims
		if(objCBreadcrumb != null){
			PackedSprite spr = (PackedSprite)objCBreadcrumb.GetComponent(typeof(PackedSprite));
			spr.PlayAnim (0);
			newCollider.isTrigger = true; //should be on the same gameobject
		}
		
		//Enemies!
		Component[] enemy = newCollider.GetComponentsInChildren(typeof(EnemyObject));
		
		
		if(enemy.Length > 0){
			Component[] sprites = newCollider.GetComponentsInChildren(typeof(PackedSprite));
			
			foreach(Component thisAnimation in sprites){
				PackedSprite spr = thisAnimation as PackedSprite;
				
				// Sprites with no textureAnimations are skipped, so PlayAnim(0) has an animation
				// to start.
				if(spr.textureAnimations.Length > 0){
					spr.PlayAnim (0);
				}
			}
		}	

		Wind wind = (Wind)newCollider.GetComponent(typeof(Wind));

		if(wind !=null ){
			PackedSprite spr = (PackedSprite)wind.GetComponent(typeof(PackedSprite));
			spr.PlayAnim (0);
			newCollider.isTrigger = true;
		}
	}
	
	void OnTriggerExit (Collider newCollider) {
		
		//StopAudio
				
		GameAudio objAudio = (GameAudio)newCollider.GetComponent(typeof(GameAudio));

		if(objAudio != null ){
			GameObject objToTurnAudioOn = objAudio.AudioParent;
			
			Component[] audioTypes = objToTurnAudioOn.GetComponentsInChildren(typeof(AudioSource));


			foreach(Component thisAudio in audioTypes){
				AudioSource thisAudioSource = thisAudio as AudioSource;
				thisAudioSource.enabled = false;
			}
			
			
		}
		
		//ParticleCheck
		ParticleEmitter objEmitter = (ParticleEmitter)newCollider.GetComponent(typeof(ParticleEmitter));

		
		if(objEmitter != null ){
			newCollider.isTrigger = false; //should be on the same go
			objEmitter.emit = false;
		}
		
		//atomatic breadcrumb check
		ConsumableBreadcrumb objCBreadcrumb = (ConsumableBreadcrumb)newCollider.GetComponent(typeof(ConsumableBreadcrumb));
		
		
		// PlayAnims
		if(objCBreadcrumb != null){
			PackedSprite spr = (PackedSprite)objCBreadcrumb.GetComponent(typeof(PackedSprite));
			spr.StopAnim ();
			newCollider.isTrigger = false; //should be on the same go
		}
		
		//Enemies!
		Component[] enemy = newCollider.GetComponentsInChildren(typeof(EnemyObject));
		
		
		if(enemy.Length > 0){
			Component[] sprites = newCollider.GetComponentsInChildren(typeof(PackedSprite));
			
			foreach(Component thisAnimation in sprites){
				PackedSprite spr = thisAnimation as PackedSprite;
				
				// On exit, only sprites that are currently animating are stopped.
				if(spr.IsAnimating()){
					spr.StopAnim ();
				}
			}
		}	
		
		Wind wind = (Wind)newCollider.GetComponent(typeof(Wind));
		
		if(wind !=null){
			PackedSprite spr = (PackedSprite)wind.GetComponent(typeof(PackedSprite));
			spr.StopAnim ();
			newCollider.isTrigger = false;
		}
				
	}
}
