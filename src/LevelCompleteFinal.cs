/*
 * Starts the final level-won sequence on the first collider that enters the trigger. It passes its
 * target, animation time and itself to the scene's ScoreController, and holds several prisoner
 * sprites instead of one.
 */
using UnityEngine;

public class LevelCompleteFinal : MonoBehaviour {


	private bool hasBeenTriggered = false;
	public Transform LevelCompleteGoTo;

	public int ZoomValue = 12;
	public int AnimTime;
	public PackedSprite[] PrisonerSprites;
	

	public ParticleEmitter Particles;
	public ParticleEmitter Particles2;

	ScoreController myScoreController;
	public GameAudio MyGameAudio;

	// Use this for initialization
	void Start () {
		myScoreController = SpawnController.ThisSpawnController.ScoreControllerObject;

	}

	void OnTriggerEnter(Collider colliderObject){
		// Later entries, from any collider, are ignored once the flag is set.
		if (!hasBeenTriggered)
		{
        	myScoreController.GameOverWon(LevelCompleteGoTo, AnimTime,this);
		}
		hasBeenTriggered = true;
	}

	internal void DestroyCage ()
	{

	}

	internal void PlayCageDestroySound ()
	{
		// Reuses the TakeDamage sound as the cage-break sound.
		MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.TakeDamage,false,false,Vector3.zero,false); 

	}
}
