/*
 * A pressure plate that adds the rigidbody mass of each collectable landing on it and fires when
 * the total reaches WeightNeededToActivate. When a collectable leaves, its mass is subtracted.
 */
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
		currentWeight -= weight;
		// Only a drop across the threshold untriggers. Example: with a threshold of 5 and a total
		// of 6, removing 3 untriggers; removing another 1 afterwards does not.
		if (currentWeight < WeightNeededToActivate && currentWeight + weight >= WeightNeededToActivate) {
			UnTriggerMe();
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		GameObject root = collision.gameObject.transform.root.gameObject;
		Collectable collectable = (Collectable)root.GetComponent(typeof(Collectable));
		if (collectable != null) {
			addWeight(root.rigidbody.mass);
			// The collectable is destroyed right after its weight is counted, so whether
			// OnCollisionExit ever subtracts it depends on that destroy.
			collectable.CallDestroy();
		}
	}
	
	void OnCollisionExit(Collision collision) {
		GameObject root = collision.gameObject.transform.root.gameObject;
		if (root.GetComponent(typeof(Collectable)) != null) {
			removeWeight(root.rigidbody.mass);
		}
	}
	
}
