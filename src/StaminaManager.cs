/*
 * Keeps the heart count as a persistent singleton. The first instance loads it from SaveManager
 * under "stamina", defaulting to 0, and each AddStamina clamps it at 0 and saves at once.
 */
using UnityEngine;

/// <summary>
/// ハート（スタミナ）の所持数を管理するクラス
/// 走るたびに1つ使う
/// </summary>
public class StaminaManager : MonoBehaviour
{
    private const string STAMINA_COUNT_KEY = "stamina";
    private static StaminaManager _instance = null;

    public static StaminaManager instance
    {
        get
        {
            return _instance;
        }
    }

    //  ハートの所持数
    public int staminaCount { get; private set; }

    private void Awake()
    {
        // Later copies, such as one in a reloaded scene, destroy themselves, so only the first
        // instance reads the saved count.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            staminaCount = SaveManager.Instance.GetInt(STAMINA_COUNT_KEY, 0, false);
            Debug.Log("ハートは" + staminaCount + "こ持っています");
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// ハートを加算する（マイナスで消費）。０より下にはならない
    /// </summary>
    public void AddStamina(int addValue)
    {
        staminaCount += addValue;
        staminaCount = staminaCount < 0 ? 0 : staminaCount;
        SaveManager.Instance.SetInt(STAMINA_COUNT_KEY, staminaCount, false);
        SaveManager.Instance.Save();
    }
}
