using UnityEngine;

public class Consumable : MonoBehaviour {
  private SpawnController thisSpawnController;
  protected ScoreController myScoreController;
  private GameAudio myGameAudio;
  protected Player myPlayer;
  private GameObject myPlayerObject;

  private bool isActive = false;
  private float distToPlayer;
  private Transform thisTransform;
  private LayerMask thisLayerMask;

  void Awake() {
    myGameAudio = (GameAudio)gameObject.GetComponent(typeof(GameAudio));
  }
	// Use this for initialization
	void Start () {
    thisSpawnController = SpawnController.ThisSpawnController;
    myScoreController = thisSpawnController.ScoreControllerObject;
    myPlayer = thisSpawnController.PlayerObject;
    myPlayerObject = myPlayer.gameObject;
    thisTransform = gameObject.transform;
    //This variable is created for a raycast, allows us to only compare the LayerMasks of walls
    thisLayerMask.value = ~(1 << LayerMask.NameToLayer(GameEnums.LayerEnum.Player.ToString()) |
                          1 << LayerMask.NameToLayer(GameEnums.LayerEnum.PlayerInvulnerable.ToString())|
                          1 << LayerMask.NameToLayer(GameEnums.LayerEnum.AudioTrigger.ToString()) |
                          1 << LayerMask.NameToLayer(GameEnums.LayerEnum.Triggers.ToString()) |
                          1 << LayerMask.NameToLayer(GameEnums.LayerEnum.PlayerTrigger.ToString()) |
                          1 << LayerMask.NameToLayer(GameEnums.LayerEnum.Consumable.ToString()) |
                          1 << LayerMask.NameToLayer(GameEnums.LayerEnum.Collectables.ToString()) |
                          1 << LayerMask.NameToLayer(GameEnums.LayerEnum.NoCollision.ToString()));
  }

  void OnTriggerEnter(Collider colliderObject) {
    isActive = true;
    if(colliderObject.gameObject == myPlayerObject) {
      myGameAudio.PlayRandom(GameAudio.soundTypeEnum.Collect);
      pickUp();
    }
  }

  void OnTriggerExit(Collider colliderObject) {
    isActive = false;
  }

  //In fixed update, we cast a ray out to the player, to make certain there are no walls blocking it, if there are not
  //we will magnetize towards the player
  void FixedUpdate() {
    if(isActive && myPlayer.IsMagnetic) {
      distToPlayer = Vector2.Distance(thisTransform.position, myPlayerObject.transform.position);
      Ray objectRay = new Ray(thisTransform.position, myPlayerObject.transform.position - thisTransform.position);
      //If the player is within range and their isn't a wall inbetween me and the player, move towards it
      if(distToPlayer < 15 && !Physics.Raycast(objectRay, distToPlayer, thisLayerMask)) {
        gameObject.transform.position = Vector2.MoveTowards(thisTransform.position, myPlayerObject.transform.position, .5f);
      }
    }
  }

  //Overridden by children, polymorphism.
  protected virtual void pickUp() {

  }
}
