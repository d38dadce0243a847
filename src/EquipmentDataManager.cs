/*
 * Keeps one persistent registry of the equipment components found on the serialized EquipDataObj
 * objects, keyed by object name, with owned counts read from and written to SaveManager under keys
 * built from the cat id and LocalKey. SetUp must run before any lookup: it loads counts, caps them
 * by rarity, fills dat, then groups the entries per cat into equipDataAsNekoKind. Other methods
 * find entries by name or by cat id plus numeric LocalKey, build description text from parameter
 * and skill components, and add maximum-value suffixes in the Gallery scene. Counts are saved on
 * each increase, and on pause and quit once the tutorial has ended.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; 
using UnityEngine.UI;

public class EquipmentDataManager : MonoBehaviour {
    /// <summary>
    /// Guards SetUp so the dictionaries are filled once; a second pass would call dat.Add with the
    /// same names and throw.
    /// </summary>
    private bool isSetUp=false;
    private Dictionary<string, EquipmentData> dat; // 装備品を入れる
    private Dictionary<NekoData.NekoId, List<EquipmentData>> equipDataAsNekoKind; // 猫ごとの装備を入れる
    [SerializeField]private GameObject[] EquipDataObj;
    /// <summary>
    /// Indexed by the rarity enum cast to int, so it needs an entry for every rarity value in use.
    /// </summary>
    public int[] maxPossessionNum; // 最大所持数

    private static EquipmentDataManager instance = null;
    public static EquipmentDataManager Instance { get { return instance; } }
    void Awake(){
        // The first instance wins; any later copy, such as one in a reloaded scene, destroys
        // itself before touching the dictionaries.
        if (instance != null) { // シーン上の余分は消す
            Destroy(gameObject);
            return;
        }
        instance = this;
        dat = new Dictionary<string, EquipmentData>();
        equipDataAsNekoKind = new Dictionary<NekoData.NekoId, List<EquipmentData>>();
        DontDestroyOnLoad(gameObject); // シーン跨いでも生存
    }

    // --- 初期化処理 ---
    public void SetUp() {
        if (isSetUp == false) {
            for (int i=0; i < EquipDataObj.Length; i++) {
                EquipmentData data = EquipDataObj[i].GetComponent<EquipmentData>();
                // Save key example: Id 2 and LocalKey "01" give "Neko[2]01".
                data.Count = SaveManager.Instance.GetInt("Neko[" + (int)data.Id + "]" + data.LocalKey); // セーブデータから所持数のインポート
                int maxPossession = maxPossessionNum[(int)data.rarity];
                // Example: a rarity cap of 5 with a saved count of 7 leaves Count at 5; the capped
                // value is not written back here.
                if (maxPossession < data.Count) data.Count = maxPossession;
                // Dictionary.Add throws if two equipment objects share a name.
                dat.Add(EquipDataObj[i].name, data);
            }
            // 猫ごとの装備リストを作成する
            for (int j = 0; j < (int)NekoData.NekoId.ID_MAX; j++) {
                List<EquipmentData> dataList = CreateEquipmentDataAsNekoKindList((NekoData.NekoId)j);
                equipDataAsNekoKind.Add((NekoData.NekoId)j, dataList);
            }
            isSetUp = true;
        }
    }
    // --- 表示する装備データのリストを返す ---
    public List<EquipmentData> GetEquipmentDataList(NekoData.NekoId nekoId) {
        // Returns a new list so callers can reorder or filter it without changing the stored one;
        // the elements themselves are shared.
        return new List<EquipmentData>(equipDataAsNekoKind[nekoId]);
    }
    // --- 猫ごとの装備データリストの作成 ---
    List<EquipmentData> CreateEquipmentDataAsNekoKindList(NekoData.NekoId nekoId) {
        List<EquipmentData> dataList = new List<EquipmentData>();
        for (int i = 0; i < EquipDataObj.Length; i++) {
            EquipmentData data = EquipDataObj[i].GetComponent<EquipmentData>();
            // Entries keep the order of EquipDataObj.
            if (data.Id == nekoId) {
                if (dat.ContainsKey(EquipDataObj[i].name))
                    dataList.Add(dat[EquipDataObj[i].name]);
            }
        }
        return dataList;
    }

    // --- データ取得系として使う処理 ---
    private EquipmentData GetEquipmentData(NekoData.NekoId nekoId, int equipId) {
        for (int i = 0; i < EquipDataObj.Length; i++) {
            EquipmentData data = EquipDataObj[i].GetComponent<EquipmentData>();
            if (data.Id == nekoId) {
                if (dat.ContainsKey(EquipDataObj[i].name)) { // 同じ猫ならば装番号の一致していれば返す
                    // int.Parse throws if LocalKey is not numeric; a LocalKey of "01" matches
                    // equipId 1.
                    if (equipId == int.Parse(data.LocalKey))
                        return dat[EquipDataObj[i].name];
                }
            }
        }
        return null;
    }
    public EquipmentData GetEquipmentData(string key) {
        if (dat.ContainsKey(key))
            return dat[key];
        return null;
    }
    /// <summary>
    /// Same search as the private lookup, but returns the name used as the dat key.
    /// </summary>
    public string GetEquipmentDataKey(NekoData.NekoId nekoId, int equipId) {
        for (int i = 0; i < EquipDataObj.Length; i++) {
            EquipmentData data = EquipDataObj[i].GetComponent<EquipmentData>();
            if (data.Id == nekoId) {
                if (dat.ContainsKey(EquipDataObj[i].name)) { // 同じ猫ならば装番号の一致していれば返す
                    if (equipId == int.Parse(data.LocalKey))
                        return EquipDataObj[i].name;
                }
            }
        }
        return null;
    }
    public EquipmentData GetNowEquipmentData() {
        // If the stored key is not in dat, the result is null.
        string key = PlayerDataManager.Instance.equipKey;
        Debug.Log("EquipKey : " + key);
        return GetEquipmentData(key);
    }
    public Component[] GetEquipmentParamater(string key) {
        for (int i = 0; i < EquipDataObj.Length; i++) {
            EquipmentData data = EquipDataObj[i].GetComponent<EquipmentData>();
            // 指定のObjと名前が一致していれば
            if (data.name == key) {
                return data.GetComponents(typeof(InterfaceParameter)); // paramのコンポーネントを取得
            }
        }
        return null;
    }
    public Component[] GetEquipmentSkill(string key) {
        for (int i = 0; i < EquipDataObj.Length; i++) {
            EquipmentData data = EquipDataObj[i].GetComponent<EquipmentData>();
            // 指定のObjと名前が一致していれば
            if (data.name == key) {
                return data.GetComponents(typeof(InterfaceSkill)); // Skillのコンポーネントを取得
            }
        }
        return null;
    }

    /// <summary>
    /// Reloads counts from the save without applying the rarity cap that SetUp applies.
    /// </summary>
    public void UpdateEquipmentData() {
        foreach (var data in dat) {
            data.Value.Count = SaveManager.Instance.GetInt("Neko[" + (int)data.Value.Id + "]" + data.Value.LocalKey);
        }
    }
    // --- 参照元 GALLERY ---
    public float GetMaxGrowParam(float defaultParam,float upRate) {
        string equipKey = PlayerDataManager.Instance.equipKey;
        EquipmentData equipData = GetEquipmentData(equipKey);

        // Example: cap 5, defaultParam 10, upRate 2 gives 10 + (5 - 1) * 2 = 18; the cap minus one
        // counts the upgrades beyond the first copy.
        return defaultParam + (Instance.maxPossessionNum[(int)equipData.rarity] - 1) * upRate;
    }
    public string AddMaxParamString(string paramStr,float defaultParam,float upRate) {
        string copyStr = paramStr;
        Scene scene = SceneManager.GetActiveScene();
        if (scene.name == "Gallery") {
            copyStr += "  （最大値 : " + GetMaxGrowParam(defaultParam, upRate) + " ％ ）";
        }
        return copyStr;
    }
    public string AddParfectGutsMaxParamString(string paramStr, float defaultParam, float upRate) {
        string copyStr = paramStr;
        Scene scene = SceneManager.GetActiveScene();
        if (scene.name == "Gallery") {
            // The maximum is divided by 100 and truncated, so 250 shows as 2.
            copyStr += "  （最大値 : " + (int)(GetMaxGrowParam(defaultParam, upRate) / 100) + " 回 ）";
        }
        return copyStr;
    }
    // --- 装備所持数を増やす ---
    public void AddEquipmentHasCount(string key, int num) {
        if (dat.ContainsKey(key)) {
            // Unknown keys are ignored; the new count is stored and saved at once.
            dat[key].Count += num;
            SaveManager.Instance.SetInt("Neko[" + (int)dat[key].Id + "]" + dat[key].LocalKey, dat[key].Count); // セーブ
            SaveManager.Instance.Save();
        }
    }
    // --- アプリ終了時＆一時停止時にセーブ処理 ---
    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) Save();
    }
    void OnApplicationQuit() {
        Save();
    }
    void Save() {
        // Before the tutorial ends, nothing is written on pause or quit.
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END) {
            for (int i = 0; i < EquipDataObj.Length; i++) {
                EquipmentData data = EquipDataObj[i].GetComponent<EquipmentData>();
                SaveManager.Instance.SetInt("Neko[" + (int)data.Id + "]" + data.LocalKey, data.Count);
            }
            SaveManager.Instance.Save();
        }
    }

    // --- 装備を説明するテキストの作成 ---
    public string GetEquipSkillText(string key, Text skillText) {
        // Clears the text first, then lists parameter lines before skill lines, each ending with
        // CRLF.
        skillText.text = string.Empty;
        Component[] parms = Instance.GetEquipmentParamater(key);
        Component[] skills = Instance.GetEquipmentSkill(key);
        foreach (InterfaceParameter parm in parms) {
            skillText.text += "能力： " + parm.GetParamString(key); // パラメータの能力
            skillText.text += "\r\n"; // 改行コード
        }

        foreach (InterfaceSkill skill in skills) {
            skillText.text += "能力： " + skill.GetSkillName(); // スキルの能力
            skillText.text += "\r\n"; // 改行コード
        }
        return skillText.text;
    }

    // --- デバッグ用 ---
    public void AddAllEquipmentHasCount(int num) {
        foreach (var key in dat.Keys) {
            // Sets every count to num rather than adding to it, saving after each entry.
            dat[key].Count = num;
            SaveManager.Instance.SetInt("Neko[" + (int)dat[key].Id + "]" + dat[key].LocalKey, dat[key].Count); // セーブ
            SaveManager.Instance.Save();
        }
    }
    /// <summary>
    /// The rarity's possession cap serves as the maximum level.
    /// </summary>
    public int GetEquipmentMaxLevel(EquipmentData dat) {
        return maxPossessionNum[(int)dat.rarity];
    }

    // --- 全ての装備の強化が完了しているか ---
    public bool CheckMaxPossessionAll() {
        for (int i = 0; i < EquipDataObj.Length; i++) {
            EquipmentData data = EquipDataObj[i].GetComponent<EquipmentData>();
            // Reads saved counts rather than in-memory ones; returns true only when every entry
            // reaches its cap, and also when EquipDataObj is empty.
            int count = SaveManager.Instance.GetInt("Neko[" + (int)data.Id + "]" + data.LocalKey);
            if (count < maxPossessionNum[(int)data.rarity])
                return false;
        }
        return true;
    }
}
