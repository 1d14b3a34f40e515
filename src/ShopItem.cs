/*
 * A shop item. It names the in-app purchase types; superharry is the one the game grants.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {

	public enum IAPType {
		superharry
	}
}
