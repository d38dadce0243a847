/*
 * Shows the player's records once, in Awake. Best score, best fish, best distance and play count
 * each go to a ScoreAmountRender. The best-score equipment's run sprite is shown when one is
 * recorded, and each NekoId's use count is written into nekoPlayCount by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayDataPanel : MonoBehaviour {

    [SerializeField]
    private GameObject bestScoreNumber;

    [SerializeField]
    private GameObject bestFishNumber;

    [SerializeField]
    private GameObject bestDistanceNumber;

    [SerializeField]
    private GameObject playCountNumber;

    [SerializeField]
    private Text[] nekoPlayCount;

    [SerializeField]
    private Image UseNekoImage;


    // Use this for initialization
    private void Awake()
    {
        // 表示の更新
        bestScoreNumber.GetComponent<ScoreAmountRender>().CreateEffect(PlayerDataManager.Instance.hiScore);
        bestFishNumber.GetComponent<ScoreAmountRender>().CreateEffect(PlayerDataManager.Instance.hiFish);
        bestDistanceNumber.GetComponent<ScoreAmountRender>().CreateEffect(PlayerDataManager.Instance.hiDistance);
        playCountNumber.GetComponent<ScoreAmountRender>().CreateEffect(PlayerDataManager.Instance.GetplayCount());

        string equipKey = PlayerDataManager.Instance.hiScoreEquipKey;
        // With no best-score equipment recorded, the image is hidden; the per-cat counts below are
        // still filled in.
        if (equipKey.Equals(string.Empty))
        {
            UseNekoImage.gameObject.SetActive(false);
        }
        else
        {
            EquipmentData   data = EquipmentDataManager.Instance.GetEquipmentData(equipKey);
            UseNekoImage.sprite = data.RunSprite;
        }


        // The loop below indexes nekoPlayCount for every id from 0 to ID_MAX-1, so the array needs
        // at least ID_MAX entries. A shorter array is only reported here.
        if ((int)NekoData.NekoId.ID_MAX > nekoPlayCount.Length)
            Debug.Log("ネコの最大種類がネコの使用回数の枠より大きいです!!");
        

        // ネコの使用回数表示の更新
        for (int nekoIndex = 0; nekoIndex < (int)NekoData.NekoId.ID_MAX; nekoIndex++)
        {
            // The index is cast to NekoId, so text slot i shows the count for the id whose value
            // is i.
            int count = PlayerDataManager.Instance.GetUseCountNeko((NekoData.NekoId)nekoIndex);
            nekoPlayCount[nekoIndex].text = count.ToString();
        }


    }

    // Use this for initialization
    void Start () {

        

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
