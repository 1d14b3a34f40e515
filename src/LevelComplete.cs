/*
 * Starts the level-won sequence the first time any collider enters the trigger. It hands its
 * target transform, animation time and itself to the scene's ScoreController, and exposes calls to
 * remove the cage and play its sound.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour {


	private bool hasBeenTriggered = false;
	public Transform LevelCompleteGoTo;

	public int ZoomValue = 12;
	public int AnimTime;
	public PackedSprite PrisonerSprite;
	public PackedSprite Cage;

	public ParticleEmitter Particles;
	public ParticleEmitter Particles2;

	ScoreController myScoreController;
	public GameAudio MyGameAudio;

	// Use this for initialization
	void Start () {
		// The ScoreController must be set on SpawnController before this Start runs.
		myScoreController = SpawnController.ThisSpawnController.ScoreControllerObject;

	}

	void OnTriggerEnter(Collider colliderObject){
		// No collider filter is applied, and the flag makes every entry after the first one do
		// nothing.
		if (!hasBeenTriggered)
		{
        	myScoreController.GameOverWon(LevelCompleteGoTo, AnimTime,this);
		}
		hasBeenTriggered = true;
	}

	internal void DestroyCage ()
	{
		// Destroys the whole cage GameObject, not just its sprite.
		Destroy(Cage.gameObject);
	}

	internal void PlayCageDestroySound ()
	{
		MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.TakeDamage,false,false,Vector3.zero,false); 
	}
}
