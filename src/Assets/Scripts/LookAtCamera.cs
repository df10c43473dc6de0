/*
 * Keeps the object turned toward the main camera every frame.
 */
using UnityEngine;

[System.Serializable]
public class LookAtCamera : MonoBehaviour
{
	virtual public void  Update (){
		transform.LookAt(Camera.main.transform);
	}
}
