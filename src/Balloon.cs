using UnityEngine;
using System.Collections;

public class Balloon : MonoBehaviour
{
    public float moveSpeed;
    public float horBoundary;
    public float vertBoundary;

    public void StartMoving()
    {
        StartCoroutine(Move());
    }

    IEnumerator Move()
    {
        Vector3 startPos = transform.localPosition;
        Vector3 newPos = new Vector3(horBoundary, vertBoundary, transform.localPosition.z);
        float tim = 0;

        // Lerp clamps t at 1, and the vector != allows for rounding, since start + (target - start)
        // need not equal the target. moveSpeed must be positive, or the loop never ends. For
        // example, 0.01 takes 100 fixed steps.
        while(transform.localPosition != newPos)
        {
            transform.localPosition = Vector3.Lerp(startPos, newPos, tim);
            tim += moveSpeed;
            yield return new WaitForFixedUpdate();
        }

        // Mirroring the horizontal target makes the balloon sweep back and forth.
        horBoundary = -horBoundary;

        StartCoroutine(Move());
    }
}
