/*
 * Shows the pull-up tabs for gifting, challenges, leaderboards and achievements on the right edge,
 * but only while GameStateController.GetCrystal() is true. The tabs are listed and enabled in
 * Start, which also attaches UIDeactivated to UIDeactivatedEvent (RemoveUIEvent detaches it when
 * the controller is disabled or goes); UIDeactivated enables them again unless play was pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CrystalTabController : MonoBehaviour {

	IList<string> tabs = new List<string>();
	/// <summary>
	/// Set by DisableTabsOnPlay and cleared by the next UIDeactivated call, which skips re-enabling
	/// the tabs that one time.
	/// </summary>
	private bool playWasPressed;

	void Start () {
		Debug.Log("The tab controller is added to " + gameObject.name);
		// Add pull up UI tabs -(optional, by default, will show all tabs)
		tabs.Add("gifting");
		tabs.Add("challenges");
		tabs.Add("leaderboards");
		tabs.Add("achievements");
		
		CrystalUnityBasic.Instance.UIDeactivatedEvent += UIDeactivated;
		EnableTabs();
	}

	void UIDeactivated () {
		if (!playWasPressed) {
			EnableTabs();
		}
		else {
			playWasPressed = false;
		}
	}
	
	public void RemoveUIEvent(){
		CrystalUnityBasic.Instance.UIDeactivatedEvent -= UIDeactivated;
	}
	
	//Creates crystal pulltabs (this should be done in your main menu scene)		
	public void EnableTabs () {
   		// Enable the Crystal tags
		if(GameStateController.GetCrystal()){
			CrystalUnityBasic.Instance.ActivateCrystalPullTabOn(tabs, "right");
		}
	}	
	
	public void DisablePullTabs () {
	    // Hide the pulltab UI - (optional, only use if you wish to manually hide them at a later date)
	    CrystalUnityBasic.Instance.DeactivatePullTabUi();
	}
	
	public void DisableTabs () {
	
	}

	public void DisableTabsOnPlay(){
		playWasPressed = true;
		DisableTabs();
	}


	/// <summary>
	/// Disabling the component counts as pressing play and detaches it from Crystal. Any exception
	/// from those calls is logged and swallowed.
	/// </summary>
	public void OnDisable(){
		try{
			DisableTabsOnPlay();
			RemoveUIEvent();
		}
		catch{
			Debug.Log("Singleton Instantiation exception caught");
		}
	}
}
