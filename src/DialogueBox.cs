/*
 * Shows the dialogue line at the given index, and num must lie within the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DialogueBox : MonoBehaviour
{
    public List<string> dialogue = new List<string>();
    public Text tex;

    public void ChangeText(int num)
    {
        tex.text = dialogue[num];
    }
}
