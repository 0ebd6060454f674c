using UnityEngine;
using System.Collections;

public class PinLightEnd : MonoBehaviour
{
    private bool EndIsNigh;
    private float Wait;
    public float WaitBeforeChange = 3;

    private UITexture Fade;

    /// <summary>
    /// Starts at 0.1 and grows 10% per frame, reaching about 1 after 25 frames.
    /// </summary>
    private float ScaleNAlpha = 0.1f;
    public int NextSceneNumber;

	// Use this for initialization
	void Start ()
    {
        Fade = GetComponent<UITexture>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(EndIsNigh)
        {
            // The visual ending starts 2.7 seconds in, independent of the scene load.
            if(Wait > 2.7f)
            {
                // Setups the end
                Fade.alpha = ScaleNAlpha/1000; //  /1000 should fade it off just before loading, but this doesn't really work all the time, so we fade inside the shader it self
                transform.localScale = new Vector3(ScaleNAlpha,ScaleNAlpha,1);
                transform.localEulerAngles -= new Vector3(0,0,10);
                ScaleNAlpha *= 1.1f;
            }
            else
            {
                Wait += Time.deltaTime;
            }
        }
	}

    public void StartEnd()
    {
        // Needs objects named "SoundEnding" and "RingBackEndSpin" in the scene, or Find returns
        // null and this throws.
        GameObject.Find("SoundEnding").GetComponent<AudioSource>().Play();
        GameObject.Find("RingBackEndSpin").GetComponent<BackRingSpinEnd>().PlaySound();
        EndIsNigh = true;
        StartCoroutine(LoadNextScene());
    }

    IEnumerator LoadNextScene()
    {
        // The load is timed separately from the visual: with the default 3, the scale and spin run
        // for about 0.3 seconds before the scene changes.
        yield return new WaitForSeconds(WaitBeforeChange);
        Application.LoadLevel(NextSceneNumber);
    }
}
