using UnityEngine;
using UnityEngine.UI;

public class GameData : MonoBehaviour
{
    public static GameData instance;
    public LevelDataType.LevelInformation[] allLevelInformation;

    void Awake()
    {
        // A second GameData destroys its own component, so the first one stays the instance.
        if (instance != null)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
    }
    /// <summary>
    /// Index is zero-based; callers pass the level number minus one, and an out-of-range index
    /// throws.
    /// </summary>
    public LevelDataType.LevelInformation getSelectedLevelInformation(int _levelNo)
    {
        return allLevelInformation[_levelNo];
    }
	
}
