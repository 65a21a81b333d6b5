/*
 * Drives a spawned car forward at a randomised speed, with a random colour and engine pitch, muted
 * when sound is off.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    public float speed;
    public Material[] colors;

    void Start()
    {
        GetComponentInChildren<Renderer>().material = colors[Random.Range(0, colors.Length)];
        GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.5f);
        if (GameManager.instance.noSound)
        {
            GetComponent<AudioSource>().enabled = false;
        }
        speed = Random.Range(speed - 2, speed + 2);
        // The lifetime covers about 50 units: speed 10 lives 5 s.
        Destroy(gameObject, 50 / speed);
    }

	// Update is called once per frame
	void Update ()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
	}
}
