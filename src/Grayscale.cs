using UnityEngine;
using System.Collections;

public class Grayscale : MonoBehaviour
{
    public Material material;

    // 0 is full colour, 1 full gray.
    public float blend;

    Coroutine fade;

    public void Blend(bool gray)
    {
        if (fade != null)
        {
            StopCoroutine(fade);
        }
        fade = StartCoroutine(Fade(gray ? 1 : 0));
    }

    IEnumerator Fade(float target)
    {
        // One unit per second, so a full fade takes about a second.
        while (blend != target)
        {
            blend = Mathf.MoveTowards(blend, target, Time.deltaTime);
            yield return null;
        }

        if (blend == 0)
        {
            enabled = false;
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        material.SetFloat("_Blend", blend);
        Graphics.Blit(source, destination, material);
    }
}
