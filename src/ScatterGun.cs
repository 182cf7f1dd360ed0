/*
 * Equipment gun that fires a fan of bullets spread evenly around FireDirection's forward. The
 * bullet count is read once at Start from the current equipment level. Each shot first asks the
 * game manager whether an equipment shot is allowed, and a refusal clears enableFire.
 */
using UnityEngine;

/// <summary>
/// 扇型子弹
/// </summary>
public class ScatterGun : EquipGun
{
    //子弹角度平均分配
    public float AngleSpan = 10.0f;
    //装备一次发射子弹数
    private int bulletCountOneShoot;

	void Start(){
		bulletCountOneShoot = (int)EquipManager.Instance.GetEquipConfig (GameManager.Instance.currentEquipType).Levels [GameManager.Instance.currentEquipLevel];
	}

    protected override void Fire()
    {
		if(!GameManager.Instance.OnEquipShoot ())
		{
			enableFire = false;
			return;
		}
        // The start angle centres the fan: 3 bullets at 10 degrees start at -10, giving -10, 0 and
        // 10.
        float currentAngle = -0.5f * AngleSpan * ( bulletCountOneShoot - 1);
        for (int i = 0; i < bulletCountOneShoot; i++)
        {
            float trueAngle = currentAngle + i * AngleSpan;
            Quaternion rotation = Quaternion.identity;
            rotation.eulerAngles = new Vector3(0.0f, trueAngle, 0.0f);
            Vector3 direction = rotation * FireDirection.forward;
            FireBullet(direction);
        }
    }

    private void FireBullet(Vector3 direction)
    {
        GameObject bulletObject = GameObject.Instantiate(bulletTemplate) as GameObject;
        bulletObject.transform.position = FirePoint.transform.position;
        bulletObject.GetComponent<Bullet>().StartFly(direction, this);
    }
}
