using UnityEngine;
using UnityEngine.UI;

public class GameData : MonoBehaviour
{
    public static GameData instance;
    public LevelDataType.LevelInformation[] allLevelInformation;

    void Awake()
    {
        // A second GameData destroys only the component on the first instance, not its GameObject,
        // and the newcomer never becomes the instance.
        if (instance != null)
        {
            Destroy(instance);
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
