using UnityEngine;
using Newtonsoft.Json;

public class SignManager : MonoBehaviour
{
	public static SignManager Instance;
	public TextAsset signConfig; 
	private SignConfig[] allSignConfig;

	
	void Start ()
	{
		Instance = this;
		allSignConfig = JsonConvert.DeserializeObject<SignConfig[]>(signConfig.text);
	}

	public SignConfig GetSignConfig(Sign Signday)
	{
		return allSignConfig[(int)Signday];
	}
}
