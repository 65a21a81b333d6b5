using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{

	public	int		updateRate = 4;  // 4 updates per sec.

	int frameCount = 0;
	float nextUpdate = 0.0f;
	public float fps = 0.0f;
    public Text tex;

    void Start()
	{
		nextUpdate = Time.time;
	}

	void Update()
	{
		frameCount++;
		if (Time.time > nextUpdate) 
		{
			// Advances in fixed 0.25 s windows from the start time, starting afresh after a hitch
			// longer than a window. 15 frames in a window reads as 60.
			nextUpdate += 1.0f/updateRate;
			if (nextUpdate < Time.time) nextUpdate = Time.time + 1.0f/updateRate;
			fps = frameCount * updateRate;
			frameCount = 0;
            tex.text = fps.ToString();
		}
	}
}
