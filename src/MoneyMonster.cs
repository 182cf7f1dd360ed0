/*
 * A monster variant that throws more gold when it dies. Its coin counts and the per-wave gold
 * value are exposed as static helpers.
 */
using UnityEngine;

public class MoneyMonster:Monster {


    public const int GoldNumber = 10;

    public const int MaxGold = 5;
    public override void OnDeath()
    {
        base.OnDeath();
        // base.OnDeath runs first because it sets killMultiplier, which doubles the coin count
        // from 10 to 20 on a double kill.
        ThrowGold(GetGoldNumber() * killMultiplier, transform.position);
    }

    public static void ThrowGold(int goldNumber, Vector3 position)
    {
        position.y += 0.1f;
        // Spreads coins evenly around a circle: 10 coins are about 0.628 rad (36°) apart. With 0
        // coins the loop does not run.
        float baseAngle = 6.2832f / goldNumber;
        for (int i = 0; i < goldNumber; i++)
        {
            float currentAngle = baseAngle * i;
            Gold g = (Instantiate(ResourcesManager.Instance.gold) as GameObject).GetComponent<Gold>();
            Vector3 forward = new Vector3(Mathf.Cos(currentAngle), 0, Mathf.Sin(currentAngle));
            // Each coin gets a random vertical lift between 0.5 and 3.5. The whole vector,
            // including the unit horizontal part, is then scaled by 1.8.
            forward.y = 2 + Random.Range(-1.5f, 1.5f);
            forward *= 1.8f;
            g.Throw(forward, position);
        }
    }

    public static int GetGoldNumber()
    {
        return GoldNumber;
    }

    public static int GetGold()
    {
        // Grows by one per wave and is capped at MaxGold: wave 0 gives 1, wave 3 gives 4, and wave
        // 9 gives 5.
        int gold = 1+ MonsterManager.Instance.CurrentWave;
        if (gold > MaxGold)
            gold = MaxGold;

        return gold;
    }
}
