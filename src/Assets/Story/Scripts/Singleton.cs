using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
  public static T Instance;
  
  void Awake ()
  {
    // Only the first one lives, and it lives across levels
    if(Instance != null)
    {
      Destroy(gameObject);
      return;
    }
    
    Instance = this as T;
    DontDestroyOnLoad(gameObject);
    
    Initialize();
  }
  
  protected virtual void Initialize ()
  {
  }
}
