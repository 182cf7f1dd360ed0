using UnityEngine;
/// <summary>
/// 怪物死亡技能基类 由Monster组件的怪物不能挂着该脚本
/// 且所有死亡技能都必须继承并实现该类的方法。
/// 怪物死亡技能的作用是在怪物死掉的时候调用。
/// 不死身类型的怪物怪物死亡时需要在死亡之后做某种表现，这些表现可编写child类继承该类
/// 
/// 继承该类的Monster组件会直接或间接的调用Release()方法释放死亡技能。
/// </summary>
public class MonsterDeathBase : MonoBehaviour {

    protected Monster CurrentMonster; //该脚本所附着的怪物

    void Awake()
    {
        CurrentMonster = gameObject.GetComponent<Monster>();
    }


    public virtual void Release()
    {
    }
    
}
