/*
 * Opens a fixed web address through Application.OpenURL when GotoStore is called.
 */
using UnityEngine;

public class SubMenuGetFullVersion : MonoBehaviour {
	public void GotoStore() {
		Application.OpenURL("http://www.gamestudio.example");
	}
}
