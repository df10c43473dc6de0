/*
 * Toggles a pause menu with Escape and hides the title while the menu is open. While it is open,
 * Enter quits, R reloads the main scene, and W switches between full screen and a window.
 */
using UnityEngine;

[System.Serializable]
public class Menu : MonoBehaviour
{
	public Texture2D menuTexture;
	public GameObject titleObject;
	private bool menuOpen;
	private Rect menuRect;


	virtual public void  Start (){
    
	}


	virtual public void  Update (){
		// Centers the 512x512 menu image and is rebuilt each frame.
		menuRect = new Rect(Screen.width*0.5f - 256, Screen.height*0.5f - 256 , 512, 512);
    	if(Input.GetKeyDown(KeyCode.Escape)){
    	if(menuOpen){
    	menuOpen = false; titleObject.SetActive(true);
    	}else{ menuOpen = true; titleObject.SetActive(false);  }
    	}
    	
    	if(menuOpen){
    	if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) Application.Quit(); 
    	if(Input.GetKeyDown(KeyCode.R)) Application.LoadLevel("main");
		
		if(Input.GetKeyDown(KeyCode.W))
     	 if (Screen.fullScreen) {
	     // In full screen, W switches to the third-from-last listed resolution in a window.
	     // Otherwise it restores the last listed resolution in full screen.
	     Resolution   res = Screen.resolutions[Screen.resolutions.Length - 3];
         Screen.SetResolution(res.width,res.height,false);
		 } else {
         Resolution  res = Screen.resolutions[Screen.resolutions.Length - 1];
         Screen.SetResolution(res.width,res.height,true);
         }
		}
	}


	virtual public void  OnGUI (){
		if(menuOpen){
    	// Graphics.DrawTexture inside OnGUI draws only during the repaint event.
    	Graphics.DrawTexture(menuRect,menuTexture);
		}
	}
}
