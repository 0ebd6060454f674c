/*
 * Keeps one persistent tracker of four statue puzzles across scene loads, seeded from the saved
 * flags in SavingScenes.Saver. Each frame, the first inactive trigger in the scene's
 * PuzzleTrackerStore whose puzzle is unopened is marked opened and saved, and its level is loaded.
 * After each load, UpdateStuff hides opened triggers, shows the matching statue stage and plays
 * the success sound.
 */
using UnityEngine;

public class StatuePuzzleTrackerScript : MonoBehaviour
{
  
    private PuzzleTrackerStore PTS;

    //this tells the script what the name of the level built by unity is
    public string[] PuzzleLevelName;

    public bool PuzzleOpened01;    
    public bool PuzzleOpened02;
    public bool PuzzleOpened03;
    public bool PuzzleOpened04;

    private int PuzzlesCompleted;


    //this makes it so that when you get to the emptiness, you wont load puzzles again
    private bool IsLoadingLevel;

    public static StatuePuzzleTrackerScript SPTS = null;
    // Use this for initialization

    private void Awake()
    {      
        // Only the first instance survives; later copies brought in by scene loads destroy
        // themselves before touching shared state.
        if (SPTS != null)
        {
            Destroy(this.gameObject);
            return;
        }
        SPTS = this;
        DontDestroyOnLoad(this.gameObject);

        Debug.Log(SavingScenes.Saver);


        PuzzleOpened01 = SavingScenes.Saver.PuzzleOpened01;
        PuzzleOpened02 = SavingScenes.Saver.PuzzleOpened02;
        PuzzleOpened03 = SavingScenes.Saver.PuzzleOpened03;
        PuzzleOpened04 = SavingScenes.Saver.PuzzleOpened04;


        // Count of opened puzzles, 0 to 4, which later picks the statue stage to show.
        PuzzlesCompleted = 0;
        if (PuzzleOpened01) PuzzlesCompleted++;
        if (PuzzleOpened02) PuzzlesCompleted++;
        if (PuzzleOpened03) PuzzlesCompleted++;
        if (PuzzleOpened04) PuzzlesCompleted++;

        UpdateStuff();
    }

    void Update()
    {
        //Make sure we are not loading a level, and the puzzle store was found
        if (!IsLoadingLevel && PTS != null)
        {
            //check for any triggers that have been activated, treat it as solved and load its level
            if (!PTS.PuzzleTrigger01.activeSelf && !PuzzleOpened01)
            {
                // Blocks further trigger checks until UpdateStuff clears the flag after the next
                // scene load; the else-if chain handles at most one puzzle per frame.
                IsLoadingLevel = true;
                PuzzleOpened01 = true;
                SavingScenes.Saver.PuzzleOpened01 = true;

                // PuzzleLevelName needs at least four entries, indexed 0 to 3 for puzzles 1 to 4.
                SceneLoader.LoadLevel(PuzzleLevelName[0]);
                
                PuzzlesCompleted++;

                
            }
            else if (!PTS.PuzzleTrigger02.activeSelf && !PuzzleOpened02)
            {
                IsLoadingLevel = true;
                PuzzleOpened02 = true;
                SavingScenes.Saver.PuzzleOpened02 = true;

                SceneLoader.LoadLevel(PuzzleLevelName[1]);

                PuzzlesCompleted++;
                

            }
            else if (!PTS.PuzzleTrigger03.activeSelf && !PuzzleOpened03)
            {
                IsLoadingLevel = true;
                PuzzleOpened03 = true;
                SavingScenes.Saver.PuzzleOpened03 = true;

                SceneLoader.LoadLevel(PuzzleLevelName[2]);

                PuzzlesCompleted++;

               


            
            }
            else if (!PTS.PuzzleTrigger04.activeSelf && !PuzzleOpened04)
            {
                IsLoadingLevel = true;
                PuzzleOpened04 = true;
                SavingScenes.Saver.PuzzleOpened04 = true;

                SceneLoader.LoadLevel(PuzzleLevelName[3]);

                PuzzlesCompleted++;

               


            }
        }

        
    }

    void UpdateStuff()
    {
        // Re-arms trigger checks and drops the old store reference before searching the current
        // scene by object name.
        IsLoadingLevel = false;

        PTS = null;
        GameObject Store = GameObject.Find("StatueTrackerPuzzleStore");
        if (Store != null)
        {
            PTS = Store.GetComponent<PuzzleTrackerStore>();
        }
        // If this scene has no store, nothing else is updated and Update stays idle.
        if (PTS == null) return;

        if (PuzzleOpened01)
        {
            PTS.PuzzleTrigger01.SetActive(false);
        }
        
        if (PuzzleOpened02)
        {
           
            PTS.PuzzleTrigger02.SetActive(false);
        }

        if (PuzzleOpened03)
        {
            
            PTS.PuzzleTrigger03.SetActive(false);
        }    

        if (PuzzleOpened04)
        {
          
            PTS.PuzzleTrigger04.SetActive(false);
        }

        if (PuzzleOpened01 && PuzzleOpened02 && PuzzleOpened03 && PuzzleOpened04)
            
            PTS.AllPuzzleComplete.SetActive(false);
        
        

        //lets set up the changing statue parts
        if (PuzzlesCompleted > 0 && PuzzlesCompleted <= 4 && PTS.EnableObjects[PuzzlesCompleted - 1] != null)
        {
            foreach (GameObject obj in PTS.EnableObjects)
            {
               
                obj.SetActive(false);
            }

            PTS.EnableObjects[PuzzlesCompleted - 1].SetActive(true);
        }


        if (PuzzlesCompleted > 0 && PTS.CorrectSound != null)
        {
            // Calling Stop before Play restarts the clip; it plays on every scene load that finds
            // a store once any puzzle is done.
            PTS.CorrectSound.Stop();
            PTS.CorrectSound.Play();
        }


        
    }

    bool RemoveOnNext;

    void OnLevelWasLoaded()
    {
        UpdateStuff();

        if (RemoveOnNext)
        {
            Destroy(this.gameObject);
            return;
        }

        // RemoveOnNext is set only after a store scene has been refreshed, so the tracker is
        // destroyed on the load that follows.
        if (PuzzleOpened01 && PuzzleOpened02 && PuzzleOpened03 && PuzzleOpened04)
        {
            if (PTS != null)
                RemoveOnNext = true;
        }
    }
}
