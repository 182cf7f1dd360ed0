/*
 * On death, spawns splitMonsterCount monsters of splitMonsterID within 1.5 units, strips their
 * death and skill components, and shrinks them by splitMonsterScale.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 怪物分裂类型的怪物死亡技能会有个注意点，即会出现如下情况：
/// A死了分裂出B，C，D。但是在B，C，D未分裂出来之前，A的DeathSplit指针指空了。需要额外注意处理。
/// </summary>
public class MonsterDeathSplit : MonsterDeathBase {
    //分裂出的怪物ID
    public int splitMonsterID;
    //分裂出怪物的数量
    public int splitMonsterCount = 5;
    //分裂时的大小变化
    public float splitMonsterScale = 0.8f;
	// Use this for initialization
	void Start () {
	
	}

    public override void Release()
    {
        // GenerateMonsterAround puts these into MonsterManager's other container, so they don't
        // count toward the normal monster cap.
        List<GameObject> allSplitMonsters = MonsterManager.Instance.GenerateMonsterAround(transform.position, splitMonsterID, splitMonsterCount, 1.5f);

        //分裂出来的怪物上不能挂死而不僵等特殊怪物类型。且大小发生变化。
        foreach (GameObject monster in allSplitMonsters)
        {
            // Removing the death components stops each child from splitting again; Destroy takes
            // effect at the end of the frame.
            MonsterDeathBase[] mdbs = monster.GetComponents<MonsterDeathBase>();
            foreach (MonsterDeathBase mdb in mdbs)
            {
                GameObject.Destroy(mdb);
            }

            MonsterSkillBase[] mskb = monster.GetComponents<MonsterSkillBase>();
            foreach (MonsterSkillBase msk in mskb)
            {
                GameObject.Destroy(msk);
            }
            monster.transform.localScale *= splitMonsterScale;
        }
    }
}
