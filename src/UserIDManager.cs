/*
 * Loads a stored user ID through SaveManager on construction, with 0 meaning none yet, and builds
 * one when it is missing. CreateID must be called for both ID1 and ID2; once both halves are
 * nonzero, they are combined and saved.
 */
using UnityEngine;

public class UserIDManager
{
    #region const
    const string USER_ID_KEY = "UserIDKey";

    #endregion
    #region 列挙型
    public enum IDNumber
    {
        ID1,
        ID2
    }
    #endregion
    #region メンバ関数
    // IDを作る処理
    IDFactory idFactory;

    uint id1;
    uint id2;
    public uint userID
    {
        get; private set;
    }

    #endregion
    #region メソッド

    public UserIDManager()
    {
        idFactory = new IDFactory();
        // SaveManager.Instance must exist first; a stored value that is not a valid uint makes
        // Parse throw.
        string storedUserID = SaveManager.Instance.GetString(UserIDManager.USER_ID_KEY, "0");

        userID = uint.Parse(storedUserID);
        Debug.Log("ユーザーIDは" + userID + "です");
    }


    // IDを作る処理
    public void CreateID(IDNumber idNumber)
    {
        // Once a user ID exists, further calls return without touching id1 or id2.
        if (userID != 0)
        {
            Debug.Log("ユーザーIDはすでに作成されています");
            return;
        }


        var newID = idFactory.CreateID();

        switch (idNumber)
        {
            case IDNumber.ID1:
                id1 = newID;
                break;
            case IDNumber.ID2:
                id2 = newID;
                break;
        }

        if ((id1 != 0) &&
            (id2 != 0))
        {
            CreateUserID();
        }
    }

    // ユーザーIDを作る
    // 上５桁のID  +  下５桁のID
    void CreateUserID()
    {
        // Example: id1 1234567890 becomes 1234500000, id2 987654321 becomes 9876, and userID is
        // 1234509876; the largest possible sum, 4294942949, still fits in a uint.
        id1 /= 100000;
        id1 *= 100000;
        Debug.Log("ID1 : " + id1);
        id2 /= 100000;
        Debug.Log("ID2 : " + id2);
        userID = id1 + id2;


        SaveManager.Instance.SetString(USER_ID_KEY, userID.ToString());
        // Saved at once rather than waiting for SaveManager's LateUpdate flush.
        PlayerPrefs.Save();


        Debug.Log("ユーザーIDは" + userID + "です");
    }


    #endregion

}
