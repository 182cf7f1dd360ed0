/*
 * A temporary ally built on Monster that lives on the pet layer and attacks monsters it touches.
 * Each attack is limited to one per 1/AttackSpeed seconds from the selected pet's config. PetTime
 * runs every 0.01 s, fills the UI bar with the remaining fraction of its lifetime, and destroys
 * the pet when time runs out.
 */
using UnityEngine;
public class Pet : Monster
{
    private float Starttime;
    /// <summary>
    /// 伤害时间
    /// </summary>
    float timeSinceAttack;
    /// <summary>
    /// 伤害计时器
    /// </summary>
    float lastAttackTime;
    private Pets pets;
    void Start()
    {
        // Shows the lifetime bar full. PetTime then drains it.
        UIManager.Instance.gameUI.petTimeBar.SetActive(true);
        UIManager.Instance.gameUI.petTimeBar.GetComponent<UISlider>().value = 1;
        AI = new AIManager(this, aiType);
        SetLayer(LayerManager.PetLayer);
        InitAgent();
        CreateShadow();
        Starttime =Time.time;
        lastAttackTime = Starttime;
        InvokeRepeating("PetTime", 0, 0.01f);
    }

    void OnTriggerEnter(Collider other)
    {
        timeSinceAttack = Time.time - lastAttackTime;
        if (other.gameObject.layer == LayerManager.MonsterLayer)
        {
            Character cha = Utility.GetTopCharacterObject(other.gameObject);
            cha = AIPet.target;
            // An attack speed of 2 means at least 0.5 s between hits. lastAttackTime starts at
            // spawn time, so there is no hit in the first interval.
            if (cha && (timeSinceAttack > 1f/PetManager.Instance.GetConfig().pets[DataCenter.Instance.SelectedPet].AttackSpeed))
            {
                lastAttackTime = Time.time;
                PlayAnimtion(CharacterStatus.Attack);
                cha.Damage(PetManager.Instance.GetConfig().pets[DataCenter.Instance.SelectedPet].AttackPower, cha.transform.position - transform.position);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        OnTriggerEnter(other);
    }


    private void PetTime()
    {
        // Recomputed on every tick, so PetAddTime granted during the pet's life extends it right
        // away.
        float aliveTime = PetManager.Instance.GetAliveTimes(DataCenter.Instance.GetPetLevel(DataCenter.Instance.SelectedPet));
        aliveTime += GameManager.Instance.PetAddTime;
        // This is the remaining fraction: with 20 s total and 5 s gone, the bar shows 0.75.
        UIManager.Instance.gameUI.petTimeBar.GetComponent<UISlider>().value = (aliveTime - Time.time + Starttime) / aliveTime;
        if (Time.time-Starttime> aliveTime)
        {
            UIManager.Instance.gameUI.petTimeBar.SetActive(false);
            // The bonus time is used up with this pet, so the next pet starts without it.
            GameManager.Instance.PetAddTime = 0;
            SoundManager.Instance.PlayUISoundIfEnabled(9);
            Destroy(gameObject);
        }
    }
    protected override void CreateShadow()
    {
        Bounds bound = Utility.GetCombineRenderBound(gameObject);
        float baseScale = (bound.size.x + bound.size.z) * 0.5f;

        // Same sizing as Monster.CreateShadow, but using the pet's own shadow prefab.
        GameObject shadow = Instantiate(ResourcesManager.Instance.petShadowGo) as GameObject;
        shadow.transform.parent = transform;
        shadow.transform.localPosition = new Vector3(0, -mAgent.baseOffset, 0);
        shadow.transform.localScale = Vector3.one * baseScale * 1 / transform.localScale.x;
    }
}
