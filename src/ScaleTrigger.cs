using UnityEngine;

public class ScaleTrigger : Trigger {
	public int WeightNeededToActivate;
	
	private float currentWeight;
	
	void Awake() {
	}
	
	private void addWeight(float weight) {
		currentWeight += weight;
		if (currentWeight >= WeightNeededToActivate) {
			TriggerMe();
		}
	}
	
	private void removeWeight(float weight) {
		currentWeight += -weight;
		if (currentWeight == WeightNeededToActivate-1) {
			UnTriggerMe();
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		GameObject root = collision.gameObject.transform.root.gameObject;
		Collectable thisType = (Collectable)root.GetComponent(typeof(Collectable));
		if (thisType != null) {
			addWeight(root.rigidbody.mass);
			thisType.CallDestroy();
		}
	}
	
	void OnCollisionExit(Collision collision) {
		if (collision.collider.gameObject.GetComponent(typeof(Collectable)) != null) {
			removeWeight(collision.collider.rigidbody.mass);
		}
	}
	
}
