/*
 * Drives a vertical letter wheel that the user drags with the pointer. OnPointerDown arms a drag
 * through go. Update then moves the wheel by the pointer's y change and turns a quick release into
 * momentum that decays. When the movement stops, SmoothSnap eases the wheel to the nearest
 * multiple of snapValue and stores that y in SaveLoad.instance.letterPositions[letterNum]. Start
 * puts the wheel back at that stored y on the next load. Past either end of slideLimit, the wheel
 * wraps to the other end.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;

public class ScrollingText : MonoBehaviour, IPointerDownHandler
{
    public int letterNum;

    public float sensitivity;

    public float snapValue = 10f;

    public float yValue;

    Vector2 startPos;

    Vector2 beginPos;

    Vector2 currentPos;

    float scrollForce;

    float timeTaken;

    bool go;

    public int[] slideLimit = new int[]
    {
        -4000,
        3920
    };

    // Use this for initialization
    void Start()
    {

        // The wheel goes to its saved snapped position, which yValue also takes.
        Vector3 temp = new Vector3(0, SaveLoad.instance.letterPositions[letterNum], 0);
        yValue = temp.y;
        transform.localPosition = temp;

        // Scales pointer pixels to screen size: at a height of 1080 this is 1.08, so a 108-pixel
        // drag moves the wheel 100 units.
        sensitivity = (Screen.height * 0.001f);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        startPos = Input.mousePosition;
        beginPos = startPos;
        scrollForce = 0;
        go = true;
        // A new drag ends a snap still running, so it neither overwrites the drag nor saves.
        StopAllCoroutines();
        
    }

    // Update is called once per frame
    void Update()
    {
         
        // Momentum loses 2 × deltaTime of itself each frame. Once it is at most 3 but not yet
        // zero, the else branch starts one snap and zeroes the force, so the snap does not
        // restart.
        if (Mathf.Abs(scrollForce) > 3)
        {
            scrollForce -= (scrollForce * Time.deltaTime *2);
            Vector3 temp = new Vector3(0, scrollForce, 0);
            transform.localPosition += temp;
        }
        else if (scrollForce != 0)
        {
            StartCoroutine(SmoothSnap());
            scrollForce = 0;
        }
        


        
        if (go)
        {
            if (Input.GetMouseButton(0))
            {

                currentPos = Input.mousePosition;
                Vector3 temp = Vector3.zero;

                temp.y = (currentPos.y - (beginPos.y));


                transform.localPosition += temp/sensitivity;
                beginPos = currentPos;
                // This grows by 30 per second of holding, so the limit of 25 below is about 0.83
                // s.
                timeTaken += Time.deltaTime*30;

            }
            if (Input.GetMouseButtonUp(0))
            {


                Vector2 endPos = Input.mousePosition;

                // Only short drags make a fling. For example, 300 pixels over timeTaken 10 with
                // sensitivity 1 gives a force of 30 per frame.
                if (timeTaken < 25 && timeTaken > 0.01f)
                {
                    scrollForce = ((endPos.y - (startPos.y))) / timeTaken / sensitivity;
                }
                
               
                // A weak fling, or none, snaps at once instead of coasting.
                if(Mathf.Abs(scrollForce) < 1)
                {
                    StartCoroutine(SmoothSnap());
                    scrollForce = 0;
                }

                timeTaken = 0;

                go = false;
               
            }
        }

        // Wraps the wheel: below -4000 it jumps to 3920, and above 3920 it jumps to -4000.
        if (transform.localPosition.y < slideLimit[0])
        {

            transform.localPosition = new Vector3(0, slideLimit[1], 0);
            
        }
        if (transform.localPosition.y > slideLimit[1])
        {
            transform.localPosition = new Vector3(0, slideLimit[0], 0);
        }

    }
    IEnumerator SmoothSnap()
    {

        Vector3 oldPos = transform.localPosition;

        float newY = transform.localPosition.y;

        float time = 0;



        // Rounds to the nearest multiple of snapValue: a y of 127 with a snapValue of 10 becomes
        // 12.7, then 13, then 130.
        newY /= snapValue;
        newY = Mathf.Round(newY);
        newY *= snapValue;

        print(newY);
        while (time < 1)
        {

            transform.localPosition = Vector3.Lerp(oldPos, new Vector3(oldPos.x, newY, oldPos.z), time);

            time += Time.deltaTime * 2;

            yield return new WaitForSeconds(0.02f);
        }
        yValue = newY;
        // The last step of the loop can leave time below 1, so this lands the wheel exactly on
        // newY.
        transform.localPosition = new Vector3(0, newY, 0);
        // Stores the absolute snapped y, which Start restores on the next load.
        SaveLoad.instance.letterPositions[letterNum] = yValue;
    }
   


}
