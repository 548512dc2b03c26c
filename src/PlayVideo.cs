/*
 * Plays a numbered sequence of textures from Resources as a video on a GUITexture, fitted to the
 * screen, and starts an audio clip on the first frame. Play returns the total duration so the
 * caller can wait for it. Stop halts playback and audio. isPlaying turns false when the last frame
 * finishes or when Stop is called.
 */
using UnityEngine;
using System.Collections;

public class PlayVideo : MonoBehaviour {
	private GUITexture guit;
	private AudioSource myAudio;
    public AudioClip sound;
	public float frameRate = 24;
	public int numOfFrames = 120;
    public string baseFileName = "prisatra/frames/prisatra_logo";
	private float waitTime;
    public int width = 1024;
    public int height = 768;
    
    private string _frameName;
    private Texture _frame;
    private Texture _oldFrame;
    
	// Use this for initialization
	void Awake () {
		guit = transform.GetComponent<GUITexture>();
		myAudio = audio;
	}
	
	public float Play() {
		isPlaying = true;
		// For example, at 24 fps each frame lasts about 0.0417 s, so 120 frames make Play return 5
		// s.
		waitTime= 1/frameRate;
        setSize(width, height);
		StartCoroutine(doPlayVideo());
		return waitTime*numOfFrames;
	}
	
	public bool isPlaying {get; private set;}
	
	public void Stop() {
		StopAllCoroutines();
		myAudio.Stop();
		isPlaying = false;
	}
	
	IEnumerator doPlayVideo() {
		for(int i=1; i<=numOfFrames; i++) {
            if(_oldFrame != null)
            {
                // Unloads the texture that the previous step replaced, so at most about two frames
                // stay loaded at once.
                Resources.UnloadAsset(_oldFrame);
            }
            
            // D3 pads the index to three digits, giving names that end in 001 through 120 for the
            // default frame count.
            _frameName = string.Format("{0}{1}",baseFileName,i.ToString("D3"));
            _frame = Resources.Load(_frameName) as Texture;
            
            // If a frame fails to load, the previous frame stays on screen for that step.
            if(_frame != null)
            {
                _oldFrame = guit.texture;
                guit.texture = _frame;
            }
    
            //start music after first frame
            if(i==1 && sound != null){
    			myAudio.clip = sound;
                myAudio.Play();
            }
		    
            yield return new WaitForSeconds(waitTime);
        }
	
        isPlaying = false;
	}
    
    /// <summary>
    /// Fits the given size inside the screen and keeps its aspect ratio. For example, a 1024x768
    /// frame on a 1920x1080 screen uses the smaller factor 1.40625, giving 1440x1080 at x=240, y=0.
    /// </summary>
    void setSize(int width, int height)
    {
        Rect pixelRect = new Rect();
    
        float aspectX = (float)Screen.width / (float)width;
        float aspectY = (float)Screen.height / (float)height;
        float minAspect = Mathf.Min(aspectX, aspectY);
        
        pixelRect.width = width * minAspect;
        pixelRect.height = height * minAspect;
        
        pixelRect.x = (Screen.width - pixelRect.width) / 2;
        pixelRect.y = (Screen.height - pixelRect.height) / 2;
        
        guit.pixelInset = pixelRect;        
	}
}
