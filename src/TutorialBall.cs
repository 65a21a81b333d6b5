/*
 * Drives a basketball that the player aims by dragging from the shoot line's screen position and
 * launches on mouse release or Space, counting a basket when it enters a Ring trigger and then a
 * Net trigger. Launch, the collision and trigger handlers, and Update's fall check all end a shot
 * through TimeOut or Reset, which start ReturnBall to bring the ball back to just above the shoot
 * line. The shared PhysicMaterial's bounciness changes by phase: 0.99 while waiting, 0.8 in
 * flight, 0 while returning. Launch acts only while launched is false and timeSince is zero, which
 * hold again only once ReturnBall finishes or the object is re-enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class TutorialBall : MonoBehaviour {
    public Camera cam; 
    public GameObject line;
    public GameObject powerBar;
    public bool launched;
    public AudioSource audSource;
    public AudioSource audBounce;
    public AudioSource audInterface;
    public AudioClip[] sounds;
    /// <summary>
    /// Launch direction and strength, rewritten every physics step while the mouse button is held
    /// and again at launch.
    /// </summary>
    public Vector3 force;
    public Transform hoopPoint;
    public GameObject balloonPop;
    public Material ballTexture;
    /// <summary>
    /// Set when the ball passes the Ring trigger; a Net contact counts as a basket only while this
    /// is true, and Reset clears it.
    /// </summary>
    bool ring = false;
    public float wind;
    /// <summary>
    /// False from launch until the first collision of the shot; wind is applied only while it is
    /// false.
    /// </summary>
    bool attempt = false;
    /// <summary>
    /// Score snapshot taken by Reset; TimeOut adds one and compares it with the current score.
    /// </summary>
    int lastScore;
    public float timeSince;
    public PhysicMaterial bounce;
    public Vector3 resetPosition;
    public bool camScan;
    public bool trailEnabled;
    public ParticleSystem trail;
    LevelManager levelScript;
    Vector2 mousePos;
    Vector2 mouseStart;

    bool fading = false;
    Coroutine fade;

    public bool noAim;
    public bool noPower;


    // Use this for initialization
    void Awake () {
        line.SetActive(false);
        r = GetComponent<Rigidbody>();
        // Lets the body keep simulating at very small speeds instead of going to sleep.
        r.sleepThreshold = 0.01f;
        levelScript = GameManager.instance.levelScript;
    }
    void OnEnable()
    {
        r.velocity = Vector3.zero;
        r.useGravity = true;
        timeSince = 0;
        // Waiting-state bounciness, the same value ReturnBall restores.
        bounce.bounciness = 0.99f;
        ResetColor();
    }

    // Update is called once per frame
    void Update()
    {
        // Presses are ignored with no lives left or while a UI element is selected.
        if (Input.GetMouseButtonDown(0) && GameManager.instance.lives > 0 && EventSystem.current.currentSelectedGameObject == null)
        {
            if (!noAim)
            {
                line.SetActive(true);
            }
            if (noPower)
            {
                powerBar.SetActive(false);
            } else
            {
                powerBar.SetActive(true);
            }
        }
        if (Input.GetMouseButtonUp(0) && GameManager.instance.lives > 0 && EventSystem.current.currentSelectedGameObject == null)
       {
            line.SetActive(false);
            Launch();
        }
       if (Input.GetKeyDown(KeyCode.Space) && GameManager.instance.lives > 0)
        {
            Launch();
        }
        if (launched)
        {
            // This timer feeds Launch's guard and the Court rule below; dropping under y = -10
            // also ends the shot.
            timeSince += Time.deltaTime;
            if (transform.position.y < -10)
            {
                TimeOut();
            }
        }

    }
    public float bounceHeight = 12;
    public float friction = 0.1f;

    public float clickMultiplier = 20f;
    public Color nextColor = Color.gray;
    public Rigidbody r;
    public float fakeForce = 360;
    private void FixedUpdate()
    {
        r.inertiaTensorRotation = new Quaternion(0.01f, 0.01f, 0.01f, 1);
        // Opposes the current spin in proportion to friction, so spin decays.
        r.AddTorque(-r.angularVelocity * friction);
        if (launched)
        {
            // Wind pushes toward -X only until the shot's first collision.
            if (wind > 0 && attempt == false)
            { 
                r.AddForce((Vector3.left) * wind);
            }
        }
        // Same aim and power formula as Launch, repeated while the button is held so force tracks
        // the drag.
        if (Input.GetMouseButton(0))
        {
            mouseStart = Camera.main.WorldToScreenPoint(GameManager.instance.shootLine.position);
            mousePos = Input.mousePosition;
            force = ((Quaternion.Euler(0, cam.transform.localEulerAngles.y, 0) * new Vector3(mouseStart.x, 0, mouseStart.y) - Quaternion.Euler(0, cam.transform.localEulerAngles.y, 0) * new Vector3(mousePos.x, 0, mousePos.y)).normalized);
            float distance = Vector3.Distance(mouseStart, mousePos) * clickMultiplier;
            force = (force * distance + Vector3.up * distance * 2.5f) / Screen.height * 800;
        }
    }
    public void Launch()
    {
        // Both conditions are restored only at the end of ReturnBall or in OnEnable, so a ball in
        // flight or returning cannot be relaunched.
        if (timeSince == 0 && launched == false)
        {
            attempt = false;
            CancelInvoke("TimeOut");
            bounce.bounciness = 0.8f;
            if (trailEnabled && trail != null)
            {
                trail.Play();
            }
            launched = true;
            if (GameManager.instance.noSound == false)
            {
                audSource.PlayOneShot(sounds[4]);
            }
            // Direction runs from the cursor to the shoot line's screen point, laid on the XZ
            // plane and turned by the camera's yaw, so dragging back from the line shoots forward.
            mousePos = Input.mousePosition;
            mouseStart = Camera.main.WorldToScreenPoint(GameManager.instance.shootLine.position);
            if (!noAim)
            {
                force = ((Quaternion.Euler(0, cam.transform.localEulerAngles.y, 0) * new Vector3(mouseStart.x, 0, mouseStart.y) - Quaternion.Euler(0, cam.transform.localEulerAngles.y, 0) * new Vector3(mousePos.x, 0, mousePos.y)).normalized);
            } else
            {
                force = cam.transform.forward;
            }
            print(force);
            r.velocity = Vector3.zero;
            // Torque about an axis turned 90 degrees around Y from the shot direction.
            r.AddTorque(Quaternion.Euler(0, -90, 0) * force * 200);
            float distance;
            if (!noPower)
            {
                distance = Vector3.Distance(mouseStart, mousePos) * clickMultiplier;
            } else
            {
                // Fixed power: the division by Screen.height below cancels the screen size, so
                // with fakeForce 360 the force is about 2.2 along the direction plus 5.6 upward on
                // any screen.
                distance = Screen.height / fakeForce;
            }
            // The added upward part is 2.5 times distance, and dividing by Screen.height keeps
            // drag power independent of resolution.
            force = (force * distance + Vector3.up * distance * 2.5f) / Screen.height * 800;
            r.AddForce(force);
            if (GameManager.instance.highScoreMode)
            {
                camScan = true;
            }
        }
    }

    void TimeOut()
    {
        // Reset stored the score in lastScore; if the score rose by exactly one since then, as
        // after a high-score basket, the ball only returns via Reset. Otherwise, e.g. lastScore 5
        // becoming 6 against a score still at 5, the ball is first placed 0.4 above the shoot
        // line.
        lastScore += 1;
        resetPosition = GameManager.instance.shootLine.position;
        if (lastScore != GameManager.instance.score)
        {
            resetPosition.y += 0.4f;
            transform.position = resetPosition;
            Reset();
        }
        else
        {
            Reset();
        }
    }
    private IEnumerator FadeAway()
    {
        fading = true;
        Color col = ballTexture.color;
        ballTexture.color = col;
        if (GameManager.instance.noSound == false)
        {
            audInterface.PlayOneShot(sounds[5]);
        }
        // Alpha drops by 2 per second, so the ball vanishes in about half a second before alpha is
        // restored and the shot ends through TimeOut.
        while (ballTexture.color.a > 0)
        {
            col.a -= Time.deltaTime * 2;
            ballTexture.color = col;
            yield return new WaitForEndOfFrame();
        }
        col.a = 1;
        ballTexture.color = col;
        fading = false;
        TimeOut();
    }
    public void Reset()
    {
        if (trailEnabled && trail != null)
        {
            trail.Stop();
        }
        // This drops a pending deferred TimeOut from a basket, and a running fade, so the ball isn't
        // reset twice.
        CancelInvoke("TimeOut");
        if (fading)
        {
            StopCoroutine(fade);
            fading = false;
            ResetColor();
        }
        camScan = false;
        launched = false;
        ring = false;
        // Snapshot the next TimeOut compares against to tell whether a basket was scored.
        lastScore = GameManager.instance.score;
        StartCoroutine(ReturnBall());
    }

    IEnumerator ReturnBall()
    {
        Vector3 startPosition = transform.position;
        resetPosition = GameManager.instance.shootLine.position;
        
        resetPosition.y += 0.4f;
        if (GameManager.instance.highScoreMode)
        {
            bounceHeight = 12f;
        }
        float dist = Vector3.Distance(startPosition, resetPosition);
        Vector3 dir = resetPosition - startPosition;

        // Zero bounciness keeps the ball from bouncing while it is pulled back.
        bounce.bounciness = 0;
        // With no lives left the ball is placed at once, so the loop below ends immediately.
        if (GameManager.instance.lives == 0)
        {
            transform.position = resetPosition;
        }
        while (transform.position != resetPosition) {
            dir = (resetPosition - transform.position).normalized;
            dist = Vector3.Distance(transform.position, resetPosition);
            // The pull grows with distance but acts only while the ball is low; the second force
            // damps horizontal velocity more strongly as it nears, doubling it at 0.5 units.
            if (transform.position.y < 0.7f)
            {
                r.AddForce(dir * (dist * 3) );
                r.AddForce((-new Vector3(r.velocity.x, 0, r.velocity.z)) * 1/dist);
            } 
            // Within 0.5 units the loop stops and the ball is snapped into place.
            if (dist < 0.5f) {
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        transform.position = resetPosition;
        r.angularVelocity = Vector3.zero;
        r.velocity = Vector3.zero;
        // One physics step passes at rest before bounciness returns to 0.99 and timeSince is
        // cleared, which re-enables Launch; the ball is then sent down at bounceHeight to bounce
        // in place.
        yield return new WaitForFixedUpdate();
        bounce.bounciness = 0.99f;
        fading = false;
        timeSince = 0;
        r.velocity = new Vector3(0, -bounceHeight, 0);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Ring")
        {
            ring = true;
        }
        if (col.tag == "Gem")
        {

            // A gem ends the shot: the collider is disabled so it cannot fire again before the
            // object is destroyed half a second later, and any running fade is stopped before
            // Reset.
            SaveLoad.instance.AddGem(1);
            ResetColor();
            col.GetComponentInChildren<Animator>().SetBool("Obtain",true);
            Destroy(col.gameObject, 0.5f);
            col.enabled = false;
            if (fade != null)
            {
                StopCoroutine(fade);
                fading = false;
            }
            if (GameManager.instance.noSound == false)
            {
                audInterface.PlayOneShot(sounds[10]);
            }
            Reset();
        }
        // A Net contact counts only if the ball went through the Ring trigger first.
        if (col.tag == "Net" && ring == true)
        {
            r.velocity -= r.velocity;
            if (GameManager.instance.noSound == false)
            {
                audInterface.PlayOneShot(sounds[1]);
            }
            camScan = false;
            if (GameManager.instance.courtNum == 3 && GameManager.instance.noSound == false)
            {
                audInterface.PlayOneShot(sounds[6]);
            }
            if (GameManager.instance.highScoreMode)
            {
                // The score rises before the deferred TimeOut runs, so TimeOut finds it one ahead
                // and skips the reposition.
                GameManager.instance.AddScore(1);
                
                Invoke("TimeOut",0);
            } else
            {
                // Otherwise the ball returns at once and the level script records the basket.
                Reset();
                levelScript.AddScore();
            }
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        // Bounce volume follows impact speed: 5 units per second gives 0.5.
        audSource.volume = audBounce.volume = r.velocity.magnitude * 0.1f;
        attempt = true;
        // Hitting a Boundary ends the shot at once, dropping any deferred TimeOut first so it
        // isn't run twice.
        if (col.gameObject.tag == "Boundary")
        {
            if (trailEnabled && trail != null)
            {
                trail.Stop();
            }
            CancelInvoke("TimeOut");
            TimeOut();
        }
        if (col.gameObject.tag == "Court")
        {
            if (trailEnabled && trail != null)
            {
                trail.Stop();
            }
            // If more than 4 seconds have passed since launch the shot ends outright; earlier, the
            // ball fades out first, with only one fade running at a time.
            if (launched == true)
            {
                CancelInvoke("TimeOut");
                if (timeSince > 4)
                {
                    TimeOut();
                } else
                {
                    if (fading == false)
                    {
                        fade = StartCoroutine(FadeAway());
                    }
                }
            }
        }
        // Backboard and Rim have their own sounds; every other contact, Court and Boundary
        // included, plays the generic bounce.
        if (col.gameObject.tag == "Backboard")
        {
            if (GameManager.instance.noSound == false)
            {
                audSource.PlayOneShot(sounds[2]);
            }
        }
        else if (col.gameObject.tag == "Rim")
        {
            if (GameManager.instance.noSound == false)
            {
                audSource.PlayOneShot(sounds[3]);
            }
        }
        else
        {
            if (GameManager.instance.noSound == false)
            {
                audBounce.PlayOneShot(sounds[0]);
            }
        }
    }

    IEnumerator ReturnTag(GameObject col, string name)
    {
        // Restores the given tag after 3 seconds, unless the object was destroyed meanwhile.
        yield return new WaitForSeconds(3);
        if (col != null)
        {
            col.tag = name;
        }
    }

    private void ResetColor()
    {
        Color col = ballTexture.color;
        col.a = 1;
        ballTexture.color = col;
    }

    private void OnDisable()
    {
        // Restores full opacity on the material, so a disabled ball is not left faded.
        ResetColor();
    }

   
}
