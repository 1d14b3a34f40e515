/*
 * Gives each TriggerTargetIndicator in the scene a RadarBlip in Start and, in OnGUI, draws
 * BlipTexture for each indicator still there whose blip should be drawn (it is off screen).
 */
using UnityEngine;

public class RadarController : MonoBehaviour {

	public Camera RadarCamera;
	public Texture2D BlipTexture;
	public int CameraBoundDecrease;

	private TriggerTargetIndicator[] indicators;

	void Awake() {
		SpawnController.ThisSpawnController.Register(this);
	}

	void Start() {
		float height = RadarCamera.orthographicSize * 2;
		Vector2 cameraBoundSize = new Vector2(height * RadarCamera.aspect, height);
		indicators = FindObjectsOfType(typeof(TriggerTargetIndicator)) as TriggerTargetIndicator[];
		foreach (TriggerTargetIndicator indicator in indicators) {
			indicator.MyRadarBlip = new RadarBlip(indicator.transform.position, cameraBoundSize, CameraBoundDecrease, RadarCamera);
		}
	}

	void OnGUI() {
		Vector3 playerPos = SpawnController.ThisSpawnController.PlayerObject.transform.position;
		foreach (TriggerTargetIndicator indicator in indicators) {
			if (indicator != null && indicator.MyRadarBlip != null) {
				bool shouldBeDrawn;
				Rect drawRect = indicator.MyRadarBlip.GetDrawRect(playerPos, out shouldBeDrawn);
				if (shouldBeDrawn) {
					GUI.DrawTexture(drawRect, BlipTexture);
				}
			}
		}
	}
}
