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
        while (transform.position != endPoint)
        {
            // Each step closes 2 × deltaTime of the remaining arc toward endPoint.
            transform.position = Vector3.Slerp(transform.position, endPoint, Time.deltaTime * 2);

            Vector3 offset = transform.position - circleCenter;


            transform.position = offset;

            yield return new WaitForSeconds(0.02f);
        }
    }
}
