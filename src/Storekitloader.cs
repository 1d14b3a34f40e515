/*
 * In Awake, instantiates the StoreKitAndroid object when no IABAndroidManager is found in the
 * scene.
 */
using UnityEngine;

public class Storekitloader : MonoBehaviour {
	public Object StoreKitAndroid;
	public Object StoreKitIOS;

	// Use this for initialization
	void Awake () {
		if(FindObjectOfType(typeof(IABAndroidManager)) == null){
			Instantiate(StoreKitAndroid);
			Debug.Log("StoreKitAndroid Instantiated");
		}
	}
}
