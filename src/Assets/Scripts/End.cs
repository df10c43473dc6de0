/*
 * Shows a centered 800x500 end image and returns to the intro scene on any key press.
 */
using UnityEngine;

[System.Serializable]
public class End : MonoBehaviour
{
	public Texture2D endTex;
	private Rect endRect;


	virtual public void  OnGUI (){
		GUI.DrawTexture(endRect, endTex);
	}


	virtual public void  Update (){
		// Rebuilt every frame so the image stays centered if the window size changes.
		endRect = new Rect(Screen.width*0.5f - 400, Screen.height*0.5f - 250, 800, 500);

		if(Input.anyKeyDown){
			Application.LoadLevel("intro");
		}
	}
}
