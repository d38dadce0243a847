using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// はみだし猫（遊びに来る友達の猫）を管理する
/// 一日に一回、チュートリアル後の最初のメニュー表示で、選択中以外の猫が一匹来る
/// 初めて instance を読んだ時に作られる
/// </summary>
public class FriendNekoManager {

    private const string FRIEND_NEKO_DAY_KEY = "FRIEND_NEKO_DAY";

    private static FriendNekoManager _instance = null;

    public static FriendNekoManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new FriendNekoManager();
            }
            return _instance;
        }
    }

    //来ている猫
    private NekoData.NekoId friendNekoId;
    private bool isDecided = false;

    /// <summary>
    /// 今日まだ来ていなければ来る。来た日をセーブするので、同じ日の二回目以降はfalse
    /// </summary>
    public bool CheckComingFriendNeko()
    {
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            return false;
        }

        // 日付は 20240131 のような数字で持つ
        DateTime today = DateTime.Today;
        int todayNum = today.Year * 10000 + today.Month * 100 + today.Day;

        if (SaveManager.Instance.GetInt(FRIEND_NEKO_DAY_KEY, 0) == todayNum)
        {
            return false;
        }

        SaveManager.Instance.SetInt(FRIEND_NEKO_DAY_KEY, todayNum);
        SaveManager.Instance.Save();

        DecideFriendNeko();
        return true;
    }

    //来ている猫の画像
    public Sprite GetFriendNeko()
    {
        if (!isDecided)
        {
            DecideFriendNeko();
        }

        if (NekoDataManager.Instance == null) return null;

        return NekoDataManager.Instance.GetNekoData(friendNekoId).NekoGalleryProfileSprite;
    }

    //選択中の猫以外からランダムに選ぶ
    private void DecideFriendNeko()
    {
        List<NekoData.NekoId> idList = new List<NekoData.NekoId>();
        for (NekoData.NekoId id = NekoData.NekoId.ID_TAMANOJOU; id < NekoData.NekoId.ID_MAX; id++)
        {
            if (PlayerDataManager.Instance != null && id == PlayerDataManager.Instance.nekoId) continue;
            idList.Add(id);
        }

        friendNekoId = idList[UnityEngine.Random.Range(0, idList.Count)];
        isDecided = true;
    }
}
