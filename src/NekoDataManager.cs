/*
 * Persistent singleton that registers each cat's NekoData by ID and tracks which cats are
 * unlocked. SetUp must run after Awake and before any lookup. Both SetUp and UpdateNekoData read a
 * save integer keyed Neko[id], which defaults to 1 for ID_TAMANOJOU and 0 for the rest; 0 means
 * locked.
 */
using System.Collections.Generic;
using UnityEngine;

public class NekoDataManager : MonoBehaviour
{
    private bool isSetUp = false;
    private static NekoDataManager instance = null;

    public static NekoDataManager Instance
    {
        get
        {
            return instance;
        }
    }

    //全猫の持つステータスのデータ
    Dictionary<NekoData.NekoId, NekoData> dat;
    [SerializeField]
    GameObject[] NekoDataObj;



	void Awake()
	{
		// A second copy destroys its own GameObject and leaves the first instance and its
		// dictionary in place. DontDestroyOnLoad keeps the surviving instance across scene loads.
		if (instance != null)
		{
            Destroy(gameObject);
			return;
		}
		instance = this;
        //初期化
        dat = new Dictionary<NekoData.NekoId, NekoData>();
        DontDestroyOnLoad(gameObject);
	}
    
    public void SetUp()
    {
        if(!isSetUp)
        {
            for(int i=0;i < NekoDataObj.Length;i++)
            {
                NekoData data = NekoDataObj[i].GetComponent<NekoData>();
                var key = "Neko" + "[" + (int)data.Id + "]";

                //最初のネコははじめから使える
                if (SaveManager.Instance.GetInt(key, data.Id == NekoData.NekoId.ID_TAMANOJOU ? 1 : 0) == 0)
                {
                    data.CanUse = false;
                }
                else
                {
                    data.CanUse = true;
                }

                // Dictionary.Add throws on a duplicate Id, so each object in NekoDataObj needs a
                // distinct cat.
                dat.Add(data.Id, data);
                isSetUp = true;
            }
        }
    }

    //nekoIDを入れると猫データを獲得できる
    public NekoData GetNekoData(NekoData.NekoId nekoId)
    {
        // Throws KeyNotFoundException for any ID that SetUp did not register.
        return dat[nekoId];
    }

    //セーブデータ管理に使用中のIDの猫データを返す
    public NekoData GetNowNekoData()
    {
        var nekoId = PlayerDataManager.Instance.nekoId;
        return dat[nekoId];
    }

    /// <summary>
    /// 猫の解禁状態を反映する. ゲット直後に使う
    /// </summary>
    public void UpdateNekoData()
    {
        foreach (var item in dat)
        {
            var key = "Neko" + "[" + (int)item.Value.Id + "]";

            if (SaveManager.Instance.GetInt(key, item.Key == NekoData.NekoId.ID_TAMANOJOU ? 1 : 0) == 0)
            {
                item.Value.CanUse = false;
            }
            else
            {
                item.Value.CanUse = true;
            }
        }
    }
}
