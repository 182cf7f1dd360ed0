/*
 * Loads a scene asynchronously and notifies GameManager once the new scene's Scene component has
 * registered itself.
 */
using UnityEngine;
using System.Collections;

public class SceneManager : MonoBehaviour
{
	public static SceneManager Instance;
	void Start ()
	{
		Instance = this;
	}
	
	public void LoadScene(int index)
	{
		StartCoroutine(ProcessLoadScene(index));
	}
	
	IEnumerator ProcessLoadScene(int index)
	{
		yield return Application.LoadLevelAsync(index);
		// A destroyed scene compares equal to null, so this loop waits for the new Scene's Start.
		while (Scene.CurrentScene == null)
		{
			yield return null;
		}
		GameManager.Instance.OnSceneLoaded();
	}
	
	public void DestroyCurrentScene()
	{
		if (Scene.CurrentScene != null)
		{
			Destroy(Scene.CurrentScene.gameObject);
		}
	}

}
