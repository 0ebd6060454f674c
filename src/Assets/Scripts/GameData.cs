using UnityEngine;

// The scene references of the loaded level
[ExecuteInEditMode]
public class GameData : MonoBehaviour
{
    public static GameData Instance;

    public PlayerController PlayerController;
    public PathController PathController;

    void Awake()
    {
        Instance = this;
    }
}
