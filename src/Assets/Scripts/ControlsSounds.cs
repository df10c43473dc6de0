/*
 * Holds the clips that child Controls index by number when they play their feedback sounds.
 */
using UnityEngine;

[System.Serializable]
public class ControlsSounds : MonoBehaviour
{
	public AudioClip[] sounds;
}
