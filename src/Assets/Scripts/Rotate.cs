/*
 * Spins the object by rotation degrees per second on each axis, turning about its local axes.
 */
using UnityEngine;

[System.Serializable]
public class Rotate : MonoBehaviour
{
	public Vector3 rotation;


	virtual public void  Update (){
		transform.rotation = transform.rotation * Quaternion.Euler(rotation * Time.deltaTime);
	}
}
