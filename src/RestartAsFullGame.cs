/*
 * Destroys every loaded game object except its own and any whose name contains EZAnimator or
 * SpriteAnimationPump, then loads the Preloader scene by its enum name.
 */
using UnityEngine;

/// <summary>
/// This script is found in the our Preloader and is used for demo purposes.
/// If the player gets the full version of the game, we need to reload all the 
/// level to start the game
/// </summary>

public class RestartAsFullGame : MonoBehaviour 
{
	void Start()
	{
		GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject CurrentObject in allObjects)
		{
			if(CurrentObject != gameObject){
				// These are substring matches, so any name merely including these words survives.
				if(!CurrentObject.name.Contains("EZAnimator")){
					if(!CurrentObject.name.Contains("SpriteAnimationPump")){
						Debug.Log ("I DESTROY " + CurrentObject.name);
						Destroy(CurrentObject);
					}
				}
			}
		}

		Application.LoadLevel (GameEnums.LevelEnum.Preloader.ToString());
	}

}
