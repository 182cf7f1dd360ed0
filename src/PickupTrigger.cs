/*
 * Sizes the capsule pickup trigger: the radius is BaseRange plus a bonus, so 0.1 plus 0.5 gives
 * 0.6.
 */
using UnityEngine;

public class PickupTrigger : MonoBehaviour 
{

	public static PickupTrigger Instance;
	public float BaseRange = 0.1f;

	void Start () 
	{
		Instance = this;
	}
	
	public void SetPickRange(float addRange)
	{
		(gameObject.collider as CapsuleCollider).radius = BaseRange + addRange;
	}
	
}
