/*
 * Runs the menu's demo shot on a timer loop. Enabling schedules Reset, and Reset puts the ball
 * back, then schedules both Force and the next Reset five seconds later. Disabling cancels both
 * calls. Collisions and triggers pick their sounds from one clip array.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallMenu : MonoBehaviour
{
    public List<GameObject> balls = new List<GameObject>();

    Vector3 startPos;
    public int power = 300;
    public AudioClip[] sounds;
    public PhysicMaterial bounce;
    public AudioSource audSource;
    public AudioSource swish;

    public Ball ballScript;
    bool ring;

    public Material ballTexture;
    public ParticleSystem trail;

    Rigidbody r;

    void Awake()
    {
        startPos = transform.position;
        r = GetComponent<Rigidbody>();

        foreach (Transform ball in transform)
        {
            balls.Add(ball.gameObject);
        }
    }

    void OnEnable()
    {
        Invoke("Reset", 0.1f);
    }

    void Reset()
    {
        trail.Stop();

        bounce.bounciness = 0.8f;
        r.velocity = Vector3.zero;
        r.angularVelocity = Vector3.zero;
        transform.position = startPos;
        ring = false;

        // Force lands 0.8 to 1 s after the reset, well inside the 5 s cycle.
        Invoke("Force", Random.Range(0.8f, 1f));

        Invoke("Reset", 5);
    }

    void Force()
    {
        trail.Play();
        // The range is an integer one, so for power 300 the scale is 260 to 339, applied along (0,
        // 1.5, 1).
        r.AddForce((Vector3.forward + Vector3.up * 1.5f) * Random.Range(power - 40, power + 40));
        r.AddTorque(Vector3.right * 200f);
    }

    void OnCollisionEnter(Collision col)
    {
        // Volume follows impact speed, so 8 units/s gives 0.8. sounds needs at least four clips,
        // and index 0 covers any untagged hit.
        audSource.volume = r.velocity.magnitude * 0.1f;
        if (col.gameObject.tag == "Backboard")
        {
            if (!GameManager.instance.noSound)
            {
                audSource.PlayOneShot(sounds[2]);
            }
        }
        else if (col.gameObject.tag == "Rim")
        {
            if (!GameManager.instance.noSound)
            {
                audSource.PlayOneShot(sounds[3]);
            }
        }
        else
        {
            if (!GameManager.instance.noSound)
            {
                audSource.PlayOneShot(sounds[0]);
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // ring records that the ball entered the Ring trigger, so only a net touch after that
        // counts. Reset clears it.
        if (col.tag == "Ring")
        {
            ring = true;
        }

        if (col.tag == "Net" && ring)
        {
            // Subtracting the velocity from itself zeroes it.
            r.velocity -= r.velocity;
            if (!GameManager.instance.noSound)
            {
                swish.PlayOneShot(sounds[1]);
            }
        }
    }

    void OnDisable()
    {
        CancelInvoke("Reset");
        CancelInvoke("Force");
    }
}
