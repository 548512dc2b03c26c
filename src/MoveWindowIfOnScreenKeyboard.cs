/*
 * Moves the window to a set local position while the on-screen keyboard is visible, and back to
 * the position it had at Awake once the keyboard closes.
 */
using UnityEngine;

public class MoveWindowIfOnScreenKeyboard : MonoBehaviour {
    private bool _keybVisible;
    private Vector3 _original;
    private Transform myTransform;
    
    public Vector3 position;
    
    void Awake()
    {
        myTransform = this.gameObject.transform;
        _keybVisible = false;
        _original = myTransform.localPosition;
    }
    
    void FixedUpdate()
    {
        // The window moves only when the keyboard's visibility changes, so a position set
        // elsewhere is not overwritten on every physics step.
        if(_keybVisible != TouchScreenKeyboard.visible)
        {
            _keybVisible = TouchScreenKeyboard.visible;
            
            if(_keybVisible)
            {
                myTransform.localPosition = position;
            } else {
                myTransform.localPosition = _original;
            }
        }
    }
}
