/*
 * Runs the startup sequence. It waits StartDelayTime, plays the optional PlayVideo and fades it
 * out, then shows each image in imageResources with a fade in, a hold and a fade out, before
 * loading levelToLoad through loadingScreen. A click, Escape or joystick button 1 skips ahead, and
 * _currLogo tracks which screen to resume from. _tmpTex holds the one image loaded from Resources,
 * and it is unloaded when replaced or destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SplashScreen : MonoBehaviour {
	
    private PlayVideo video;
    private loadGraphicSettings vsyncScript;
	private GUITexture guit;
	private Color tempColor;
	private AudioSource myAudio;
	
	public float DelayTime = 3f;
    public float StartDelayTime;
	public int levelToLoad = 1;
	public float transitionTime = 0.5f;
	public List<string> imageResources;
	public List<AudioClip> sounds;
	private bool _loadingMenu;
	private bool _firtsUpdate;
	
	private int _currLogo;
	
	void Awake()
	{
		vsyncScript = this.gameObject.GetComponent<loadGraphicSettings>();
	}
	
	// Use this for initialization
	void Start () {
		_firtsUpdate = true;
		_loadingMenu = false;
		_currLogo = 0;
		
        video = this.gameObject.GetComponent<PlayVideo>();
		Screen.showCursor = false;
		guit = transform.GetComponent<GUITexture>();
		myAudio = audio;
		tempColor = guit.color;
		StartCoroutine(ShowImages());
	}
	
	IEnumerator ShowImages(){
	
        //time to let android load main menu
        yield return new WaitForSeconds(StartDelayTime);
        
        //play video if present
        if(video != null)
        {
            // Play returns the video length, and the extra transitionTime passes before the fade
            // starts.
            float vidTime = video.Play();
        	yield return new WaitForSeconds(vidTime + transitionTime);
        	tempColor.a = 1;
        	while( tempColor.a > 0 ){
        		// The fade moves by 0.02/transitionTime every 0.02 s, so a transitionTime of 0.5
        		// fades in 25 steps of 0.04, taking about 0.5 s.
        		tempColor.a -=  (0.02f/transitionTime);
                guit.color = tempColor;
                yield return new WaitForSeconds(0.02f);
        	}
        	video.Stop();
        }
        
		yield return StartCoroutine(ShowStaticScreens(0));		
	}	
	
    IEnumerator ShowStaticScreens(int firstLogo = 0)
    {
		for(int i=firstLogo;i<imageResources.Count;i++)
		{
			_currLogo = i;
            showImage(imageResources[i]);
			
			//start playing sound if we have one
			if(i < sounds.Count){
				myAudio.PlayOneShot(sounds[i]);
			}
			
			//fade in
			tempColor.a = 0;
			while( tempColor.a < 1 ){
				tempColor.a +=  (0.02f/transitionTime);
                guit.color = tempColor;
                yield return new WaitForSeconds(0.02f);
			}
			
			//wait
			yield return new WaitForSeconds(DelayTime);
			
			//fade out
			if(i < imageResources.Count - 1) {			
				tempColor.a = 1;
				while( tempColor.a > 0 ){
					tempColor.a -=  (0.02f/transitionTime);
	                guit.color = tempColor;
	                yield return new WaitForSeconds(0.02f);
				}
			}
		}
		
		loadMenu(false);
    }
    
    /// <summary>
    /// Setting _loadingMenu stops Update from calling skip once loading has begun.
    /// </summary>
    void loadMenu(bool showLoading)
    {
		if(vsyncScript != null)
		{
			vsyncScript.setVsync();
		}
		
        _loadingMenu = true;
		loadingScreen.instance.loadLevel(levelToLoad, showLoading, false);
    }
    
    void showImage(string imgRes)
    {
        // Unloads the image shown before this one before the next is loaded.
        if(_tmpTex != null)
        {
            Resources.UnloadAsset(_tmpTex);
        }
        
        
        // An empty name keeps the texture that is already on the GUITexture and only refits it.
        if(string.IsNullOrEmpty(imgRes))
        {
            _tmpTex = guit.texture;            
        } else {
            _tmpTex = Resources.Load(imgRes) as Texture;
        }
        
        if(_tmpTex != null)
        {
            guit.texture = _tmpTex;
            
    		Rect pixelRect = new Rect();
    	
    		// The image is fitted the same way as in PlayVideo.setSize, scaled by the smaller
    		// screen-to-image ratio and centred.
    		float aspectX = (float)Screen.width / (float)_tmpTex.width;
    		float aspectY = (float)Screen.height / (float)_tmpTex.height;
    		float minAspect = Mathf.Min ( aspectX, aspectY );
    	
    		pixelRect.width = _tmpTex.width * minAspect;
    		pixelRect.height = _tmpTex.height * minAspect;
    	
    		pixelRect.x = (Screen.width - pixelRect.width) / 2;
    		pixelRect.y = (Screen.height - pixelRect.height) / 2;
    	
    		guit.pixelInset = pixelRect;
            
        }
    }
    
    void skip()
    {
        StopAllCoroutines();
        
        // Skipping during the video goes to the first static image. Otherwise it advances one
        // image, and after the last it loads the menu with the loading screen shown.
        if(video != null && video.isPlaying)
        {
            video.Stop();
            StartCoroutine(ShowStaticScreens(0));
        } else {
            _currLogo++;
            if(_currLogo < imageResources.Count)
            {
                StartCoroutine(ShowStaticScreens(_currLogo));            
            } else {
                loadMenu(true);
            }
        }
    }
    
    private Texture _tmpTex;
	
	void Update()
	{
		// Input is ignored on the first frame and until StartDelayTime seconds of real time have
		// passed.
		if(_firtsUpdate || Time.realtimeSinceStartup < StartDelayTime)
		{
			_firtsUpdate = false;
			return;
		}
		
		if(!_loadingMenu)
		{
			if(Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.JoystickButton1) || Input.GetMouseButtonUp(0))
			{
				skip();
			}
		}
	}
    
    void OnDestroy()
    {
        if(_tmpTex != null)
        {
            Resources.UnloadAsset(_tmpTex);
        }
    }
}
