using UnityEngine;

public class DestroyOnLoad : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Destroy(gameObject);
    }
}
