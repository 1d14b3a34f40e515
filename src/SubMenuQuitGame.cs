/*
 * Closes the application when QuitGame is called; Application.Quit has no effect in the editor.
 */
using UnityEngine;

public class SubMenuQuitGame : MonoBehaviour {
	public void QuitGame() {
		Application.Quit();
	}
}
