/*
 * Keeps one persistent manager that turns an equipped item's components into the cat's parameters
 * and skills, and drives the face animations and description text for the current, pending and
 * gallery views. Awake makes the first instance the static instance, keeps it across scene loads
 * and destroys later copies. ConvertNekoParamEquipment walks every InterfaceParameter component of
 * an equipment object and then every InterfaceSkill component, and each of them writes into the
 * shared NekoParam. SetAnimator and SetGalleryAnimator activate a view's children before looking
 * up its Animator, while CreateSubAnimator and DestroySubAnimator manage an extra "Sub" sprite
 * cloned from the view's "Main" child.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentManager : MonoBehaviour {

    //アイテムの状態
    public enum EQUIPSTATE {
        EQUIP_NOW = 0,
        EQUIP_AFTER = 1,
        EQUIP_GALLERY,
    }

    /// <summary>
    /// Set by the first Awake and read by the parameter and skill components through instance.
    /// </summary>
    private static EquipmentManager _instance = null;
    public static EquipmentManager instance { get { return _instance; } }
    private NekoParameter nekoParam;

    /// <summary>
    /// Only stored and read back through decideNekoNum.
    /// </summary>
    private int _decideNekoNum = 0;

    [SerializeField]
    //今選択している装備の顔アニメ管理オブジェクト
    private GameObject nowAnim;

    [SerializeField]
    //魔法陣に入れた装備の顔アニメ管理オブジェクト
    private GameObject afterAnim;

    [SerializeField]
    //装備の顔アニメ管理オブジェクト
    public GameObject galleryAnim;

    //今選択している装備の説明テキスト
    private Text nowEquipText;

    //魔法陣に入れた装備の説明テキスト
    private Text afterEquipText;

    //動的に引っ張ってくる装備ボタンの初期位置
    private Transform buttonTransform;

    //初期化処理　（一時的にプロパティから参照できるように変更している）---------------------------------
    void Awake() {
        // Only the first manager to wake becomes the singleton; a later copy destroys its own
        // GameObject so the persistent one stays the only instance.
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            InitializeNekoParam();
            //何かしら継承しているため、これでプロパティで呼べるようにしてる。クラスだから参照渡し
            nekoParam = gameObject.AddComponent<NekoParameter>();

        } else {
            Destroy(gameObject);
        }
    }//Awake

    //猫用　パラメーターとスキルの初期化
    public void InitializeNekoParam() {
        // Replaces NekoParam with a new object, so flags and values set by earlier
        // ConvertNekoParamEquipment calls are no longer held in it.
        nekoParam = new NekoParameter();
    }//InitializeNekoParam

    //マネージャーを初期化する
    public void ReloadManager() {
        InitializeNekoParam();
    }//ReloadManager
    
    //プロパティアクセサ-----------------------------------------------------------------

    //猫用パラメータ
    public NekoParameter NekoParam {
        get { return nekoParam; }
        set { nekoParam = value; }
    }

    //セレクトで決定した猫の番号
    public int decideNekoNum {
        get { return _decideNekoNum; }
        set { _decideNekoNum = value; }
    }

    //一番最初に配置する装備ボタンの位置情報
    public Transform ButtonTransform {
        get { return buttonTransform; }
        set { buttonTransform = value; }
    }

    //装備を猫のパラメーターにセット-------------------------------------------
    public void ConvertNekoParamEquipment( GameObject obj ) {
        // Parameters are applied before skills; both kinds read their level through the player's
        // equipped key, not through obj's own EquipmentData.
        CustomNekoParameter( obj );
        CustomNekoSkill( obj );
    }//ConvertNekoParamEquipment

    //パラメーターの操作
    private void CustomNekoParameter( GameObject obj ) {

        // equipData is used only for the level log; each parameter component looks up its own
        // level.
        EquipmentData equipData = obj.GetComponent<EquipmentData>();
        Debug.Log("この服のレベル:" + equipData.Count );

        Component[] paramArray;
        // GetComponents with an interface type returns every component implementing it, so one
        // item can carry several parameters, and an item with none yields an empty array and
        // changes nothing.
        paramArray = obj.GetComponents( typeof(InterfaceParameter) );

        foreach(InterfaceParameter param in paramArray) {
            param.AddParamater();
        }
    }//CustomNekoParameter

    //スキルの操作
    private void CustomNekoSkill( GameObject obj ) {
        Component[] skillArray;
        // Same lookup as for parameters, so an item may enable several skills at once.
        skillArray = obj.GetComponents( typeof(InterfaceSkill) );

        foreach(InterfaceSkill skill in skillArray) {
            skill.SetSkillFlagOn();
        }
    }//CustomNekoSkill

    //今選択している装備のアニメーター情報を取得　=================================================================
    public void SetAnimator( EQUIPSTATE state, EquipmentData src ) {

        GameObject changeObj = null;
		Animator animator = null;

        // Gallery views go through SetGalleryAnimator; this switch maps only the current and
        // pending views.
        switch(state) {

            case EQUIPSTATE.EQUIP_NOW:
                changeObj = nowAnim;
                break;
            case EQUIPSTATE.EQUIP_AFTER:
                changeObj = afterAnim;
                break;
        }

        // Children are activated first because GetComponentInChildren without includeInactive
        // skips inactive objects.
        SetActiveAnimator( state, true );

		animator = changeObj.GetComponentInChildren<Animator>();
        // Swaps the controller on the first active Animator under the view for the equipment's
        // face animation.
        animator.runtimeAnimatorController = src.Animator;
        CreateSubAnimator( changeObj, src );
    }//SetAnimator

    //ギャラリー用------------------
    public void SetGalleryAnimator( EQUIPSTATE state, EquipmentData src ) {

        SetActiveAnimator(state, true);

        Animator animator = galleryAnim.GetComponentInChildren<Animator>();
        // The twin cat entry uses TwinAnimator in the gallery; every other id uses the regular
        // Animator.
        if(src.Id == NekoData.NekoId.ID_LU_AND_CY) { 
            animator.runtimeAnimatorController = src.TwinAnimator;
        } else {
            animator.runtimeAnimatorController = src.Animator;
        }
    }//SetGalleryAnimator


    //サブアニメーターを生成する。装備中のアニメーション
    public void CreateSubAnimator( GameObject obj, EquipmentData src ) {

        // Equipment without a sub controller leaves any existing "Sub" child untouched.
        if(src.AnimatorSub == null) { return; }

        Vector3 pos = obj.transform.position;
        // "Main" is the template a new "Sub" is cloned from; "Sub" is looked up so one made by an
        // earlier call is reused.
        Transform childTransform = obj.transform.FindChild("Main");
        Transform childSub = obj.transform.FindChild("Sub");
        if(childSub == null) {
            // Instantiate without a parent creates the clone at the scene root at obj's position.
            GameObject subObj = Instantiate(childTransform.gameObject, pos, Quaternion.identity);
            subObj.name = "Sub";
            // While still a root object its local scale equals its world scale, and assigning
            // transform.parent keeps the world transform, so the clone ends up at obj's world
            // scale.
            subObj.transform.localScale = obj.transform.lossyScale;
            subObj.GetComponent<SpriteRenderer>().sortingOrder = 0;
            subObj.transform.parent = obj.transform;
            Animator anime = subObj.GetComponent<Animator>();
            anime.runtimeAnimatorController = src.AnimatorSub;
            // The clone copies Main's active state, so it is switched on explicitly.
            subObj.SetActive(true);
        } else {
            Animator anime = childSub.GetComponent<Animator>();
            anime.runtimeAnimatorController = src.AnimatorSub;
            childSub.gameObject.SetActive(true);
        }

    }//CreateSubAnimator

    //サブアニメーターの破壊
    public void DestroySubAnimator() {

        // If either view reference is missing, neither "Sub" child is removed.
        if(nowAnim == null) { return; }
        if(afterAnim == null) { return; }

        Transform childNowSub = nowAnim.transform.FindChild("Sub");
        Transform childAfterSub = afterAnim.transform.FindChild("Sub");
        if(childNowSub != null) {
            // Destroy takes effect at the end of the frame, so a FindChild("Sub") later in the
            // same frame still finds this child and reuses it.
            Destroy(childNowSub.gameObject);
        }
        if(childAfterSub != null) {
            Destroy(childAfterSub.gameObject);
        }

    }//DestroySubAnimator

    //アニメーターの　オン　オフ
    public void SetActiveAnimator( EQUIPSTATE state, bool active ) {

        GameObject useObj = null;

        switch(state) {

            case EQUIPSTATE.EQUIP_NOW:
                useObj = nowAnim;
                break;
            case EQUIPSTATE.EQUIP_AFTER:
                useObj = afterAnim;
                break;
            case EQUIPSTATE.EQUIP_GALLERY:
                useObj = galleryAnim;
                break;
        }

        //childCountを使って子要素の数を取得し、オン・オフする
        for(int childIndex = 0; childIndex < useObj.transform.childCount; childIndex++) {
            Transform child = useObj.transform.GetChild( childIndex );
            child.gameObject.SetActive(active);
        }
    }//SetActiveAnimator


    //現在選択中の装備テキスト情報をセットする
    public void SetEquipText( EQUIPSTATE state, string key ) {

        Text useText = null;

        // All three lookups use the same key, so the text describes a single item.
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        Component[] paraList = EquipmentDataManager.Instance.GetEquipmentParamater(key);
        Component[] skillList = EquipmentDataManager.Instance.GetEquipmentSkill(key);

        switch(state) {
            case EQUIPSTATE.EQUIP_NOW:
                useText = nowEquipText;
                break;
            case EQUIPSTATE.EQUIP_AFTER:
                useText = afterEquipText;
                break;
        }

        // Cleared first because every later line appends with +=.
        useText.text = string.Empty;

        // Otherwise a level line shows Count over the cap for the item's rarity, e.g. Count 3 and
        // a cap of 5 give "レベル: 3 /5".
        if(equipData.LocalKey != "000") {
            int max = EquipmentDataManager.Instance.maxPossessionNum[ (int)equipData.rarity ];
            useText.text = "レベル: " + equipData.Count.ToString() + " /" + max + "\r\n";
        }

        //------能力の処理---------
        foreach(InterfaceParameter paramater in  paraList ) {
            // Each parameter recomputes its value for this key inside GetParamString, so the text
            // follows the key's current level.
            useText.text += "能力： " + paramater.GetParamString(key);
            useText.text += "\r\n";
        }

        //------スキルの処理---------
        foreach(InterfaceSkill skill in skillList ) {
            // Skills get the same "能力：" prefix as parameters, one per line.
            useText.text += "能力： " + skill.GetSkillName();
            useText.text += "\r\n";
        }

        SetActiveEquipText( state, true );

    }//SetEquipText

    //説明文テキスト情報のオン、オフ処理
    public void SetActiveEquipText( EQUIPSTATE state, bool active ) {

        GameObject useText = null;

        switch(state) {
            case EQUIPSTATE.EQUIP_NOW:
                useText = nowEquipText.gameObject;
                break;
            case EQUIPSTATE.EQUIP_AFTER:
                break;
        }
    }//SetActiveEquipText


    //ギャラリー用-------
    public void NekoEquipmentAnimatorUpdate(EQUIPSTATE mode) {
        // Uses the player's equipped key, so the gallery shows the item currently equipped.
        string key = PlayerDataManager.Instance.equipKey;

        EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(key);

        instance.SetGalleryAnimator(mode, data);
    }//NekoEquipmentAnimatorUpdate

}//class
