/*
 * Wind is an empty MonoBehaviour that declares no fields or methods.
 */
using UnityEngine;

public class Wind : MonoBehaviour {
}
