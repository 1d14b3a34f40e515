/*
 * Applies editor-only test switches at Start: iPad zoom, the SuperHarry flag and a keyboard input
 * override. It runs only in the macOS or Windows editor. Any exception, such as a missing Player,
 * is swallowed, and the remaining switches are skipped.
 */
using UnityEngine;

public class DeveloperHelper : MonoBehaviour {
	
	public bool ShouldZoomLikeIPad;
	public bool ShouldBeSuperHarry;
	
	public bool KeyboardShouldOverride = true;
	
	private void Start () {
		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor){
			try{
				Player playerObject = FindObjectOfType(typeof(Player)) as Player;
				if(ShouldZoomLikeIPad){
					playerObject.SetIpadZoom();
				}
				
				playerObject.SetSuperHarry(ShouldBeSuperHarry);
				
				if(KeyboardShouldOverride){
					InputMetaController inputMetaController = FindObjectOfType(typeof(InputMetaController)) as InputMetaController;
					inputMetaController.OverrideKeyboard();
				}
			}catch(System.Exception){
			}
		}
	}
}
