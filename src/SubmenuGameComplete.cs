/*
 * On Awake, hides this screen unless GetPPDSinglePayment is true and the SuperHarry state is not
 * yet set. When the screen stays, it records the superharry IAP state as 1 through SetIAPState.
 */
using UnityEngine;

public class SubmenuGameComplete : MonoBehaviour {

	private void Awake () {
		if(!GameStateController.GetPPDSinglePayment()){
			gameObject.SetActiveRecursively(false);			
		}
		else{
			GameStateController gameStateController = FindObjectOfType(typeof(GameStateController)) as GameStateController;

			if(gameStateController.GetSuperHarryState()){
				gameObject.SetActiveRecursively(false);
			}
			else{
				GameStateController.SetIAPState(
					1,
					ShopItem.IAPType.superharry,
					GameEnums.PlayerPrefEnum.SuperHarry
				);
			}
		}
	}
}
