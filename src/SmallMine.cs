/*
 * A mine placed at the player's position on start. A monster touching it activates MineRange and
 * destroys the mine 0.2 seconds later, while MineRange damages monsters through BomUpdate.
 */
using UnityEngine;

public class SmallMine : MonoBehaviour {
    public static  SmallMine Instance;
    public int damage;

    public GameObject MineRange;
	void Start () {
        Instance = this;

        transform.position = GameManager.Instance.CurrentPlayer.transform.position;
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.layer == (int)Layers.LAYER_MONSTER)
        {
            MineRange.SetActive(true);
            Destroy(gameObject, 0.2f);
        }
    }
    public void BomUpdate(Monster monster)
    {
        monster.Damage(damage, Vector3.zero);
    }
}
