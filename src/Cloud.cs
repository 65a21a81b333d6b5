/*
 * Drifts a cloud along +z at height 10, 0.05 units every 0.03 s, with a random yaw.
 */
using UnityEngine;
using System.Collections;

public class Cloud : MonoBehaviour
{
    void OnEnable()
    {
        transform.localEulerAngles = new Vector3(90, Random.Range(0, 300), 0);
        StartCoroutine("Move");
    }

    IEnumerator Move()
    {
        while (transform.position.z < 50)
        {
            transform.position = new Vector3(transform.position.x, 10, transform.position.z + 0.05f);
            yield return new WaitForSeconds(0.03f);
        }
        // Past z 50 it jumps back 85 units, to about -35, and loops.
        transform.position = new Vector3(transform.position.x, 10, transform.position.z - 85f);
        StartCoroutine("Move");
    }
}
