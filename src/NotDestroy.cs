/*
 * Keeps its game object alive across scene loads from Awake onward.
 */
using UnityEngine;

public class NotDestroy : MonoBehaviour
{

	void Awake ()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Start ()
	{
	
	}
}
