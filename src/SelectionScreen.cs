/*
 * Rotates a category carousel with horizontal swipes. A release more than 20 pixels left or right
 * of the press turns the object 180 degrees about y. It also wraps num through names and fades the
 * cloud colour to col[num]. Half a second later it shows the matching item object and text and
 * passes the category string to ShopMenu. The ready flag blocks new swipes until a turn ends.
 * Clearing shopScript.clickable makes ShopMenu's delayed button handlers ignore a swipe.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SelectionScreen : MonoBehaviour {

    public Text[] itemDescription;

    public string[] names;

    public string[] items;

    public int num;

    public GameObject[] itemObjects;

    public ShopMenu shopScript;

    public Image shopColour;

    public Image cloudColour;

    public Color[] col;

    Vector3 mousePos;

    bool ready;
    void OnEnable()
    {
        ready = true;
        ChangeText();
        // Zero angles and zero direction give no turn here; only the colour fades to col[num].
        StartCoroutine(Swipe(Vector3.up * 0, 1, col[num],Vector3.up * 0));
    }
  void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mousePos = Input.mousePosition;
            shopScript.clickable = true;
        }
        if (Input.GetMouseButtonUp(0) && ready)
        {

            Vector3 pos = Input.mousePosition;
            if(pos.x < mousePos.x - 20)
            {
                
                shopScript.clickable = false;
                ChangeNum(-1);
                StartCoroutine(Swipe(Vector3.up * 180, 1, col[num], -Vector3.up));
                // The text changes halfway through the one-second turn.
                Invoke("ChangeText", 0.5f);
                ready = false;

            }else if(pos.x > mousePos.x + 20)
            {
                shopScript.clickable = false;
                ChangeNum(1);
                StartCoroutine(Swipe(Vector3.up * -180, 1, col[num], Vector3.up));
                Invoke("ChangeText", 0.5f);
                ready = false;
            }

        }
    }


    IEnumerator Swipe(Vector3 byAngles, float inTime, Color coll, Vector3 dir)
    {

       
        var fromAngle = transform.rotation;
       

        var correctAngle = Quaternion.Euler(transform.eulerAngles + byAngles);

        // Shifting the target by 1 degree along dir sets which way Slerp turns. A +180 turn aims
        // at 179 degrees, and a -180 turn aims at -179 degrees.
        var toAngle = correctAngle * Quaternion.Euler(dir);

        Color oldCol = cloudColour.color;

        for (var t = 0f; t <= 1; t += Time.deltaTime / inTime)
        {
            transform.rotation = Quaternion.Slerp(fromAngle, toAngle, t);
            cloudColour.color = Color.Lerp(oldCol, coll, t);
            yield return null;
        }
        // The loop can exit with t just below 1, so the exact rotation is set here.
        transform.rotation = correctAngle;
        ready = true;
    }

    /// <summary>
    /// Wraps the index both ways: with 3 names, 2 + 1 becomes 0 and 0 - 1 becomes 2.
    /// </summary>
    void ChangeNum(int amount)
    {
        num += amount;
        if (num > names.Length - 1)
        {
            num = 0;
        }
        if(num < 0)
        {
            num = names.Length - 1;
        }
    }
    void ChangeText()
    {
        foreach(GameObject item in itemObjects)
        {
            item.SetActive(false);
        }
        shopScript.item = items[num];
        itemObjects[num].SetActive(true);
      
        itemDescription[0].text = names[num];
        itemDescription[1].text = names[num];
        // Only index 2 hides changeButton; every other index shows it.
        if (num == 2)
        {
            shopScript.changeButton.SetActive(false);
        }
        else
        {
            shopScript.changeButton.SetActive(true);
        }
    }

    
}
