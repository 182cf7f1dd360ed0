/*
 * Loads SignConfig entries from JSON in Start and returns the entry whose array index equals a
 * Sign's integer value.
 */
using UnityEngine;
using Newtonsoft.Json;

public class SignManager : MonoBehaviour
{
	public static SignManager Instance;
	public TextAsset SignConfigText; 
	private SignConfig[] allSignConfig;

	
	void Start ()
	{
		Instance = this;
		allSignConfig = JsonConvert.DeserializeObject<SignConfig[]>(SignConfigText.text);
	}

	public SignConfig GetSignConfig(Sign Signday)
	{
		return allSignConfig[(int)Signday];
	}
}
