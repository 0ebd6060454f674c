/*
 * At Start, sets each listed GameObject's active state and each listed Behaviour's enabled flag
 * after that entry's own delay. Each entry gets its own coroutine, all timed from Start, so delays
 * do not add up.
 */
using UnityEngine;
using System.Collections;

public class EnableComponetGameobject : MonoBehaviour
{
	[Space(10)]
    public SequenceA[] GameObjects;
	
	[Space(10)]
    public SequenceB[] Scripts;

	void Start ()
	{
        foreach (SequenceA GO in GameObjects)
        {
            StartCoroutine(EnableGO(GO.TheGameObject, GO.SetState, GO.Delay));
        }

        foreach (SequenceB BH in Scripts)
        {
            StartCoroutine(EnableBH(BH.TheScript, BH.SetState, BH.Delay));
        }
    }

    /// <summary>
    /// If this object is deactivated or destroyed before a delay ends, the coroutine stops and that
    /// change never happens.
    /// </summary>
    IEnumerator EnableGO(GameObject GO, bool State, float Delay)
    {
        yield return new WaitForSeconds(Delay);

        GO.SetActive(State);

    }

    IEnumerator EnableBH(Behaviour BH, bool State, float Delay)
    {
        yield return new WaitForSeconds(Delay);

        BH.enabled = State;

    }

    [System.Serializable]
    public class SequenceA
    {
        public GameObject TheGameObject;
        public bool SetState;
        public float Delay;
    }

    [System.Serializable]
    public class SequenceB
    {
        public Behaviour TheScript;
        public bool SetState;
        public float Delay;
    }
}
