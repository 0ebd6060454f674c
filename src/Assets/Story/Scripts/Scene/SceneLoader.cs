/*
 * Loads scenes behind a black panel that fades. LoadLevel stores an optional parameter, activates
 * the loader and starts LoadLevelAsync. That coroutine fades to full opacity, starts an
 * asynchronous load by index, name or next level, and holds activation until progress reaches 0.9.
 * It then activates the scene and fades out, which also deactivates the loader. Update copies
 * currentAlpha to the panel every frame, so Fade only changes that field.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader : Singleton<SceneLoader> 
{
  public static SceneLoaderState State = SceneLoaderState.Done;
  
  public static void BGRColour (Color C)
  {
    Instance.ChangeNow(C);
  }
  
  private void ChangeNow (Color C)
  {
    bgrBlack.color = C;
  }
  
  public static void LoadLevel(string level, object param = null, int levelNo = -1)
  {
    Instance.param = param;
    
    Instance.gameObject.SetActive(true);
    
    // A non-negative levelNo takes precedence over the name.
    if(levelNo >= 0) 
      Instance.StartCoroutine(Instance.LoadLevelAsync(null, levelNo));
    else 
      Instance.StartCoroutine(Instance.LoadLevelAsync(level));
  }
  
  public static void FadeOut()
  {
    if(Instance != null) Instance.StartCoroutine(Instance.FadeOutCrt());
  }
  
  public float currentAlpha = 1f;
  
  [SerializeField]
  private UIPanel panel;
  [SerializeField]
  private UITexture bgrBlack;
  
  private object param;
  public float fadingSpeed = 1f;

  private AsyncOperation async;
  
  public static T GetParam<T> (T defaultValue)
  {
    // The parameter is cleared on the first read, so later calls get defaultValue. A stored value
    // of another type makes the cast throw.
    if(Instance.param == null) return defaultValue;
    
    var val = (T)Instance.param;
    Instance.param = null;
    return val;
  }
  
	// Use this for initialization
	void Start ()
	{
    panel.alpha = 0f;
    Instance.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		panel.alpha = currentAlpha;
	}

  private IEnumerator LoadLevelAsync(string level, int LevelNo = -1) 
  {
    Debug.Log("### Started Loading");
    
    State = SceneLoaderState.Loading;
    bgrBlack.enabled = true;
    
    yield return StartCoroutine(Fade(1f));

    if(!string.IsNullOrEmpty(level))
    {
      async = Application.LoadLevelAsync(level);
    }
    else if(LevelNo >= 0)
    {
      async = Application.LoadLevelAsync(LevelNo);
	}
    else
    {
        async = Application.LoadLevelAsync(Application.loadedLevel + 1);
    }
	async.allowSceneActivation = false;
    
    var maxWait = 10;
    // Progress stops at 0.9 while activation is held back. The loop polls once a second for up to
    // 10 tries; if the tries run out, the scene is not activated and State stays Loading.
    while(async.progress < 0.9f && maxWait > 0)
	{
      Debug.Log("Loading " + Mathf.Lerp(0f, 100f, async.progress) + "%");
      
      yield return new WaitForSeconds(1f);
      
      maxWait--;
    }
    
    if(async.progress >= 0.9f)
    {
        async.allowSceneActivation = true;

        yield return StartCoroutine(FadeOutCrt());
        State = SceneLoaderState.Done;
    }
    else if(maxWait <= 0) 
	{
      Debug.Log("### Was Error");
      yield break;
	}
	
  }
  
  private IEnumerator FadeOutCrt()
  {
    yield return StartCoroutine(Fade(0f));
    
    Instance.gameObject.SetActive(false);
  }
  
  private IEnumerator Fade(float targetAlpha)
  {
    targetAlpha = Mathf.Clamp01(targetAlpha);
    // The fade always starts from the opposite end: a target of 0 starts at 1, and any other
    // target starts at 0. At fadingSpeed 1, a full fade takes about one second.
    currentAlpha = targetAlpha == 0 ? 1 : 0;
    
    while(currentAlpha != targetAlpha)
    {
      currentAlpha = Mathf.MoveTowards(currentAlpha, targetAlpha, Time.deltaTime * fadingSpeed);
      yield return 0;
    }
  }
}
