using System.Collections;
using UnityEngine;

public class ShootLine : MonoBehaviour {

    public Vector3 startPoint;
    public Vector3 endPoint;
    public Vector3 circleCenter;
    void Start()
    {
        StartCoroutine(Swing());
    }
    IEnumerator Swing()
    {
        // Near the end a step can round to no movement, so it stops within 0.001 and lands on endPoint.
        while (Vector3.Distance(transform.position, endPoint) > 0.001f)
        {
            // Each step closes 2 × deltaTime of the remaining arc around circleCenter toward endPoint.
            Vector3 offset = Vector3.Slerp(transform.position - circleCenter, endPoint - circleCenter, Time.deltaTime * 2);


            transform.position = circleCenter + offset;

            yield return new WaitForSeconds(0.02f);
        }
        transform.position = endPoint;
    }
}
