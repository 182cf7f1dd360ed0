/*
 * A demo body that reacts to two LeanTween events. Clicking it dispatches JUMP to every listener
 * when J is held, and CHANGE_COLOR otherwise. On CHANGE_COLOR, each listener ping-pongs its colour
 * toward a random tint, delayed more the farther it is from the clicked object. On JUMP, each
 * listener pushes itself forward. It also turns for a random time after each collision and is
 * pushed along its local down axis every physics step.
 */
using UnityEngine;

public class EventListenersScatteredCS : MonoBehaviour
{
    public enum MyEvents : int
    {
        CHANGE_COLOR,
        JUMP,
        LENGTH
    }
    private Vector3 towardsRotation;
    private float turnForLength = 0.5f;
    private float turnForIter;
    private Vector3 fromColor;

    void Awake()
    {
        // Set in Awake so the limits are in place before any object's Start registers listeners.
        // The demo uses two event ids.
        LeanTween.LISTENERS_MAX = 100;
        LeanTween.EVENTS_MAX = 2;
        // Only RGB is kept, as a Vector3, so LeanTween.value can tween it, and updateColor
        // rebuilds the colour with the default full alpha.
        fromColor = new Vector3(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b);
    }

    void Start()
    {
        LeanTween.addListener(gameObject, (int)MyEvents.CHANGE_COLOR, changeColor);
        LeanTween.addListener(gameObject, (int)MyEvents.JUMP, jumpUp);
    }

    void jumpUp(LTEvent e)
    {
        rigidbody.AddRelativeForce(Vector3.forward * 300f);
    }

    void changeColor(LTEvent e)
    {
        Transform t = (Transform)e.data;
        // The delay is distance × 0.05, so an object 10 units from the clicked one starts 0.5 s
        // later, which spreads the change outward as a ripple.
        float dist = Vector3.Distance(t.position, transform.position);
        // Green is always 0, so the targets range over mixes of red and blue.
        Vector3 to = new Vector3(Random.Range(0f, 1f), 0, Random.Range(0f, 1f));
        LeanTween.value(gameObject, updateColor, fromColor, to, 0.8f).setRepeat(2).setLoopPingPong().setDelay(dist * 0.05f);
    }

    void updateColor(Vector3 v)
    {
        renderer.material.color = new Color(v.x, v.y, v.z);
    }

    void OnCollisionEnter(Collision collision)
    {
        // Collisions with objects on layer 2 do not change the turn.
        if (collision.gameObject.layer != 2)
        {
            towardsRotation = new Vector3(0, 0, Random.Range(-180, 180));
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.layer != 2)
        {
            // While touching, the turn timer restarts every step with a random length between 0.5
            // and 1.5 s.
            turnForIter = 0f;
            turnForLength = Random.Range(0.5f, 1.5f);
        }
    }

    void FixedUpdate()
    {
        if (turnForIter < turnForLength)
        {
            // towardsRotation is in degrees per second around z and is scaled by the frame time.
            rigidbody.MoveRotation(rigidbody.rotation * Quaternion.Euler(towardsRotation * Time.deltaTime));
            turnForIter += Time.deltaTime;
        }
        rigidbody.AddRelativeForce(Vector3.down * 4.5f);
    }

    void OnMouseDown()
    {
        if (Input.GetKey(KeyCode.J))
        {
            LeanTween.dispatchEvent((int)MyEvents.JUMP);
        }
        else
        {
            LeanTween.dispatchEvent((int)MyEvents.CHANGE_COLOR, transform);
        }
    }
}
