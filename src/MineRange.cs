/*
 * When a monster-layer collider enters this trigger, the SmallMine instance damages that monster
 * once per entry.
 */
using UnityEngine;

public class MineRange : MonoBehaviour {
    void Start() {
    }

    void Update() {
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == (int)Layers.LAYER_MONSTER) {
            SmallMine.Instance.BomUpdate(other.gameObject.GetComponent<Monster>());
        }
    }
}
