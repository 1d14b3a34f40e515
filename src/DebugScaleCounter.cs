/*
 * Logs once, at Start, how many GameObjects exist. It then logs, per object name, how many have a
 * PackedSprite and a local scale other than one.
 */
using UnityEngine;
using System.Collections.Generic;


public class DebugScaleCounter : MonoBehaviour {

	public void Start () {
		GameObject[] objectList = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		Debug.Log(objectList.Length + " GameObjects exists");
		orderList(objectList);
	}
	
	private void orderList(GameObject[] objectList) {
		Dictionary<string, int> namesMap = new Dictionary<string, int>();
		for(int i = 0; i<objectList.Length; i++){
			
			
			if(objectList[i].transform.localScale != Vector3.one){
				// A name enters the map only if its first non-unit-scale object has a
				// PackedSprite. Later objects with that name are counted without that check.
				if(!namesMap.ContainsKey(objectList[i].name)) {
		        	if(objectList[i].GetComponent<PackedSprite>()){
						namesMap.Add(objectList[i].name, 1);
					}
				}
				else{
					namesMap[objectList[i].name]++;
				}
			}
		}
	
		
		foreach(KeyValuePair<string, int> pair in namesMap){
			Debug.Log("There is " + pair.Value + " elements of type: " + pair.Key + " with scale != 0");
		}		
	}
	
}
