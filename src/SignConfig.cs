/*
 * Record deserialized from JSON by SignManager, one per Sign value.
 */
using UnityEngine;

public class SignConfig
{
	public int SignID;
	public int Gold;
	public int Kill;
	public int PropID1;
	public int PropID1Count;
}
