/*
 * Forwards overlaps to a hero skill. It caches the current player's skill at Start and passes each
 * enemy-layer monster that enters or stays in this trigger to the skill's enter or stay handler,
 * so the player must be set up before Start runs.
 */
using UnityEngine;

public class SpecialSkillScript : MonoBehaviour
{
    SkillBase skillBase;


    void Start()
    {
        skillBase = GameManager.Instance.CurrentPlayer.heroSkill;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerManager.EnemyLayer)
        {
            Character chara = Utility.GetTopCharacterObject(other.gameObject);
            if (chara is Monster)
            {
                skillBase.OnTriggerEnterMonster(chara as Monster);
            }
        }
    }

    /// <summary>
    /// OnTriggerStay runs on every physics step while the overlap lasts, so the stay handler is
    /// called repeatedly for the same monster.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == LayerManager.EnemyLayer)
        {
            Character chara = Utility.GetTopCharacterObject(other.gameObject);
            if (chara is Monster)
            {
                skillBase.OnTriggerStayMonster(chara as Monster);
            }
        }
    }
}
