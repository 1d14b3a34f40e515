// Stand-in for the Prime31 in-app billing manager (not its code). Billing answers unpaid:
// nothing here ever buys anything.
using UnityEngine;

public class IABAndroidManager : MonoBehaviour {
}
