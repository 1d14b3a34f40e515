/*
 * Registers this checkpoint with the shared CheckpointController when the player touches its
 * trigger, tops up the player's shield, and plays the activation effects the first time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Checkpoint : MonoBehaviour {
	
	private Vector3 spawnPos;
	public Transform SpawnPosObject;
	private CheckpointController myCheckpointController;
	
	private bool HasBeenActivated = false;
	
	public PackedSprite Flower01;
	public PackedSprite Flower02;
	public ParticleEmitter particleStars;
	
	public GameAudio myGameAudio;
	
		
	public Transform SpawnStart;
	public Transform SpawnEnd;
	public bool AlwaysTrigger;
	
	void Awake () {
	
		particleStars.enabled = false;
	
	}
		
		
	// Use this for initialization
	void Start () {
		this.myCheckpointController = SpawnController.ThisSpawnController.CheckpointControllerObject;
		// Read once, so moving SpawnPosObject after Start does not change SpawnPos.
		this.spawnPos = this.SpawnPosObject.position;
	}
			
	public Vector3 SpawnPos{
		get { return this.spawnPos;}
	}
	
	void OnTriggerEnter( Collider newCollider){
			
		Player myPlayer = (Player)newCollider.GetComponent(typeof(Player));
		
		if(myPlayer != null){
			
			if(!myPlayer.HasFullShield){
				
				myPlayer.EnterCheckpoint ();
				myPlayer.AddShield();
				myGameAudio.PlayAudio(GameAudio.soundTypeEnum.Collect, false, false,  transform.position, false);
				
				
			}
			// The three checks are independent. A first touch without a full shield calls
			// EnterCheckpoint twice and requests Collect twice, and the second request is dropped
			// while the first still plays because it does not restart.
			if(!HasBeenActivated ){
				
				myGameAudio.PlayAudio(GameAudio.soundTypeEnum.Collect, false, false, transform.position, false);
				myPlayer.EnterCheckpoint ();

				this.particleStars.enabled = true;
				
				this.Flower01.PlayAnim (0);
				this.myCheckpointController.SetLastCheckpoint (this);
				HasBeenActivated = true;
			
				this.Flower02.PlayAnim (0);
				
			}
			
			// Re-registers on every touch, so this becomes the last checkpoint again even after a
			// later one was used.
			if(AlwaysTrigger){
				this.myCheckpointController.SetLastCheckpoint (this);
				myPlayer.EnterCheckpoint ();
			}
			
		}
	}
	
	IEnumerator<WaitForSeconds> Boom(){
		
		yield return new WaitForSeconds(1);
			
	} 
}
