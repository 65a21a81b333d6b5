/*
 * Steers the gameplay camera each frame. It eases the position toward newPos and turns to look at
 * a point between the shot line (or ball) and the hoop, at lookHeight. It also eases the
 * orthographic size toward targetFov. Start registers the camera and its Grayscale with
 * GameManager, and disabling restores the size, rotation and position saved in Awake.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public float lookHeight = 5;
    float initialFov;
    Quaternion initialRot;

    public float targetFov;
    public float LookSpeed;

    Camera cam;
    Quaternion startRot;
    Quaternion targetRotation;

    public bool highScore;

    public Vector3 halfHalf;
    public Transform ball;
    public Transform hoop;

    public Vector3 newPos;
    public Vector3 orgPos;
    public Vector3 lookVector;

    public Ball ballScript;
    public Transform shootLine;
    public bool straightCam;

    void Awake()
    {
        startRot = transform.rotation;
        orgPos = transform.position;
        cam = GetComponent<Camera>();
        // Despite the name, the stored value is the orthographic size.
        initialFov = cam.orthographicSize;
        initialRot = transform.rotation;
    }

	// Use this for initialization
	void Start ()
    {
        GameManager.instance.camScript = this;
        GameManager.instance.grayScript = GetComponent<Grayscale>();
        targetFov = cam.orthographicSize;
	}

    void Update()
    {
        if (ballScript.camScan)
        {
            // shootLine.x + (ball.x - shootLine.x) reduces to ball.x, so while scanning the point
            // follows the ball on the ground plane.
            halfHalf = new Vector3(shootLine.position.x + (ball.position.x - shootLine.position.x), 0, shootLine.position.z + (ball.position.z - shootLine.position.z));
        }
        else
        {
            halfHalf = new Vector3(shootLine.position.x, 0, shootLine.position.z);
        }

        transform.position = Vector3.Slerp(transform.position, newPos, Time.deltaTime * 2);

        if (highScore)
        {
            // High score aims halfway to the hoop, the normal view a quarter of the way, and
            // straightCam at the point itself.
            lookVector = halfHalf + (hoop.position - halfHalf) / 2;
        }
        else
        {
            if (straightCam)
            {
                lookVector = halfHalf;
            }
            else
            {
                lookVector = halfHalf + (hoop.position - halfHalf) / 4;
            }
        }

        // The aim is computed from newPos, not the current position, so the rotation settles
        // toward its final view while the camera is still moving.
        targetRotation = Quaternion.LookRotation(new Vector3(lookVector.x, lookHeight, lookVector.z) - newPos);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2.5f);
        cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, targetFov, Time.deltaTime * 1);
    }

    void OnEnable()
    {
        transform.rotation = startRot;
    }

    void OnDisable()
    {
        cam.orthographicSize = initialFov;
        transform.rotation = initialRot;
        transform.position = orgPos;
        StopCoroutine(BallZoom());
    }

    public void ZoomCamera()
    {
        StartCoroutine(Zoom());
    }

    IEnumerator Zoom()
    {
        float fov = cam.orthographicSize;
        float tim = 0;

        // This runs about 1.1 s at 0.9 per second of deltaTime, while Update also eases the size
        // toward the same target.
        while (tim < 1)
        {
            cam.orthographicSize = Mathf.Lerp(fov, targetFov, tim);
            tim += Time.deltaTime * 0.9f;
            yield return new WaitForFixedUpdate();
        }
        print("ZOOMDONE");
    }

    IEnumerator BallZoom()
    {
        Vector3 h = hoop.position;
        while (cam.orthographicSize > targetFov + 0.01f)
        {
            Vector3 b = ball.position;
            b.y = h.y;
            yield return new WaitForSeconds(0.02f);
        }
        print("DONE");
    }
}
