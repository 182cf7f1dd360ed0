/*
 * Moves a CharacterController-driven anchor toward the player each frame. It then places the scene
 * camera DistanceToPlayer units back from that anchor along the camera's own forward axis. Shake
 * briefly rotates the camera around its local up axis with a decaying sine, then restores the
 * rotation it started from.
 */
using UnityEngine;
using System.Collections;

public class GameCameraManager : MonoBehaviour
{
    public static GameCameraManager Instance;
    public float DistanceToPlayer;
    public float FollowSpeed = 5.0f;

    CharacterController charController;
    void Start()
    {
        Instance = this;
        charController = gameObject.GetComponent<CharacterController>();
    }

    public void Begin()
    {
        transform.position = GameManager.Instance.CurrentPlayer.transform.position;
    }

    void Update()
    {
        if (Scene.CurrentScene != null && GameManager.Instance.CurrentPlayer != null)
        {
            FollowPlayer();
            Camera cam = Scene.CurrentScene.sceneCamera;
            // Only the position changes here. The camera's rotation is kept, so the offset follows
            // whatever way the camera faces.
            cam.transform.position = transform.position + (cam.transform.forward * (-1.0f * DistanceToPlayer));
        }
    }

    private void FollowPlayer()
    {
        Vector3 moveVector = GameManager.Instance.CurrentPlayer.transform.position - transform.position;
        // Speed grows with the squared distance and is capped at 4. Beyond 2 units the anchor
        // moves at 4 × FollowSpeed, at 1 unit it moves at FollowSpeed, and it slows further as it
        // closes in.
        float speedScale = moveVector.sqrMagnitude;
        if (speedScale > 4.0f)
        {
            speedScale = 4.0f;
        }
        moveVector.Normalize();
        Vector3 move = FollowSpeed * speedScale * Time.deltaTime * moveVector;
        charController.Move(move);
    }

    int Shaketype;
    bool isShaking = false;
    public void Shake(int i)
    {
        Shaketype = i;
        // While a shake runs, a new request only changes Shaketype. The running shake has already
        // read that value, so the request has no effect.
        if (!isShaking)
            StartCoroutine("ProcessShake");
    }


    IEnumerator ProcessShake()
    {
        // isShaking is set only once a camera exists, so a missing camera leaves later requests
        // free to start.
        Camera camera = Scene.CurrentScene.sceneCamera; if (camera == null)
            yield break; isShaking = true;
        float shakeTime = 0.3f;
        float time = 0;
        float timeStart = Time.realtimeSinceStartup;
        float maxAngle = 0.75f;
        if (Shaketype == 1)
        {
            shakeTime = 0.15f;
            maxAngle = 0.3f;
        }

        Quaternion origRot = camera.transform.rotation;

        while (time < shakeTime)
        {
            yield return null;
            // With t as the elapsed fraction, the amplitude is 1 - t². For example, halfway
            // through gives 0.75 of maxAngle.
            float v = time / shakeTime;
            v = v * v;//更快衰减
            v = 1 - v;//衰减
            float shakeAngle = Mathf.Sin(Time.realtimeSinceStartup * 70) * maxAngle * v;
            Quaternion rot = Quaternion.AngleAxis(shakeAngle, Vector3.up);
            camera.transform.rotation = origRot * rot;
            // Uses real time, so the shake runs its full length even when Time.timeScale changes.
            time = Time.realtimeSinceStartup - timeStart;
        }
        camera.transform.rotation = origRot;
        isShaking = false;
    }
}
