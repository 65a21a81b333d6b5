/*
 * When enabled, gives this object's particle system and material to the gameplay Ball, or to the
 * menu ball when ballScript is null. Unless keepMat is set, the trail material takes the ball
 * material's texture.
 */
using UnityEngine;

public class BallCosmetic : MonoBehaviour
{
    public Ball ballScript;
    public BallMenu ballMenuScript;

    public bool dontChange;
    public bool keepMat;

    void OnEnable()
    {
        if (ballScript != null)
        {
            if (!dontChange)
            {
                ballScript.trail = GetComponent<ParticleSystem>();
            }
            ballScript.ballTexture = GetComponent<Renderer>().material;

            if (!keepMat)
            {
                GetComponent<ParticleSystemRenderer>().trailMaterial.mainTexture = ballScript.ballTexture.mainTexture;
            }
        }
        else
        {
            // With ballScript empty, ballMenuScript must be assigned.
            if (!dontChange)
            {
                ballMenuScript.trail = GetComponent<ParticleSystem>();
            }
            ballMenuScript.ballTexture = GetComponent<Renderer>().material;

            if (!keepMat)
            {
                GetComponent<ParticleSystemRenderer>().trailMaterial.mainTexture = ballMenuScript.ballTexture.mainTexture;
            }
        }
    }
}
