/*
 * Chooses the UILocalize key that matches the player's input method each time the object is
 * enabled, then relocalizes the label. It checks the special gamepad build first and falls back to
 * the device type.
 */
using UnityEngine;

[RequireComponent(typeof(UILocalize))]
public class SetLocalizationKeyByInputType : MonoBehaviour {
    
    private UILocalize localizeScript;
    
    public string keyboardKey;
    public string joypadKey;
    public string touchKey;
    public string samsungKey;
    
    private string currKey;
    
    public bool samsungOnlyIfControllerConnected = true;
	void Awake()
    {
        localizeScript = this.gameObject.GetComponent<UILocalize>();
    }

    void OnEnable()
    {
        // The gamepad build uses its own key when the flag is off, or when at least one joystick
        // name is reported.
        if(CrossLevelVariables.instance.buildType == CrossLevelVariables.specialBuildType.samsungGamepad && (!samsungOnlyIfControllerConnected || Input.GetJoystickNames().Length > 0))
        {
            currKey = samsungKey;
        }
        else
        {
            // Handheld devices get the touch key. Desktops get the joypad key when a joystick is
            // reported and the keyboard key otherwise.
            switch(SystemInfo.deviceType) 
            {
            case DeviceType.Handheld:
                currKey = touchKey;
                break;
                
            case DeviceType.Desktop:
                if(Input.GetJoystickNames().Length > 0)
                {
                    currKey = joypadKey; 
                } else {
                    currKey = keyboardKey;
                }
                break;
                
            // Consoles and unknown device types get the joypad key.
            default:
                currKey = joypadKey; 
                break;
            }
        }
        
        localizeScript.key = currKey;
        localizeScript.Localize();    
    }
}
