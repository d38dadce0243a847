/*
 * Fades the screen to black and back around a callback such as a scene change, with input blocked
 * meanwhile. Fade is an enumerator whose MoveNext moves an alpha across fadeTime by
 * Time.deltaTime, and FadeManager's coroutine yields it twice, first as a fade out, then reset as
 * a fade in. OnGUI draws a full-screen texture tinted black with the current alpha while a fade
 * exists, and isFading makes StartFade ignore new calls until the coroutine clears fade.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class  Fade : IEnumerator
{
    public enum FadeType
    {
        FadeIn,
        FadeOut,
		NoFade,
    }

    public FadeType type { get; set; }
    private float fadeAlpha = 0.0f;
    private float currentTime = 0;
    private float fadeTime;

    public Fade(FadeType type, float fadeTime)
    {
        this.type = type;
        this.fadeTime = fadeTime;
    }

    public object Current
    {
        get { return fadeAlpha; }
    }

    /// <summary>
    /// Alpha is taken before time advances and Lerp clamps, so with fadeTime 0.5 a fade out reads
    /// 0.5 at 0.25 s and stays at 1 once time passes 0.5; NoFade ends at once without moving time.
    /// </summary>
    public bool MoveNext()
    {
        switch (type)
        {
            case FadeType.FadeIn :
                fadeAlpha = Mathf.Lerp(1, 0, (currentTime / fadeTime));
                break;
            case FadeType.FadeOut:
                fadeAlpha = Mathf.Lerp(0, 1, (currentTime / fadeTime));
                break;
		    case FadeType.NoFade:
			    return false;
        }

        currentTime += Time.deltaTime;

        // Returning false ends the nested wait in FadeScreen.
        return !IsDone();
    }

    public void Reset()
    {
        fadeAlpha = 0.0f;
        currentTime = 0;
    }

    public bool IsDone()
    {
        return currentTime > fadeTime;
    }

}

public class FadeManager : MonoBehaviour {
 
	private static FadeManager _instance = null;
	public static FadeManager instance { get { return _instance; } } 

	private Texture2D fadeTexture;

	private Fade fade;

    private EventSystem eventSystem;

    public bool isFading
    {
        get
        {
            return !(fade == null);
        }
    }

	void Awake()
	{
		if( _instance == null )
		{
			_instance = this;
			DontDestroyOnLoad( gameObject );
			
			fadeTexture = new Texture2D(32, 32, TextureFormat.RGB24, false); 
		}
		else
		{
			Destroy( gameObject );
			return;
		}
	}

	public void StartFade(float fadeTime, System.Action callback)
	{
		// A request made while fading is dropped, not queued, and its callback never runs.
		if(isFading){
			return;
		}
		StartCoroutine(FadeScreen(fadeTime, callback));
	}
	
	private IEnumerator FadeScreen(float fadeTime, System.Action callback)
	{
		eventSystem = FindObjectOfType<EventSystem>();
		fade = new Fade(Fade.FadeType.FadeOut, fadeTime);
        // Input stays off through both fades.
        eventSystem.enabled = false;

        yield return fade;
      
		// The callback runs at full black, between the two fades.
		if(callback != null){
            callback();
        }

		fade.Reset();
		fade.type = Fade.FadeType.FadeIn;
		yield return fade;

        // This is the EventSystem found before the callback; if the callback replaced the scene,
        // it was destroyed with it, and the new scene's EventSystem was never disabled.
        if (eventSystem != null) eventSystem.enabled = true;
        fade = null;	   
	}
	
	void OnGUI()
	{
		if (!isFading)
		{
			return;
		}
		GUI.color = new Color(0, 0, 0, (float)fade.Current);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
	}
}//class
