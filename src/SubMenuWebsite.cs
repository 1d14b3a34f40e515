using UnityEngine;

public class SubMenuWebsite : MonoBehaviour {
	public void GotoWebsite() {
		Application.OpenURL("http://www.gamestudio.example");
	}
}
