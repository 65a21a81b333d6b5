using UnityEngine;
using System.Collections;

public class MovingHoop : MonoBehaviour
{
    public bool loopVert;
    public bool loopHor;
    public float vertBoundary;
    public float horBoundary;
    public float speed = 0.01f;

    Coroutine move;

    public void MoveHoop()
    {
        if (move != null)
        {
            StopCoroutine(move);
        }
        move = StartCoroutine(Move());
    }

    IEnumerator Move()
    {
        float x = horBoundary;
        float y = vertBoundary;
        float top = vertBoundary;

        while (true)
        {
            Vector3 startPos = transform.localPosition;
            Vector3 newPos = new Vector3(x, y, transform.localPosition.z);
            float tim = 0;

            // Counts t rather than comparing positions, since a + (b - a) need not equal b exactly.
            // speed must be positive: 0.01 takes 100 fixed steps.
            while (tim < 1)
            {
                tim += speed;
                transform.localPosition = Vector3.Lerp(startPos, newPos, tim);
                yield return new WaitForFixedUpdate();
            }

            // loopHor mirrors the horizontal target like Balloon; loopVert goes between 0 and vertBoundary.
            float nextX = loopHor ? -x : x;
            float nextY = loopVert ? (y == top ? 0 : top) : y;

            if (nextX == x && nextY == y)
            {
                yield break;
            }
            x = nextX;
            y = nextY;
        }
    }
}
