/*
 * Hides this object's renderer on device generations that the inspector flags mark as unsupported.
 * Awake reads the running generation once and tests it against each flag in turn. A flag set to
 * false disables rendering only when its generation matches the device, and every flag defaults to
 * true, so nothing is hidden unless a flag is cleared.
 */
using UnityEngine;

public class GenerationChecker : MonoBehaviour { 
    
    public bool ActiveOnIphone1 = true;
    public bool ActiveOnIphone3g = true;
    public bool ActiveOnIphone3gs = true;
    public bool ActiveOnIphone4 = true;
    public bool ActiveOnIpod1gen = true;
    public bool ActiveOnIpod2gen = true;
    public bool ActiveOnIpod3gen = true;
    public bool ActiveOnIpod4gen = true;
    public bool ActiveOnIpad1 = true;
    public bool Unknown = true;
    
    public void Awake() {
        iPhoneGeneration gen = iPhoneSettings.generation;
        checkExistence(ActiveOnIphone1, gen, iPhoneGeneration.iPhone);
        checkExistence(ActiveOnIphone3g, gen, iPhoneGeneration.iPhone3G);
        checkExistence(ActiveOnIphone3gs, gen, iPhoneGeneration.iPhone3GS);
        checkExistence(ActiveOnIphone4, gen, iPhoneGeneration.iPhone4);
        checkExistence(ActiveOnIpod1gen, gen, iPhoneGeneration.iPodTouch1Gen);
        checkExistence(ActiveOnIpod2gen, gen, iPhoneGeneration.iPodTouch2Gen);
        checkExistence(ActiveOnIpod3gen, gen, iPhoneGeneration.iPodTouch3Gen);
        checkExistence(ActiveOnIpod4gen, gen, iPhoneGeneration.iPodTouch4Gen);
        checkExistence(ActiveOnIpad1, gen, iPhoneGeneration.iPad1Gen);
        checkExistence(Unknown, gen, iPhoneGeneration.Unknown);
    }
    
    private void checkExistence(bool shouldWork, iPhoneGeneration actualGen, iPhoneGeneration genToCheck) {
        // Example: on an iPhone4 with ActiveOnIphone4 false, the renderer is disabled. The object
        // stays active and keeps colliding and running scripts; it only stops drawing.
        if (!shouldWork && actualGen == genToCheck) {
            this.renderer.enabled = false;
        }
    }
	
}
