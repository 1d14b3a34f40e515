/*
 * Holds a shop item's value, purchase type and player-preference entry, all set by the constructor
 * and public fields.
 */
using UnityEngine;

public class ShopItemValues {

	//These are the current values of each item
	//should be accessible by the shopItems
	public int Value;
	public ShopItem.IAPType IAPType;
	public GameEnums.PlayerPrefEnum PlayerPref;

	public ShopItemValues(int value, ShopItem.IAPType iAPType, GameEnums.PlayerPrefEnum playerPref)
	{
		Value = value;
		IAPType = iAPType;
		PlayerPref = playerPref;
	}


}
