/*
 * Plays Move on the base layer and Shoot2 on layer 1 at full weight, so the two animations blend.
 */
using UnityEngine;

public class TestAnimBlend : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Animator ani = gameObject.GetComponent<Animator>();
        
        ani.Play("Move", 0);
        ani.Play("Shoot2", 1);
        ani.SetLayerWeight(1, 1.0f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
