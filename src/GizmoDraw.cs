/*
 * Draws the ControlPointGizmo icon at this object's position in the Scene view; Unity loads it
 * from Assets/Gizmos.
 */
using UnityEngine;

public class GizmoDraw : MonoBehaviour {
	
	private string gizmoTexturePos = "ControlPointGizmo.png";
		
	void OnDrawGizmos () {
		Gizmos.DrawIcon(gameObject.transform.position, gizmoTexturePos );
	}
}
