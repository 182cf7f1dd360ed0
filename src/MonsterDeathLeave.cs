/*
 * On death, spawns leaveObject hidden at the monster's position and has MonsterManager activate it
 * after ReleaseTime seconds.
 */
using UnityEngine;
/// <summary>
/// 此为表现不死身类型的怪物，死亡时会有某种持续性的效果，通常为脚底下着火，或具有某种区域攻击性 的怪物
/// 效果通过leaveObject来配置。该效果持续且无生命周期，该效果的生命周期该同怪物结合起来。该脚本也是MonsterDeathbase的
/// child。注意怪物注意Destroy的时机。
/// </summary>
public class MonsterDeathLeave : MonsterDeathBase {

    /// <summary>
    /// 效果持续且无生命周期。该效果的生命周期该同怪物结合起来。
    /// </summary>
    public GameObject leaveObject;
    //在怪物死亡后，经过ReleaseTime秒后，才表现效果。
    public float ReleaseTime = 0.5f;

	// Use this for initialization
	void Start () {

        
	}

    public override void Release()
    {
        
        if (leaveObject == null)
        {
            return;
        }
        GameObject newLeaveObject = GameObject.Instantiate(leaveObject) as GameObject;
        newLeaveObject.transform.position = transform.position;
        newLeaveObject.SetActive(false);
        
        // The delay coroutine runs on the manager, so it keeps going after the dying monster's
        // GameObject is destroyed.
        MonsterManager.Instance.DelayShowGameObject(newLeaveObject, ReleaseTime);


    }
}
