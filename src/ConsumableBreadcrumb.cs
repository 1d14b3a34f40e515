using UnityEngine;

public class ConsumableBreadcrumb : Consumable {
  //Inspector assign variables
  public ParticleEmitter flies;

  //Variables
  private int point = 1;

  protected override void pickUp() {
    myScoreController.ConsumableCollected(point);
    destroyMe();
  }

  //Simply makes it so that it is invisble, and that it shuts off that collider
  private void destroyMe() {
    Object.Destroy(gameObject.collider);
    Object.Destroy(gameObject, .5f);
    renderer.enabled = false;
  }

}
