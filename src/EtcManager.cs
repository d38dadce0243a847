/*
 * Holds inspector-assigned references: three panel objects, a user ID text and three URL strings,
 * with no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class EtcManager : MonoBehaviour {

    public GameObject noticeObject;
    public GameObject writeImageObject;
    public GameObject cacheClearCheckObject;

     public Text userIDText;

    [SerializeField]
    public string homePageURL = string.Empty;
    public string twetterURL = string.Empty;
    [SerializeField]
    public string questionURL = string.Empty;

}
