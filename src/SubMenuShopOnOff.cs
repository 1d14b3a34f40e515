/*
 * On Awake, deactivates this object and the shop container with all their children, so the shop
 * starts hidden.
 */
using UnityEngine;

public class SubMenuShopOnOff : MonoBehaviour {


	public GameObject ShopContainer;

	private void Awake () {
		gameObject.SetActiveRecursively(false);
		
		ShopContainer.SetActiveRecursively(false);
	}
}
