/*
 * Marks a target that destroys itself when a collider carrying a Player enters its trigger. It
 * holds the RadarBlip that RadarController assigns.
 */
using UnityEngine;

public class TriggerTargetIndicator : MonoBehaviour {
	RadarBlip myRadarBlip;
	private RadarController myRadarController;
	public bool isDebugging = false;
	// Use this for initialization
	void Start () {
		myRadarController = SpawnController.ThisSpawnController.RadarControllerObject;
	}

	internal RadarBlip MyRadarBlip {
		get {
			return this.myRadarBlip;
		}
		set {
			myRadarBlip = value;
		}
	}

	/// <summary>
	/// Once destroyed, the indicator compares equal to null, which is how RadarController skips it
	/// when drawing blips.
	/// </summary>
	void OnTriggerEnter(Collider newCollider){
		if(newCollider.gameObject.GetComponent(typeof(Player)) != null){
			Destroy(gameObject);
		}
	}
	internal void DestroyMe(){
		Destroy(this.gameObject);
	}
}
