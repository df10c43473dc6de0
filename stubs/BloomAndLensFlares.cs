// Stand-in for BloomAndLensFlares, an image effect of Unity's Standard Assets: it keeps the threshold
// that Lightning sets on the main camera, and draws nothing.
using UnityEngine;

public class BloomAndLensFlares : MonoBehaviour
{
	public float bloomThreshhold = 0.5f;
}
