using UnityEngine;

public class SubMenuVideo : MonoBehaviour {
	public void PlayYoutubeVideo() {
		Application.OpenURL("http://www.youtube.com/watch?v=VIDEO_ID");
	}
}
