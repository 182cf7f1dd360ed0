/*
 * Sets the scene's fog colour to fogColor once, when the object starts.
 */
using UnityEngine;

public class Fog : MonoBehaviour {
    public Color fogColor;

	// Use this for initialization
	void Start () {
        RenderSettings.fogColor = fogColor;
	}
}
