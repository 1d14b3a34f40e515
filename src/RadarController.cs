using UnityEngine;

public class RadarController : MonoBehaviour {
}
