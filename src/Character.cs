/*
 * Base for every animated unit. It caches the Animator and renderers on Awake and maps each
 * CharacterStatus to a clip name through AllAnimNames. It also provides helpers that disable every
 * child collider, move the whole hierarchy to one layer, and flash an emission colour. Subclasses
 * override Damage, GetMoveSpeed, CreateShadow and PlayAnimtion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Character : MonoBehaviour
{
    protected Animator mAnimator;
    public Animator TheAnimator { get { return mAnimator; } }

    protected CharacterStatus currentAnimStatus;
    /// <summary>
    /// PlayAnimtion indexes this list by the integer value of a CharacterStatus, so the order of
    /// the Add calls below must match that enum.
    /// </summary>
    protected List<string> AllAnimNames = new List<string>();

    protected Renderer[] AllRenderer;

    public Character()
    {
        currentAnimStatus = CharacterStatus.None;
        AllAnimNames.Add("Idle");
        AllAnimNames.Add("Shoot");
        AllAnimNames.Add("Shoot0");
        AllAnimNames.Add("Shoot1");
        AllAnimNames.Add("Shoot2");
        AllAnimNames.Add("MoveShoot0");
        AllAnimNames.Add("MoveShoot1");
        AllAnimNames.Add("MoveShoot2");
        AllAnimNames.Add("Behit");
        AllAnimNames.Add("Move");
        AllAnimNames.Add("Death");
        AllAnimNames.Add("Attack");
    }

    void Awake()
    {
        // Includes renderers on child objects. _AnimColor only tints the first one found.
        AllRenderer = gameObject.GetComponentsInChildren<Renderer>();
        mAnimator = gameObject.GetComponent<Animator>();
    }

    protected virtual void CreateShadow()
    {

    }

    /// <summary>
    /// Receive the damage.
    /// </summary>
    /// <param name="damage">Damage.</param>
    /// <param name="direction">Hit direction.</param>
    public virtual void Damage(int damage, Vector3 direction)
    {

    }

    public virtual float GetMoveSpeed()
    {
        return 0;
    }

    protected void SetLayer(int layer)
    {
        // Includes this object's own transform, so the root and every descendant get the layer.
        Transform[] allTransform = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform t in allTransform)
        {
            t.gameObject.layer = layer;
        }
    }

    public virtual void PlayAnimtion(CharacterStatus status)
    {
        currentAnimStatus = status;
        mAnimator.Play(AllAnimNames[(int)status], 0);
    }

    /// <summary>
    /// Disables the collision. Used to make death animation
    /// </summary>
    public void DisableCollision()
    {
        Collider[] all = GetComponentsInChildren<Collider>();
        for(int i = 0, imax = all.Length; i < imax; ++i)
        {
            all[i].enabled = false;
        }
    }

    #region anim color
    /// <summary>
    /// Restarts the repeating damage flash for the given time. Calling it again resets the count
    /// rather than stacking flashes.
    /// </summary>
    public void AnimColorplay(float time)
    {
        if (time == 0)
        {
            StopCoroutine("_AnimColor");
        }
        StopCoroutine("DamageColor");
        StartCoroutine("DamageColor", time);
    }
    IEnumerator DamageColor(float time)
    {
            // One pulse every 0.3 s. A time of 3 gives about ten pulses, each starting after its
            // wait.
            for (int i = 0; i < time / 0.3f; i++)
            {
                yield return new WaitForSeconds(0.3f);
                AnimColor(Color.white * 0.5f, 0.3f);
            }        
    }
    /// <summary>
    /// Anim the color.
    /// </summary>
    /// <param name="color">Color.</param>
    /// <param name="duration">Duration of one pulse.</param>
    public void AnimColor(Color color, float duration)
    {
        // A call made while a pulse is still running is dropped, so pulses never overlap.
        if(!isAnimColor)
        {
            StartCoroutine(_AnimColor(color, duration));
        }
    }

    bool isAnimColor;
    IEnumerator _AnimColor(Color color, float duration)
    {
        isAnimColor = true;
        // The angle runs from -π/2 to 3π/2, so sin*0.5+0.5 goes 0 → 1 → 0. That is one full fade
        // in and out over duration seconds.
        float angle = -0.5f * Mathf.PI;
        float speed = 2 * Mathf.PI / duration;
        while (angle < 1.5f * Mathf.PI)
        {
            yield return null;
            float v = Mathf.Sin(angle) * 0.5f + 0.5f;
            angle = angle + speed * Time.deltaTime;
            Color c = color * v;
            // Uses .material, so each renderer gets its own material instance and the tint does
            // not spread to other objects sharing it.
            AllRenderer[0].material.SetColor("_Emission", c);
        }
        isAnimColor = false;
    }
    #endregion
}
