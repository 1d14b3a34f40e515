/*
 * Plain data holder for one player's social state: account flags, friend counts, gift lists,
 * per-key counts of gifts left to send, alias, badge number and identifiers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CrystalPlayer {
	public bool isCrystaluser = false;
	public bool isFacebookUser = false;
	public bool isTwitterUser = false;
	public int numCrystalFriends = 0;
	public int numCrystalFriendsWithGame = 0;
	public IList<string> gifts;
	public IDictionary<string,int> giftsLeftToSend;
	public string alias;
	public int badgeNumber = 0;
	public IList<string> crystalfriendIds;
	public string crystalPlayerId;
}
