/*
 * Provides a white-flash screen effect through a static instance. The effect toggles a flash
 * object on and off a given number of times. Calls made while a flash is running are ignored.
 * disableAllEffects stops the sequence and hides the object.
 */
using UnityEngine;
using System.Collections;

public class SimpleEffects : MonoBehaviour 
{
    public static SimpleEffects instance;
    
    public GameObject whiteFlashObject;
    
    public int defaultFlashCount = 1;
    public float defaultFlashDuration = 1;
    public float defaultFlashDelay = 1;
    
    private bool _alreadyFlashing;
    
    void Awake()
    {
        // The instance set by the most recent Awake is the one that other code reaches.
        instance = this;
    }
    
    void Start()
    {
        _alreadyFlashing = false;
    }
    
	/// <summary>
	/// A value of zero or below falls back to the matching default, so a delay of exactly 0 cannot
	/// be requested.
	/// </summary>
	public void whiteFlash(int count = 0, float duration = 0, float delay = 0)
    {
        if(_alreadyFlashing){
            return;
        }
        
        if(count <= 0){
            count = defaultFlashCount;
        }
        
        if(duration <= 0){
            duration = defaultFlashDuration;
        }
        
        if(delay <= 0){
            delay = defaultFlashDelay;
        }
        
        StartCoroutine(doFlash(count, duration, delay));
    }
    
    
    IEnumerator doFlash(int count, float duration, float delay)
    {
        _alreadyFlashing = true;
        
        for(int i = 0; i<count; i++)
        {
            NGUITools.SetActive(whiteFlashObject, true);
            
            yield return new WaitForSeconds(duration);
            
            NGUITools.SetActive(whiteFlashObject, false);
            
            // For example, count 3 gives on, off, delay, on, off, delay, on, off, which is two
            // delays for three flashes.
            if(i < count-1) //avoid delay after last flash
            {
                yield return new WaitForSeconds(delay);    
            }
        }
        
        _alreadyFlashing = false;
    }
    
    public void disableAllEffects()
    {
        StopAllCoroutines();
        
        // The object is hidden only when a sequence was interrupted; otherwise it is already off.
        if(_alreadyFlashing)
        {
            NGUITools.SetActive(whiteFlashObject, false);
            _alreadyFlashing = false;
        }
    }
}
