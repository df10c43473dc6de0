/*
 * Draws a full-screen black overlay and blends its alpha, fade, toward fadeTarget each frame. 1 is
 * opaque and 0 is clear. Coroutines and methods change only the target, and Update does the
 * easing. Type 0 fades in after fadeDelay. Type 1 fades in, fades out after 3 s, then can load
 * nextSceneName. When fadeAudio is set, the listener volume follows the inverse of the overlay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Fade : MonoBehaviour
{
	private Rect fullScreenRect;
	public Texture2D black;

	/// <summary>
	/// Alpha units per second, so the default of 10 covers a full fade in 0.1 s.
	/// </summary>
	public float fadeSpeed = 10f;
	public float fadeDelay = 1.7f;
	public bool nextSceneOnFadeOut;
	public string nextSceneName = string.Empty;
	/// <summary>
	/// Starts at 1, so the scene opens fully black.
	/// </summary>
	private float fade = 1.0f;
	private float fadeTarget = 1.0f;
	public int type;
	public bool fadeAudio;


	virtual public void  OnGUI (){
		GUI.color = new Color(0, 0, 0, fade);
		GUI.DrawTexture(fullScreenRect,black,ScaleMode.StretchToFill,true);
	}


	virtual public void  Awake (){
		if(type == 0){
			StartCoroutine(FadeIn(fadeDelay));
		}
		else if(type == 1){
			StartCoroutine(FadeInOut());
		}
	}


	virtual public void  Update (){
		fullScreenRect = new Rect(0f, 0f, Screen.width, Screen.height); // Fix for full-screen

		// Moves at a constant rate: at speed 10 and 60 fps, each frame shifts alpha by about
		// 0.167.
		fade = Mathf.MoveTowards(fade, fadeTarget, fadeSpeed * Time.deltaTime);
		
		if(fadeAudio){
			// At fade 0.25 the volume is 0.75, so sound rises as the screen clears.
			AudioListener.volume=1-fade;		
		}
	}


	virtual public System.Collections.IEnumerator FadeIn (float delay){
		yield return new WaitForSeconds(delay);
		fadeTarget = 0.0f;
	}


	virtual public void  FadeOut (){
		fadeTarget = 1.0f;
	}


	virtual public System.Collections.IEnumerator FadeInOut (){
		// Started without waiting, so the 3 s below counts from the same moment as fadeDelay.
		StartCoroutine(FadeIn(fadeDelay));
		yield return new WaitForSeconds(3f);
		FadeOut();
        // 1/fadeSpeed is the time to go from 0 to 1, so the screen is black before the scene
        // loads.
        yield return new WaitForSeconds(1f / fadeSpeed);
		
		if (nextSceneOnFadeOut){
			Application.LoadLevel(nextSceneName);
		}
	}


	virtual public void  FadeOutIn (){
		FadeOut();
		// Waits the full fade-out time plus 0.1 s before clearing again.
		StartCoroutine(FadeIn(1f / fadeSpeed + 0.1f));
	}
}
