/*
 * Moves a bird around its spot. Every 5 to 14 seconds, while its parent is active, it picks a
 * nearby point and flies forward for moveTime, turning toward that point. When the move ends, it
 * sets the Animator's Stop flag.
 */
using UnityEngine;
using System.Collections;

public class Bird : MonoBehaviour
{
    public Vector3 newPoint;
    public float moveSpeed;
    public float moveTime = 5f;
    public int moveRadius = 5;

    Animator anim;

    Vector3 startPoint;
    Coroutine move;

    void Start()
    {
        anim = GetComponentInChildren<Animator>();
        startPoint = transform.position;
        RandomPoint();
    }

    void RandomPoint()
    {
        // The next call is scheduled first, so the cycle keeps going while the parent is inactive.
        Invoke("RandomPoint", Random.Range(5, 15));
        if (transform.parent.gameObject.activeSelf)
        {
            startPoint = transform.position;
            // Integer Range excludes its max, so with radius 5 each offset runs from -4 to +5
            // units.
            newPoint = new Vector3(startPoint.x - Random.Range(-moveRadius, moveRadius), startPoint.y, startPoint.z - Random.Range(-moveRadius, moveRadius));
            // A 5 s delay can come before the last 5 s move ends; only the new move goes on.
            if (move != null)
            {
                StopCoroutine(move);
            }
            move = StartCoroutine(MoveToPoint());

            anim.SetBool("Stop", false);
        }
    }

    IEnumerator MoveToPoint()
    {
        float time = 0;
        while (time < moveTime)
        {
            transform.position += transform.forward * moveSpeed;

            Quaternion targetRotation = Quaternion.LookRotation(newPoint - transform.position);
            targetRotation.x = 0;
            targetRotation.z = 0;
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 5);
            
            // This counts ticks, not measured time: moveTime 5 gives 100 steps of 0.05.
            time += 0.05f;
            yield return new WaitForSeconds(0.05f);
        }
        anim.SetBool("Stop", true);
    }
}
