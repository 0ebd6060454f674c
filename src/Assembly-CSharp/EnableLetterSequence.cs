/*
 * While enabled, turns on the letter after the last active one and then disables itself.
 */
using UnityEngine;

public class EnableLetterSequence : MonoBehaviour {
	
	public GameObject[] Letters;
	private int CurrentLetter;

	private void Start()
	{
	}
	
	private void Update()
	{
		CurrentLetter = Letters.Length;
		
		// Scans back from the end. For example, with letters 0 and 1 of 4 active, CurrentLetter
		// ends at 2. If every letter is already active, nothing happens and the check repeats each
		// frame.
		for ( int A = Letters.Length ; A > 0 ; A -- )
		{
			if ( !Letters[A-1].activeSelf )
			{
				CurrentLetter --;
				continue;
			}
			else
			{
				if ( Letters[A-1].activeSelf )
				{
					break;
				}
			}
		}
		
		if ( CurrentLetter < Letters.Length )
		{	
			Letters[CurrentLetter].SetActive(true);
	
			CurrentLetter ++;
		
			enabled = false;
		}
	
	}
}
