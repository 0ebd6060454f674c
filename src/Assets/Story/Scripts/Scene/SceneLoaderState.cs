/// <summary>
/// Scene loading is either still under way or finished.
/// </summary>
public enum SceneLoaderState
{
  Loading,
  Done
}
