/*
 * After a one-second delay, checks every half second and destroys the object once its audio stops.
 */
using UnityEngine;

public class SoundLifeTime : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("UpdateSound", 1.0f, 0.5f);
    }

    void UpdateSound()
    {
        if (audio != null && !audio.isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
