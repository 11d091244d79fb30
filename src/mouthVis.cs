/*
 * Sets this object's material texture from whichever of six transforms is first found above local
 * y 0.05, using the texture at that index; when none is above it, the texture is left unchanged.
 */
using UnityEngine;

public class mouthVis : MonoBehaviour {

    public Transform[] vis;
    public Texture2D[] mouthTexture;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () 
	{
	
			// The order of checks sets priority: with vis[0] and vis[3] both raised, texture 0 is
			// used.
			if (vis[0].localPosition.y > 0.05f)
			{
                renderer.material.mainTexture = mouthTexture[0];
			}
			else if (vis[1].localPosition.y > 0.05f)
			{
                renderer.material.mainTexture = mouthTexture[1];
			}
			else if (vis[2].localPosition.y > 0.05f)
			{
                renderer.material.mainTexture = mouthTexture[2];
			}
			else if (vis[3].localPosition.y > 0.05f)
			{
                renderer.material.mainTexture = mouthTexture[3];
			}
			else if (vis[4].localPosition.y > 0.05f)
			{
                renderer.material.mainTexture = mouthTexture[4];
			}
			else if (vis[5].localPosition.y > 0.05f)
			{
                renderer.material.mainTexture = mouthTexture[5];
			}

	}
}
