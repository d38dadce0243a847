/*
 * Keeps the fish count in a singleton that survives scene loads, loading it from SaveManager in
 * the first instance's Awake and writing it back and saving on every AddFish.
 */
using UnityEngine;

public class FishManager : MonoBehaviour
{
    private const string FISH_COUNT_KEY = "fish";
    private static FishManager instance = null;

    public static FishManager Instance
    {
        get
        {
            return instance;
        }
    }

    //  魚の所持数
    public int fishCount { get; private set; }

    public static string FISH_KEY{ get { return FISH_COUNT_KEY; } }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            fishCount = SaveManager.Instance.GetInt(FISH_KEY, 0, false);
            Debug.Log("魚は" + fishCount + "こ持っています"); 
        }
        else
        {
            // A second copy, e.g. from reloading the scene, destroys itself so Instance keeps the
            // first.
            Destroy(gameObject);
        }
    }
    public void AddFish(int addValue)
    {
        fishCount += addValue;
        // Negative results clamp to 0: 5 plus -8 gives -3, stored as 0.
        fishCount = fishCount < 0 ? 0 : fishCount;
        SaveManager.Instance.SetInt(FISH_KEY, fishCount, false);
        SaveManager.Instance.Save();
    }

    public bool isFishEnough(int cost)
    {
        if (cost <= fishCount)
        {
            return true;
        }
        return false;
    }
}
