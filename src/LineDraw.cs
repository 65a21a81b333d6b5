/*
 * Draws an aiming line from the shoot point toward the mouse while this component is enabled. Each
 * frame it moves itself to the shoot point's screen position, turns to face the cursor and sets
 * the line length from the cursor distance.
 */
using UnityEngine;
using UnityEngine.UI;
public class LineDraw : MonoBehaviour {
    public Image line;
    public Transform arrowPivot;
    public Transform arrowPoint;

    public Transform shootPos;
    public Vector2 mouseStart;
    public Camera cam;

    private void OnEnable()
    {
        mouseStart = cam.WorldToScreenPoint (shootPos.position);
        transform.position = mouseStart;
        arrowPivot.gameObject.SetActive (true);

    }
    private void Update () {
        mouseStart = cam.WorldToScreenPoint(shootPos.position);
        transform.position = mouseStart;
        Vector2 mousePos = Input.mousePosition;
        Vector2 diff = mousePos - (Vector2)transform.position;
        
        diff.Normalize();
        transform.up = diff;
        // Fill is the distance divided by half the screen height. On a 1080-pixel-high screen, 270
        // px gives 0.5, and 540 px or more gives a full line.
        line.fillAmount = Vector3.Distance(transform.position, Input.mousePosition)/ Screen.height *2;
        arrowPivot.localEulerAngles = new Vector3(0, 0, transform.localEulerAngles.z - cam.transform.localEulerAngles.y);
        line.enabled = true;
    }
    void OnDisable()
    {
        line.enabled = false;
        arrowPivot.gameObject.SetActive (false);
    }
}
