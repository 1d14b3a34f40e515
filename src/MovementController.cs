/*
 * A MonoBehaviour with no fields or methods, so it adds no behaviour to its object.
 */
using UnityEngine;

public class MovementController : MonoBehaviour
{
}
