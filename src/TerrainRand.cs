/*
 * Holds a prefab, a count that defaults to 1000 and three rotation values, and defines no
 * behaviour of its own.
 */
using UnityEngine;

public class TerrainRand : MonoBehaviour {
    public GameObject prefab;
    public int count = 1000;
    public float randomRotationX;
    public float randomRotationY;
    public float randomRotationZ;
}
