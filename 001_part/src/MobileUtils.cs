/*
 * Reports which device class the game runs on, as iPad, iPhone, Android or unknown. A non-empty
 * override string on a MobileUtils in the scene wins. Otherwise the platform identifies Android,
 * and iPhoneSettings.generation identifies iOS devices.
 */
using UnityEngine;

public class MobileUtils : MonoBehaviour {
    
    public string overrideDeviceName;

    public static string DeviceName () {
        
        // A MobileUtils in the scene with a non-empty override takes precedence over hardware
        // detection.
        MobileUtils utils = (MobileUtils)FindObjectOfType(typeof(MobileUtils));
        if (utils != null && !string.IsNullOrEmpty(utils.overrideDeviceName)) {
            return utils.overrideDeviceName;
        }
        
        if (Application.platform == RuntimePlatform.Android) {
            return "Android";
        }
        
        // Only first- and second-generation iPads match; any generation not listed here or below
        // ends as unknown, with an error log.
        if (iPhoneSettings.generation == iPhoneGeneration.iPad1Gen || iPhoneSettings.generation == iPhoneGeneration.iPad2Gen) {
            return "iPad";
        }
        
        if (iPhoneSettings.generation == iPhoneGeneration.iPhone || iPhoneSettings.generation == iPhoneGeneration.iPhone3G || iPhoneSettings.generation == iPhoneGeneration.iPhone3GS || iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen || iPhoneSettings.generation == iPhoneGeneration.iPodTouch2Gen || iPhoneSettings.generation == iPhoneGeneration.iPodTouch3Gen || iPhoneSettings.generation == iPhoneGeneration.iPodTouch4Gen) {
            return "iPhone";
        }
        
        Debug.LogError("Unknown device");
        return "unknown";
    }
}
