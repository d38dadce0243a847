/*
 * Supplies gallery data for each cat: profile texts indexed by the cat id's enum value and a
 * portrait sprite chosen by cat id and equipment id. GetNowNekoSprite picks the cat's sprite array
 * and indexes it with GetSpriteArrayNum, which turns an equipment id into a fixed slot.
 */
using UnityEngine;

//ギャラリー用に猫データを計算するやつ
public class GalleryNekoData : MonoBehaviour {

    [Multiline(2)]
    [SerializeField]
    private string[] nekoProfile;

    [SerializeField]
    private string[] nekoSourceProfile;

    [Space(15)]

    [SerializeField]
    private Sprite[] tamanojouSprite;
    [SerializeField]
    private Sprite[] mikogamiSprite;
    [SerializeField]
    private Sprite[] luSeeSprite;
    [SerializeField]
    private Sprite[] seeSprite;
    [SerializeField]
    private Sprite[] toraSprite;
    [SerializeField]
    private Sprite[] monakaSprite;


    //選択した猫のプロフィール情報
    public string GetNekoProfile(NekoData.NekoId id ) {
        // The array order set in the inspector must follow the NekoData.NekoId values; an id past
        // the array length throws IndexOutOfRangeException.
        return nekoProfile[ (int)id ];
    }

    public string GetNekoSourceProfile( NekoData.NekoId id ) {
        return nekoSourceProfile[(int)id];

    }//GetNekoSourceProfile

    //今選択してる猫　＋　名前の情報を取得
    public Sprite GetNowNekoSprite(NekoData.NekoId nekoID, int equipID ) {

        Sprite[] selectSpriteArray = null;

        // Five cat ids are mapped here, and each of their arrays needs at least eight entries to
        // cover every slot GetSpriteArrayNum returns.
        switch(nekoID) {
            case NekoData.NekoId.ID_TAMANOJOU:
                selectSpriteArray = tamanojouSprite;
                break;
            case NekoData.NekoId.ID_MIKOGAMI:
                selectSpriteArray = mikogamiSprite;
                break;
            case NekoData.NekoId.ID_LU_AND_CY:
                selectSpriteArray = luSeeSprite;
                break;
            case NekoData.NekoId.ID_TORA:
                selectSpriteArray = toraSprite;
                break;
            case NekoData.NekoId.ID_MONAKA:
                selectSpriteArray = monakaSprite;
                break;
        }
        return selectSpriteArray[GetSpriteArrayNum( equipID )];
    }//GetNowNekoSprite

    public int GetSpriteArrayNum( int equipID ) {
        int retNum = 0;
        // Equipment ids map to slots in ascending order, e.g. 202 gives slot 4; 0 and any unlisted
        // id give slot 0.
        switch(equipID) {
            case 0:
                retNum = 0;
                break;
            case 101:
                retNum = 1;
                break;
            case 102:
                retNum = 2;
                break;
            case 201:
                retNum = 3;
                break;
            case 202:
                retNum = 4;
                break;
            case 301:
                retNum = 5;
                break;
            case 302:
                retNum = 6;
                break;
            case 401:
                retNum = 7;
                break;
        }
        return retNum;
    } //GetSpriteArrayNum  

}//class
