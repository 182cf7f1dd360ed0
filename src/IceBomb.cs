/*
 * A trigger area that freezes each enemy-layer monster entering it: it queues a stop command on
 * the monster's AI and places an ice effect on it. The stop lasts 2 seconds, or 3 when
 * IsPlayerOwnEquip is true.
 */
using UnityEngine;

public class IceBomb : MonoBehaviour
{
    public GameObject IceEffect;
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != LayerManager.EnemyLayer)
        {
            return;
        }
        Monster locMon = Utility.GetTopCharacterObject(other.gameObject) as Monster;
        if (locMon != null)
        {
            float stopTime = 2f;
            if (GameManager.Instance.IsPlayerOwnEquip())
            {
                stopTime += 1f;
            }
            locMon.AI.PushCommand(new CommandStopMonster(locMon, stopTime));
            GameObject go = Instantiate(IceEffect) as GameObject;
            go.transform.position = locMon.transform.position;
            // LifeTime removes the effect after stopTime, so the visual lasts exactly as long as
            // the freeze.
            go.AddComponent<LifeTime>().life = stopTime;
        }
    }


}
