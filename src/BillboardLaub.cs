/*
 * Keeps a foliage object turned toward the main camera about the vertical axis only, and hides it
 * while it lies behind the camera.
 */
using UnityEngine;

public class BillboardLaub : MonoBehaviour {
    Transform mainCamTransform;
    Transform cachedTransform;

    // Use this for initialization
    void Start()
    {
        mainCamTransform = Camera.mainCamera.transform;
        cachedTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 relative = mainCamTransform.InverseTransformPoint(cachedTransform.position);

        // relative.z is the depth in camera space, so a negative value means the object is behind
        // the camera and is hidden rather than turned.
        if (relative.z >= 0)
        {
            Vector3 distance = mainCamTransform.position - cachedTransform.position;
            // Zeroing x and z keeps only the height difference, so the look target sits at this
            // object's own height and it turns without tilting.
            distance.x = distance.z = 0;
            cachedTransform.LookAt(mainCamTransform.position - distance);
            renderer.enabled = true;
        }
        else
        {

            renderer.enabled = false;
        }
    }
}
