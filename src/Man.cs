/*
 * Makes a figure jump at random intervals. Each Jump sets the animator's Jump bool briefly and
 * schedules the next jump 2 to 5 seconds later. Disabling cancels any pending jump, and
 * re-enabling schedules a new one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Man : MonoBehaviour {

    Animator anim;
    public Material[] colour;

    void Start () 
    {
        // Random.Range with integer bounds excludes the maximum, so only colour[0] or colour[1] is
        // picked.
        GetComponentInChildren<Renderer>().material = colour[Random.Range(0, 2)];
        anim = GetComponent<Animator>();
        anim.enabled = false;
        // OnEnable has already scheduled a Jump on the first activation; keep one chain.
        CancelInvoke("Jump");
        Invoke("Jump", Random.Range(0f, 2f));

    }
    void OnEnable()
    {
        Invoke("Jump", Random.Range(0f, 2f));
    }
    void Jump()
    {
        // If the grandparent object is inactive, no jump happens and the chain stops until
        // OnEnable schedules a new one.
        if (transform.parent.transform.parent.gameObject.activeSelf == true)
        {
            anim.enabled = true;
            anim.SetBool("Jump", true);
            StartCoroutine(TurnOff());
            Invoke("Jump", Random.Range(2f, 5f));
        }
    }
    IEnumerator TurnOff()
    {
        yield return new WaitForSeconds(0.2f);
        anim.SetBool("Jump", false);
        yield return new WaitForSeconds(0.1f);
        // The animator is switched off 0.3 s after the jump starts, so it only runs during the
        // short jump pulse.
        anim.enabled = false;
    }
    void OnDisable()
    {
        CancelInvoke ("Jump");
    }
}
