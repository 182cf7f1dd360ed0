/*
 * Gold coin that flies in a gravity arc after Throw, becomes pickable once it lands, and grants
 * gold when it touches the pickup layer. It spins each frame and destroys itself after Life
 * seconds if nobody collects it.
 */
using UnityEngine;
using System.Collections;

public class Gold : MonoBehaviour
{
	private bool canPick = false;
	public float Gravity = 10f;
	public float RoteSpeed = 180f;
	public float Life = 30;

	private Vector3 currentSpeed;
	private Vector3 currentPosition;
	private float throwY;

	IEnumerator Start ()
	{
		gameObject.AddComponent<ObjectFlickerShow>().Set(Life, Life * 2.0f / 3.0f);
		yield return new WaitForSeconds(Life);
		Destroy(gameObject);
	}
	
	void Update ()
	{
		transform.Rotate(Vector3.up, RoteSpeed * Time.deltaTime);
	}


	public void Throw(Vector3 speed, Vector3 throwPosition)
	{
		transform.Rotate(Vector3.up, Random.Range(0, 360));
		StartCoroutine(Move(speed, throwPosition));

	}
	
	IEnumerator Move(Vector3 speed, Vector3 throwPosition)
	{
		currentSpeed = speed;
		currentPosition = throwPosition;
		throwY = throwPosition.y;
		// The loop runs while the coin is rising or above its launch height, so it lands about
		// where it was thrown from; with speed.y 5 and Gravity 10 it rises for 0.5 s.
		while (currentSpeed.y > 0 || currentPosition.y > throwPosition.y)
		{
			yield return null;
			currentSpeed.y -= Gravity * Time.deltaTime;
			currentPosition += currentSpeed * Time.deltaTime;
			transform.position = currentPosition;
		}
		collider.isTrigger = true;
		canPick = true;
	}

	void OnTriggerEnter(Collider other)
	{
		if (!canPick)
		{
			if (other.gameObject.layer == LayerManager.DefaultLayer || other.gameObject.layer == 12)
			{
				// Touching default-layer or layer-12 ground in flight zeroes vertical speed and
				// snaps to the throw height, so the flight loop ends on its next pass.
				currentSpeed.y = 0;
				currentPosition.y = throwY;
			}
			return;
		}
		else if (other.gameObject.layer == LayerManager.PickupLayer)
		{
			ResourcesManager.Instance.CreateGoldPickupEffect();

			Destroy(gameObject);

			GameManager.Instance.AddGold(MoneyMonster.GetGold());
		}
		
	}

	/// <summary>
	/// The enter logic runs again on every physics step, so a coin that lands already inside the
	/// pickup collider is still collected.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		OnTriggerEnter(other);
	}
}
