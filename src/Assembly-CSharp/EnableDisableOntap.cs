/*
 * Inverts the active state of each target when this object gets an OnClick message, so a second
 * click restores the first state.
 */
using UnityEngine;

public class EnableDisableOntap : MonoBehaviour {

    [Space(10)]
    [Tooltip("Will invert current state of gameobject on tap")]
    public GameObject[] Targets;

    // Raises the click event
    protected virtual void OnClick()
    {
        foreach (GameObject GO in Targets)
        {
            GO.SetActive(!GO.activeSelf);
        }
    }
}
