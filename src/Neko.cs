/*
 * Drives one runner cat each frame: Update polls the SwipeDetector, then follows the free-run or
 * tutorial game manager's state and, during play, runs a per-cat state machine of running,
 * jumping, gliding, diving, damage and water death. A MAIN cat reads input, runs invincibility and
 * can clear isAlive. A SUB cat reads no input and repeats the main cat's jumps, glides and dives
 * after delayCount seconds, through coroutines the main cat starts on it. The static life is
 * shared by all cats and sets the x they drift back to. SetNekoParameter links the sub cat and
 * applies skills from EquipmentManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class Neko : MonoBehaviour
{
    #region [定数群定義]
    /// <summary>
    /// 状態
    /// </summary>
    public enum NEKO_STATE
    {
        STATE_RUN,      //走る
        STATE_JAMP_UP,  //ジャンプ上昇中
        STATE_JAMP_TOP, //ジャンプ頂点
        STATE_JAMP_DOWN,//ジャンプ落下時
        STATE_AIR_JAMP, //2段ジャンプ
        STATE_GLIDE,    //滑空
        STATE_UNDER_DASH,//ダイブ
        STATE_DEAD,     //死亡
        STATE_WATER,    //水場
        STATE_DAMAGE,   //ダメージ
    }

    /// <summary>
    /// 区分
    /// </summary>
    public enum CATEGORY
    {
        MAIN, //メイン
        SUB,  //サブ
    }
    #endregion

    #region [メンバ変数]
    private Transform cacheTransform;

    /// <summary>
    /// MAIN reads input, runs invincibility and can clear isAlive; SUB does none of these and is
    /// steered by its main cat.
    /// </summary>
    [SerializeField] private CATEGORY _category = CATEGORY.MAIN;
    /// <summary>
    /// Seconds a SUB cat waits in its Delay coroutines before repeating the main cat's action.
    /// </summary>
    [SerializeField] private float _delayCount = 0f;
    [SerializeField] private GameObject hitEffect;
    private BoxCollider2D cacheBoxCollider;
    private Rigidbody2D rigidBody;
    private NekoAnimaState animaState;
    private RunGameManager runGameManager;
    private TutorialRunGameManager tutorialRunGameManager;
    private RunGameManager.STATE gameState;
    private NekoEffect nekoEffect;
    /// <summary>
    /// Linked in SetNekoParameter; jumps, glides, dives, glide ends and base position updates are
    /// forwarded only while it is not in STATE_WATER, while pause and resume are forwarded
    /// regardless.
    /// </summary>
    [SerializeField] public Neko sub;                           //サブたま

    /// <summary>
    /// Children found in Start that end the two ground linecasts in CheckIsGrounded.
    /// </summary>
    private GameObject lineEnd1;
    private GameObject lineEnd2;

    /// <summary>
    /// Gravity scale that SetNekoGravity applies outside a glide; glideGravity replaces it while in
    /// STATE_GLIDE.
    /// </summary>
    [SerializeField] private float defaultGravity;
    [SerializeField] private float glideGravity;

    /// <summary>
    /// Stays true through the whole invincibility period, until InvisibleUpdate clears it.
    /// </summary>
    private bool _isKawarabanHit = false;                         //瓦版が当たっているかどうか
    /// <summary>
    /// Set by ObstacleHit and cleared at the end of this cat's next play update, so jump, glide and
    /// dive input is ignored in that one update.
    /// </summary>
    private bool _isKawarabanHitNow = false;                        //瓦版が当たったその瞬間
    /// <summary>
    /// Seconds counted by InvisibleUpdate since the hit; the first quarter of invincibleTime, 0.5 s
    /// by default, pushes the cat back.
    /// </summary>
    private float hitCount = 0;                                 //瓦版を食らってからの時間
    private float invincibleTime = 2f;                          //無敵時間

    /// <summary>
    /// Reset to 0 by Land; Jump and AirJump act only while it is below jumpCountMax, so with the
    /// default 2 a ground jump leaves one air jump, and walking off a ledge leaves two.
    /// </summary>
    public int jumpCount;                                       //ジャンプカウント
    /// <summary>
    /// Raised to 3 by the triple-jump skill and copied to the sub cat in SetNekoParameter.
    /// </summary>
    private int jumpCountMax = 2;                               //ジャンプできる回数の最大

    [SerializeField] private float _jumpVelocity = 550f;        //ジャンプ力
    [SerializeField] private float _airJumpVelocity = 350f;     //空中ジャンプ力
    [SerializeField] private float _itemJumpVelocityPlus = 100f;//アイテム効果のジャンプ力プラス要素

    /// <summary>
    /// Target x that NekoPositionUpdate moves the cat toward; NekoBasePositionUpdate recomputes it
    /// from life.
    /// </summary>
    public float basePosition = -3f;                            //主人公の基本位置：いつもこの位置にいるようになる
    /// <summary>
    /// Captured in Start before the first recompute, so each lost heart is subtracted from the
    /// starting value rather than from an already shifted one.
    /// </summary>
    private float defaultBasePosition;
    [SerializeField] private float returnSpeed = 2f;            //主人公の基本位置に戻る速さ

    public bool isUnderDash;                                    //現在ダイブしているかどうか
    /// <summary>
    /// Units per second added downward by UnderDashUpdate on top of gravity; 10 at 60 fps moves
    /// about 0.17 units per frame.
    /// </summary>
    [SerializeField] private float underDashSpeed = 10f;        //ダイブの速さ

    /// ハートの値をグローバルステートに設定する
    private static int _life = 3;
    /// <summary>
    /// Seconds GlideTimer waits before EndGlideInit ends the main cat's glide.
    /// </summary>
    [SerializeField] private float glideEndTime = 2f;           //グライド終了の時間

    /// <summary>
    /// With the default base of -3 and a value of 1, two hearts put the base at -4 and one heart at
    /// -5.
    /// </summary>
    [SerializeField] private float lifeMinusX = 1;              //体力が一つ減るごとに基本位置から後退する移動幅

    private int moveCount;                                      //動いているかカウント

    public NEKO_STATE state = NEKO_STATE.STATE_RUN;             //現在の状態

    public bool isClear;                                        //クリアしたかどうか

    private bool isTutorial;                                    //チュートリアル中かどうか
    /// <summary>
    /// Set by Land so its reset runs once per touchdown; cleared on each airborne frame and by
    /// EndGlideInit, so the next touchdown runs the reset again.
    /// </summary>
    public bool endLandCheck;                                   //着地処理済みかどうか
    public LayerMask waterLayer;                                //水場のレイヤー
    [SerializeField] private bool canLandCheck = true;          //浮遊床と接触していないかどうか
    #endregion

    #region [プロパティ群定義]
    public CATEGORY category
    {
        get
        {
            return _category;
        }
    }
    public float delayCount
    {
        get
        {
            return _delayCount;
        }
    }
    /// <summary>
    /// Cleared only for MAIN, on water contact, zero life or passing x &lt; -7, and set back to
    /// true only in Start.
    /// </summary>
    public bool isAlive { get; private set; }        //生きているかどうか  
    public bool isGrounded { get; private set; }        //地上にいるかどうか  
    public bool canJump { get; private set; }        //ジャンプ可能かどうか
    /// <summary>
    /// Set by Jump, AirJump and HitJumpGimmick and cleared by Land and SetNekoLastdash; OnGlide
    /// requires it and OnUnderDash accepts it.
    /// </summary>
    public bool IsJump { get; private set; }         //ジャンプ中かどうか
    public bool IsGlide { get; private set; }        //グライド中かどうか
    public bool IsKawarabanHit      //瓦版に当たったかどうか
    {
        get
        {
            return _isKawarabanHit;
        }
        set
        {
            _isKawarabanHit = value;
        }
    }
    public float jumpVelocity
    {
        get
        {
            return _jumpVelocity;
        }
        set
        {
            _jumpVelocity = value;
        }
    }
    public float airJumpVelocity
    {
        get
        {
            return _airJumpVelocity;
        }
        set
        {
            _airJumpVelocity = value;
        }
    }
    public float ItemJumpVelocityPlus
    {
        get
        {
            return _itemJumpVelocityPlus;
        }
        set
        {
            _itemJumpVelocityPlus = value;
        }
    }

    /// <summary>
    /// ハートの値をグローバルステートに設定する
    /// </summary>
    public static int life
    {
        get
        {
            return _life;
        }
        set
        {
            _life = value;
        }
    }

    /// <summary>
    /// 猫のクリアフラグをセットする
    /// GameManagerから呼ばれる
    /// </summary>
    /// <param name="clear">猫のクリアフラグ</param>
    public void SetNekoClearFlag(bool clear)
    {
        isClear = clear;
    }
    #endregion

    #region [MonoBehaivour群]
    /// <summary>
    /// Starts alive and grounded, forces the shared life back to 3, derives the base position and
    /// caches components and scene objects; a scene named TutorialRun also selects the tutorial
    /// manager, which routes Update to the tutorial path.
    /// </summary>
    private void Start()
    {
        isAlive = true;
        isGrounded = true;
        canJump = true;

        IsKawarabanHit = false;
        life = (life != 3) ? 3 : life;

        defaultBasePosition = basePosition;
        NekoBasePositionUpdate();

        rigidBody = GetComponent<Rigidbody2D>();
        cacheBoxCollider = GetComponent<BoxCollider2D>();

        animaState = GetComponent<NekoAnimaState>();

        cacheTransform = GetComponent<Transform>();

        runGameManager = FindObjectOfType<RunGameManager>();

        cacheTransform = transform;

        nekoEffect = FindObjectOfType<NekoEffect>();

        swipeDetector = FindObjectOfType<SwipeDetector>();

        // Start throws if either child is missing, since FindChild returns null for an absent
        // name.
        lineEnd1 = transform.FindChild("LineEnd1").gameObject;
        lineEnd2 = transform.FindChild("LineEnd2").gameObject;

        if (SceneManager.GetActiveScene().name == "TutorialRun")
        {
            isTutorial = true;
            tutorialRunGameManager = FindObjectOfType<TutorialRunGameManager>();
        }
        else
        {
            return;
        }

    }
    private void Update()
    {
        // Runs before the state update so the IsInput checks made later in this frame read the
        // swipe state it leaves.
        swipeDetector.InputUpdate();
        if (isTutorial)
        {
            TutorialRunUpdate();
        }
        else
        {
            FreeRunUpdate();
        }
    }
    #endregion
    #region [RUNモード]
    #region [状態チェック]
    /// <summary>
    /// ゲーム中の状態チェック
    /// </summary>
    private void UpdateGameStatePlay()
    {
        // DEAD and WATER only drift; a MAIN glide ends on a tap, while a SUB glide waits for its
        // main cat's EndGlideInit; a dive takes the special path and every other state the normal
        // one.
        switch (state)
        {
            case NEKO_STATE.STATE_DEAD:
            case NEKO_STATE.STATE_WATER:
                NekoPositionUpdate();
                break;
            case NEKO_STATE.STATE_GLIDE:
                if (_category == CATEGORY.MAIN)
                {
                    if (IsInputJump())
                    {
                        EndGlideInit();
                    }
                }
                break;
            case NEKO_STATE.STATE_UNDER_DASH:
                UpdateNekoProcessSpcialAction();
                break;
            default:
                UpdateNekoProcessNormal();
                break;
        }
        // Run after every state, including water death, so a fall below y = -5 and an over-run
        // past x < -7 are caught in any state.
        RecavaryNeko();
        ProcessOverRunNeko();

        //瓦版にあたった瞬間にのみ行おためのif文
        if (_isKawarabanHitNow)
        {
            _isKawarabanHitNow = false;
        }
    }

    /// <summary>
    /// チュートリアルのゲーム中の状態チェック
    /// </summary>
    private void UpdateTutorialGameStatePlay()
    {
        // Unlike the free run, DEAD does nothing here, a glide takes the special path with no tap
        // to end it, so only GlideTimer stops a main glide, and there is no over-run check.
        switch (state)
        {
            case NEKO_STATE.STATE_DEAD:
                break;
            case NEKO_STATE.STATE_WATER:
                NekoPositionUpdate();
                break;
            case NEKO_STATE.STATE_GLIDE:
            case NEKO_STATE.STATE_UNDER_DASH:
                UpdateNekoProcessSpcialAction();
                break;
            default:
                UpdateNekoProcessNormal();
                break;
        }
        RecavaryNeko();
        //瓦版にあたった瞬間にのみ行おためのif文
        if (_isKawarabanHitNow)
        {
            _isKawarabanHitNow = false;
        }
    }
    #endregion

    #region [プレイヤー操作]
    /// <summary>
    /// The ground test runs first so isGrounded is current for the branch below; Land is called on
    /// every grounded frame but resets only once, through endLandCheck.
    /// </summary>
    private void UpdateNekoProcessNormal()
    {
        if (CheckIsGrounded())
        {
            Land();
        }
        else
        {
            endLandCheck = false;
        }
        if (isGrounded)
        {
            UpdateNekoOnGound();
        }
        else
        {
            UpdateNekoInSky();
        }
    }
    private void UpdateNekoOnGound()
    {
        // Only the main cat reads input and runs invincibility and life checks; both cats move
        // toward the base x.
        if (_category == CATEGORY.MAIN)
        {
            //瓦版にあたったらジャンプできない 
            if (!_isKawarabanHitNow)
            {
                if (IsInputJump())
                {
                    Jump();
                }
            }
            InvisibleUpdate();

            CheckLife();
        }
        NekoPositionUpdate();
    }

    private void UpdateNekoInSky()
    {
        if (_category == CATEGORY.MAIN)
        {
            //瓦版にあたったらジャンプできない
            if (!_isKawarabanHitNow)
            {
                // Checked in the order jump, up flick, down flick, so a frame acts on at most one
                // of them; a tap also clears any pending flick.
                if (IsInputJump())
                {
                    AirJump();
                }
                else if (IsInputGlide())
                {
                    OnGlide();
                }
                else if (IsInputUnderDash())
                {
                    OnUnderDash();
                }
            }
            NekoUpdateAll();
            InvisibleUpdate();

            CheckLife();
        }
        // Air animation, drift toward the base x and the water check run for both cats; water is
        // only tested while airborne.
        InAirUpdate();
        NekoPositionUpdate();
        CheckWaterHit();
    }

    /// <summary>
    /// Used during a dive, and during a tutorial glide; no input is read, so the action lasts until
    /// landing, GlideTimer or EndGlideInit.
    /// </summary>
    private void UpdateNekoProcessSpcialAction()
    {
        if (CheckIsGrounded())
        {
            Land();
        }
        else
        {
            endLandCheck = false;
        }
        if (_category == CATEGORY.MAIN)
        {
            InvisibleUpdate();
        }

        NekoUpdateAll();
        InAirUpdate();
        NekoPositionUpdate();
        CheckWaterHit();

        // Called for both categories here, so a SUB cat at zero life also enters water death,
        // though it keeps isAlive.
        CheckLife();
    }
    #endregion
    private void FreeRunUpdate()
    {
        // READY only drifts to the base x and PAUSE leaves the cat untouched. GAMEOVER sets the
        // dead animation each frame. CLEAR walks right at 10 units per second, while Land resets
        // the run flags once per landing.
        switch (runGameManager.state)
        {
            case RunGameManager.STATE.READY:
                NekoPositionUpdate();
                break;
            case RunGameManager.STATE.PLAY:
                UpdateGameStatePlay();
                break;
            case RunGameManager.STATE.PAUSE:
                break;
            case RunGameManager.STATE.GAMEOVER:
                NekoAnimeFlagAllOff();
                animaState.SetBool("IsDead", true);
                break;
            case RunGameManager.STATE.CLEAR:
                transform.Translate(10f * Time.deltaTime, 0f, 0f);
                Land();
                break;
        }

    }
    private void TutorialRunUpdate()
    {
        switch (tutorialRunGameManager.runState)
        {
            // READY also recomputes the base x from life each frame; INPUT_WAIT runs the same play
            // update as PLAY.
            case TutorialRunGameManager.STATE.READY:
                NekoBasePositionUpdate();
                NekoPositionUpdate();
                break;
            case TutorialRunGameManager.STATE.PLAY:
            case TutorialRunGameManager.STATE.INPUT_WAIT:
                UpdateTutorialGameStatePlay();
                break;
            case TutorialRunGameManager.STATE.CLEAR:
                transform.Translate(10f * Time.deltaTime, 0f, 0f);
                break;
        }
    }
    #endregion
    /// <summary>
    /// 猫のエフェクトをリセットする
    /// ランゲームマネージャーのスタートから関数を呼ぶのは何かおかしいので、
    /// これを使う
    /// </summary>
    public void NekoEffectReset()
    {
        // Looks up the NekoEffect again so later effect calls use the instance that exists now.
        nekoEffect = FindObjectOfType<NekoEffect>();
    }

    /// <summary>
    /// 猫の状態を変更
    /// </summary>
    /// <param name="set_state">設定する状態</param>
    private void SetNekoState(NEKO_STATE set_state)
    {
        state = set_state;
    }

    /// <summary>
    /// アニメーションのフラグを全てfalseにする
    /// </summary>
    private void NekoAnimeFlagAllOff()
    {
        // Cleared together before landing, death and damage so no jump, glide or dive pose
        // survives the change.
        animaState.SetBool("IsUnderDash", false);
        animaState.SetBool("IsJump", false);
        animaState.SetBool("IsFall", false);
        animaState.SetBool("IsGlide", false);
        animaState.SetBool("IsAirJamp", false);
        animaState.SetBool("IsJumpTop", false);
        animaState.SetBool("IsDead", false);
    }

    /// <summary>
    /// 猫のスキルパラメーターを設定する
    /// </summary>
    /// <param name="dat">設定した猫のデータ</param>
    public void SetNekoParameter(EquipmentData dat)
    {
        // Swaps the controller on the first Animator found under TamanojouSprite.
        Transform animatorModel = transform.FindChild("TamanojouSprite");
        Animator animator = animatorModel.GetComponentInChildren<Animator>();
        animator.runtimeAnimatorController = dat.Animator;

        NekoParameter equipmentParam = EquipmentManager.instance.NekoParam;

        //条件に合わせて、パラメータをここで設定する
        //３段ジャンプの処理
        if (equipmentParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_TRIPLE_JUMP))
        {
            // Triple jump lifts the limit from 2 to 3, so two air jumps can follow a ground jump.
            jumpCountMax++;
        }

        //ジャンプ力アップの処理
        if (equipmentParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_EXTEND_JUMP_POWER))
        {
            // With the defaults, 550 plus 100 gives a ground jump force of 650; air jumps are
            // unchanged.
            jumpVelocity += ItemJumpVelocityPlus;
        }

        // The sub cat is found by its object name and gets the main cat's jump velocity and jump
        // limit, after any bonus, so both cats jump as high and as many times.
        GameObject subNeko = GameObject.Find("TamanojouVer4Sub");
        if (subNeko != null)
        {
            sub = subNeko.GetComponent<Neko>();
            sub.jumpVelocity = jumpVelocity;
            sub.jumpCountMax = jumpCountMax;
        }
    }
    /// <summary>
    /// サブ猫のアニメーションを設定する
    /// </summary>
    /// <param name="dat">設定した猫のデータ</param>
    public void SetNekoAnimatorSub(EquipmentData dat)
    {
        Debug.Log("サブ確認");
        // Without a sub animator the whole cat object is deactivated, so Unity stops calling its
        // Update.
        if (dat.AnimatorSub == null)
        {
            Debug.Log("サブがいないので削除します");
            //サブデータのアニメーターがいない場合、サブキャラクターを消す
            gameObject.SetActive(false);
            return;
        }
        Transform animatorModel = transform.FindChild("TamanojouSprite");
        Animator animator = animatorModel.GetComponentInChildren<Animator>();
        animator.runtimeAnimatorController = dat.AnimatorSub;
    }
    /// <summary>
    /// ネコの各行動更新
    /// </summary>
    private void NekoUpdateAll()
    {
        // Only the dive movement runs here.
        UnderDashUpdate();
    }

    /// <summary>
    /// ノーマルネコの外部操作
    /// </summary>
    /// <returns></returns>
    bool InputJump()
    {
        // True only in the frame the first touch begins.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                return true;
            }
        }
        return false;
    }

    SwipeDetector swipeDetector;
    /// <summary>
    /// ジャンプ入力判定
    /// クリックされていたらフリックとクリックを解除する
    /// </summary>
    /// <returns>true がージャンプ、false がージャンプじゃない</returns>
    private bool IsInputJump()
    {
        // A tap clears both click and flick, so the same gesture is not also read as a glide or
        // dive later in the frame.
        if (swipeDetector.IsClick())
        {
            swipeDetector.FlickOff();
            swipeDetector.ClickOff();
            return true;
        }
        return false;
    }
    /// <summary>
    /// ダイブ入力判定
    /// 方向が下へのフリック
    /// </summary>
    /// <returns>true がーダイブ、false がーダイブじゃない</returns>
    private bool IsInputUnderDash()
    {
        // A down flick is consumed here and leaves any click untouched.
        if (swipeDetector.IsFlick() && swipeDetector.direction == SwipeDirection.SWIPE_DIR.DIRECT_DOWN)
        {
            swipeDetector.FlickOff();
            return true;
        }
        return false;
    }
    /// <summary>
    /// グライド入力判定
    /// 方向が上へ
    /// </summary>
    /// <returns>true がーグライド、false がーグライドじゃない</returns>
    private bool IsInputGlide()
    {
        // An up flick is consumed the same way.
        if (swipeDetector.IsFlick() && swipeDetector.direction == SwipeDirection.SWIPE_DIR.DIRECT_UP)
        {
            swipeDetector.FlickOff();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 地上でのジャンプ
    /// </summary>
    private void Jump()
    {
        // Allowed only below jumpCountMax; the count is shared with AirJump and HitJumpGimmick.
        if (jumpCount < jumpCountMax)
        {
            Debug.Log("ジャンプします");
            NekoParameter equipmentParam = EquipmentManager.instance.NekoParam;
            // The score bonus applies only to a main cat with the jump score skill, so the sub's
            // delayed jump adds none.
            if (_category == CATEGORY.MAIN && equipmentParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_SCORE_UP_BY_JUMP))
            {
                ScoreManager.instance.AddJumpBonus(transform.position);
            }

            //垂直方向の速度を０に更新
            rigidBody.velocity = Vector3.zero;

            // Velocity was zeroed first, so the push gives the same rise whether the cat was
            // falling or rising.
            rigidBody.AddForce(Vector2.up * jumpVelocity);
            animaState.SetBool("IsJump", true);
            jumpCount++;
            Debug.Log("ジャンプカウントは" + jumpCount);
            canJump = false;
            IsJump = true;
            SetNekoState(NEKO_STATE.STATE_JAMP_UP);
            AudioManager.instance.PlaySE("05_jump");

            //全てのエフェクトを取得し、
            //ジャンプをしたときに消すエフェクトを消す
            nekoEffect.SetEffectUse(nekoEffect.RunDustEffect, false);
            nekoEffect.MakeEffectInstace(nekoEffect.LandJumpEffect, nekoEffect.GetLandJumpPosition(transform.position));

            // The sub jumps delayCount seconds later through its own coroutine, checked against
            // its own jump count.
            if (sub != null && sub.state != NEKO_STATE.STATE_WATER)
            {
                sub.StartCoroutine("DelayJump");
            }
        }
        else
        {
            Debug.Log("ジャンプできません");
        }
    }

    /// <summary>
    /// 空中でのジャンプ
    /// </summary>
    private void AirJump()
    {
        // Same limit and push as Jump but with airJumpVelocity. It keeps canJump and enters
        // STATE_AIR_JAMP, which InJumpTop and InJumpFall do not handle, so the air jump pose lasts
        // until landing, a glide or a dive.
        if (jumpCount < jumpCountMax)
        {
            Debug.Log("空中ジャンプします");

            NekoParameter equipmentParam = EquipmentManager.instance.NekoParam;
            if (_category == CATEGORY.MAIN && equipmentParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_SCORE_UP_BY_JUMP))
            {
                ScoreManager.instance.AddJumpBonus(transform.position);
            }

            //垂直方向の速度を０に更新
            rigidBody.velocity = Vector3.zero;

            rigidBody.AddForce(Vector2.up * airJumpVelocity);
            animaState.SetBool("IsJump", true);
            animaState.SetBool("IsFall", false);
            animaState.SetBool("IsAirJamp", true);
            jumpCount++;
            Debug.Log("ジャンプカウントは" + jumpCount);
            IsJump = true;
            SetNekoState(NEKO_STATE.STATE_AIR_JAMP);
            AudioManager.instance.PlaySE("05_jump");

            nekoEffect.MakeEffectInstace(nekoEffect.AirJumpEffect, nekoEffect.GetAirJumpPosition(transform.position));

            if (sub != null && sub.state != NEKO_STATE.STATE_WATER)
            {
                sub.StartCoroutine("DelayAirJump");
            }
        }
    }

    /// <summary>
    /// ジャンプ台に当たった処理
    /// </summary>
    /// <param name="vel"></param>
    public void HitJumpGimmick(float vel)
    {
        // A jump pad counts as a jump: with the default limit of 2 it leaves only one air jump,
        // and it is not forwarded to the sub cat.
        rigidBody.velocity = Vector3.zero;
        rigidBody.AddForce(Vector2.up * vel);
        animaState.SetBool("IsJump", true);
        jumpCount++;
        canJump = false;
        IsJump = true;
        SetNekoState(NEKO_STATE.STATE_JAMP_UP);
    }

    /// <summary>
    /// 空中にいるときの処理
    /// </summary>
    public void InAirUpdate()
    {
        // The three checks run in one frame against the same velocity. STATE_JAMP_UP turns into
        // STATE_JAMP_TOP once velocity y drops below 2, and STATE_JAMP_TOP into STATE_JAMP_DOWN at
        // -2 or lower. For example, y = 5 keeps the rise pose, 1.5 shows the top and -2.5 the
        // fall.
        float velY = rigidBody.velocity.y;

        InJampUp(velY);
        InJumpTop(velY);
        InJumpFall(velY);

        // Dust stays off on every airborne frame; Land turns it back on.
        nekoEffect.SetEffectUse(nekoEffect.RunDustEffect, false);
    }

    /// <summary>
    /// ジャンプ時にY方向にプレイヤーが動いているかのチェック->動いていたら上昇中のアニメーションをONに
    /// </summary>
    /// <param name="velY">速度</param>
    public void InJampUp(float velY)
    {
        if (velY > 2f && state == NEKO_STATE.STATE_JAMP_UP)
        {
            animaState.SetBool("IsJump", true);
            IsJump = true;
        }
    }

    /// <summary>
    /// ジャンプ時にほぼ停止中かのチェック->止まっていたらジャンプ最高点のアニメーションをONに
    /// </summary>
    /// <param name="velY">速度</param>
    public void InJumpTop(float velY)
    {
        if (velY < 2f && state == NEKO_STATE.STATE_JAMP_UP)
        {
            animaState.SetBool("IsJumpTop", true);
            SetNekoState(NEKO_STATE.STATE_JAMP_TOP);
        }
    }

    /// <summary>
    /// ジャンプ時に落下していないかのチェック->落下していたジャンプ落下ののアニメーションをONに
    /// </summary>
    /// <param name="velY">速度</param> 
    public void InJumpFall(float velY)
    {
        if (velY <= -2f && state == NEKO_STATE.STATE_JAMP_TOP)
        {
            animaState.SetBool("IsJumpTop", false);
            animaState.SetBool("IsJump", false);
            animaState.SetBool("IsFall", true);
            if (state != NEKO_STATE.STATE_AIR_JAMP && state != NEKO_STATE.STATE_RUN && state != NEKO_STATE.STATE_GLIDE)
            {
                SetNekoState(NEKO_STATE.STATE_JAMP_DOWN);
            }
        }
    }

    /// <summary>
    /// 滑空処理
    /// </summary>
    public void OnGlide()
    {
        // Needs the glide skill and a jump in progress; velocity is zeroed and glide gravity
        // applied, so the descent starts from rest.
        NekoParameter equipmentParam = EquipmentManager.instance.NekoParam;
        if (equipmentParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_GLIDE))
        {
            if (IsJump)
            {
                IsGlide = true;
                animaState.SetBool("IsGlide", true);
                SetNekoState(NEKO_STATE.STATE_GLIDE);
                canJump = false;
                rigidBody.velocity = Vector2.zero;

                if (_category == CATEGORY.MAIN)
                {
                    // Only the main cat times the glide; the sub's glide ends through the main
                    // cat's EndGlideInit.
                    StartCoroutine("GlideTimer");
                }

                SetNekoGravity();
            }
        }

        // The sub's delayed glide starts whenever the main cat gets an up flick, and the sub then
        // checks the skill and its own jump state itself.
        if (sub != null && sub.state != NEKO_STATE.STATE_WATER)
        {
            sub.StartCoroutine("DelayGlide");
        }
    }

    /// <summary>
    /// グライド終了時間内にジャンプボタンが押されなかったときの処理
    /// </summary>
    public IEnumerator GlideTimer()
    {
        // With the default 2 seconds, a main glide that no tap ends stops 2 seconds after it
        // began.
        yield return new WaitForSeconds(glideEndTime);
        EndGlideInit();
    }

    /// <summary>
    /// グライドを終了した時の初期化処理
    /// </summary>
    public void EndGlideInit()
    {
        // Leaves the cat airborne in STATE_RUN with the jump limit used up, so no jump is possible
        // until Land resets jumpCount; endLandCheck is cleared so that touchdown runs Land's
        // reset.
        NekoAnimeFlagAllOff();

        endLandCheck = false;
        jumpCount = jumpCountMax;
        IsGlide = false;
        isUnderDash = false;
        SetNekoState(NEKO_STATE.STATE_RUN);
        SetNekoGravity();

        if (_category == CATEGORY.MAIN)
        {
            // Stopping by name matches the StartCoroutine call made by name in OnGlide.
            StopCoroutine("GlideTimer");
        }
        if (sub != null && sub.state != NEKO_STATE.STATE_WATER)
        {
            // Cancels a sub glide still waiting for its delay, then ends any glide the sub already
            // started.
            sub.StopCoroutine("DelayGlide");
            sub.EndGlideInit();
        }
    }

    /// <summary>
    /// 下にダイブする
    /// </summary>
    public void OnUnderDash()
    {
        NekoParameter equipmentParam = EquipmentManager.instance.NekoParam;
        // Needs the dive skill and either a jump in progress or an air jump. STATE_UNDER_DASH then
        // routes play updates to UpdateNekoProcessSpcialAction, which moves the cat down until
        // Land clears isUnderDash.
        if (equipmentParam.IsValidSkill(NSkillAndParameter.SKILL_LIST.SKILL_UNDER_DASH))
        {
            if (IsJump || state == NEKO_STATE.STATE_AIR_JAMP) //ジャンプ中または空中ジャンプ中であれば
            {
                animaState.SetBool("IsUnderDash", true);
                SetNekoState(NEKO_STATE.STATE_UNDER_DASH);
                canJump = false;
                isUnderDash = true;
                nekoEffect.SetEffectUse(nekoEffect.UnderDashEffect, true);
            }
        }

        // As with gliding, the sub's delayed dive starts on every down flick the main cat handles.
        if (sub != null && sub.state != NEKO_STATE.STATE_WATER)
        {
            sub.StartCoroutine("DelayUnderDash");
        }
    }

    /// <summary>
    /// ダイブの位置を更新
    /// </summary>
    private void UnderDashUpdate()
    {
        if (isUnderDash)
        {
            cacheTransform.Translate(0, -1 * underDashSpeed * Time.deltaTime, 0);
        }
    }

    /// <summary>
    /// 着地時の処理
    /// </summary>
    public void Land()
    {
        //もし着地中でなければ
        if (endLandCheck == false)
        {
            // Marked first so calls on later grounded frames skip the reset; the reset zeroes
            // jumpCount, ends glide and dive, and turns dust on and the dive effect off.
            endLandCheck = true;

            NekoAnimeFlagAllOff();
            jumpCount = 0;
            canJump = true;
            IsJump = false;
            IsGlide = false;
            isUnderDash = false;
            SetNekoState(NEKO_STATE.STATE_RUN);

            nekoEffect.SetEffectUse(nekoEffect.RunDustEffect, true);
            nekoEffect.SetEffectUse(nekoEffect.UnderDashEffect, false);

        }
    }

    /// <summary>
    /// 死亡時の処理
    /// </summary>
    private void Dead()
    {
        // Death reuses STATE_WATER, so NekoPositionUpdate drifts the cat left instead of returning
        // it to the base x.
        NekoAnimeFlagAllOff();
        cacheTransform.Translate(Vector3.zero);

        animaState.SetBool("IsDead", true);
        SetNekoState(NEKO_STATE.STATE_WATER);

        nekoEffect.SetEffectUse(nekoEffect.RunDustEffect, false);
        nekoEffect.SetEffectUse(nekoEffect.PinchEffect, false);
    }

    public void SetAnimaSpeed(float speed)
    {
        animaState.SetAnimaSpeed(speed);
    }

    /// <summary>
    /// 水に当たっているかどうか
    /// </summary>
    void CheckWaterHit()
    {
        // Casts from 1 to 1.3 units below the cat along its up axis against waterLayer; both cats
        // enter water death, but only the main cat clears isAlive and plays the sound.
        if (Physics2D.Linecast(transform.position - transform.up * 1f, transform.position - transform.up * 1.3f, waterLayer))
        {
            Dead();

            if (_category != CATEGORY.SUB)
            {
                isAlive = false;
                AudioManager.instance.PlaySE(SoundChangeManager.Instance.GetSeString(SoundChangeManager.SE_KIND.RUN_WATER_HIT));
            }
        }
    }

    private void OnBecameInvisible()
    {
        // Only the main cat is deactivated when Unity reports it no longer visible.
        if (_category != CATEGORY.SUB)
        {
            gameObject.SetActive(false);
        }

    }

    public LayerMask groundLayer;
    /// <summary>
    /// Casts from the left foot point (-0.8, -1) to LineEnd1 and, if that misses, from the right
    /// foot point (0.6, -1) to LineEnd2; a groundLayer hit by either counts as grounded, and the
    /// result is also stored in isGrounded.
    /// </summary>
    bool CheckIsGrounded()
    {
        //左から
        Vector3 startPointLeft = transform.position + new Vector3(-0.8f, -1.0f, 0);
        //右から
        Vector3 startPointRight = transform.position + new Vector3(0.6f, -1.0f, 0);

        if (Physics2D.Linecast(startPointLeft, lineEnd1.transform.position, groundLayer))
        {
            isGrounded = true;
        }
        //終点が細い線より右にあるとき
        else if (Physics2D.Linecast(startPointRight, lineEnd2.transform.position, groundLayer))
        {
            isGrounded = true;
        }
        else
        {
            isGrounded = false;
        }

        return isGrounded;
    }

    /// <summary>
    /// ゴール地点にいるときの猫の状態
    /// </summary>
    public void SetNekoLastdash()
    {
        // Resets jump and glide state like Land, but leaves endLandCheck, isUnderDash and the
        // effects as they are.
        NekoAnimeFlagAllOff();
        jumpCount = 0;
        canJump = true;
        IsJump = false;
        IsGlide = false;
        SetNekoState(NEKO_STATE.STATE_RUN);
    }

    /// <summary>
    /// 基本位置を更新
    /// </summary>
    public void NekoBasePositionUpdate()
    {
        // Hearts map to offsets: 3 keeps the default, 2 subtracts lifeMinusX, 1 subtracts it
        // twice; any other life, such as 0, keeps the current base.
        if (life == 3)
        {
            basePosition = defaultBasePosition;
        }
        if (life == 2)
        {
            basePosition = defaultBasePosition - lifeMinusX;
        }
        if (life == 1)
        {
            basePosition = defaultBasePosition - lifeMinusX * 2;
        }
        if (sub != null && sub.state != NEKO_STATE.STATE_WATER)
        {
            sub.NekoBasePositionUpdate();
        }
    }

    /// <summary>
    /// 基本位置に移動
    /// </summary>
    private void NekoPositionUpdate()
    {
        // Steps returnSpeed times deltaTime toward basePosition, about 0.033 units per frame at 2
        // units per second and 60 fps.
        if (state != NEKO_STATE.STATE_WATER)
        {
            if (cacheTransform.position.x != basePosition)
            {
                if (cacheTransform.position.x < basePosition)
                {
                    cacheTransform.Translate(1 * returnSpeed * Time.deltaTime, 0, 0);
                }
                if (cacheTransform.position.x > basePosition)
                {
                    cacheTransform.Translate(-1 * returnSpeed * Time.deltaTime, 0, 0);
                }
            }
        }
        else
        {
            // In water the cat slides left by a tenth of the stage speed each frame, not scaled by
            // deltaTime, so a speed of 5 moves it 0.5 units per frame.
            float speed = StageManager.instance.nowSpeed;
            //減速率の曲線を０にはしない
            float multiplier = 0.1f;

            transform.position += Vector3.left * (speed * multiplier);
        }
    }

    /// <summary>
    /// 体力がゼロになったどうか
    /// </summary>
    private void CheckLife()
    {
        // Only a life of exactly zero triggers death here.
        if (life == 0)
        {
            Dead();
            if (_category != CATEGORY.SUB)
            {
                isAlive = false;
            }
        }
    }

    /// <summary>
    /// 引数の値によって猫の行動するしないを切り替え
    /// </summary>
    /// <param name="canMove">false:stop true:run</param>
    public void SetNekoUpdate(bool canMove)
    {
        //もし動きを止めたいなら
        if (canMove == false)
        {
            // Kinematic stops gravity and forces from moving the body while paused.
            rigidBody.isKinematic = true;
            Transform animatorModel = transform.FindChild("TamanojouSprite");
            Animator animator = animatorModel.GetComponentInChildren<Animator>();
            animator.enabled = false;
            nekoEffect.RunDustEffect.SetActive(false);
        }

        //もし動かしたいならなら
        if (canMove == true)
        {
            rigidBody.isKinematic = false;
            Transform animatorModel = transform.FindChild("TamanojouSprite");

            // On resume, every animator child is re-enabled, while pausing only disables the first
            // animator found.
            for (int i = 0; i < animatorModel.childCount; ++i)
            {
                // Each direct child of TamanojouSprite must carry an Animator, or this throws.
                Animator animator = animatorModel.GetChild(i).GetComponent<Animator>();
                animator.enabled = true;
            }
            nekoEffect.RunDustEffect.SetActive(true);
        }

        if (sub != null)
        {
            // Pause and resume reach the sub cat even while it is in water.
            sub.SetNekoUpdate(canMove);
        }
    }

    /// <summary>
    /// 瓦版に当たったときの処理
    /// </summary>
    public void NockBack()
    {
        // Reuses the air jump force, 350 by default, for the upward kick after a hit.
        rigidBody.velocity = Vector3.zero;
        rigidBody.AddForce(Vector2.up * airJumpVelocity);
    }
    /// <summary>
    /// 障害物と接触
    /// </summary>
    public void ObstacleHit()
    {
        NekoParameter equipmentParam = EquipmentManager.instance.NekoParam;
        // Guards are checked in order: a remaining perfect guard is spent first, one per hit, then
        // the probability guard, and only then is damage taken.
        int guardNumber = (int)equipmentParam.GetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_PERFECT_GUARD);
        if (guardNumber > 0)
        {
            //パーフェクトガードカウントの設定
            equipmentParam.SetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_PERFECT_GUARD, (guardNumber - 1));
            AudioManager.instance.PlaySE("09_guard");

            //パーフェクトガードエフェクト
            nekoEffect.SetEffectUse(nekoEffect.GuardEffect, false);
            // Switched off just before, so the effect is turned on anew for this hit.
            nekoEffect.SetEffectUse(nekoEffect.GuardEffect, true);
        }
        else
        {
            //確立ガードならは処理を抜く
            if (SometimesGuardCheck())
            {
                AudioManager.instance.PlaySE("09_guard");

                //パーフェクトガードエフェクト
                nekoEffect.SetEffectUse(nekoEffect.GuardEffect, false);
                nekoEffect.SetEffectUse(nekoEffect.GuardEffect, true);
            }
            else
            {
                IsKawarabanHit = true;
                _isKawarabanHitNow = true;
                // Each hit costs one heart and moves the base x back by lifeMinusX; the pinch
                // effect appears when one heart is left.
                life--;
                NockBack();
                NekoBasePositionUpdate();

                if (life == 1)
                {
                    nekoEffect.SetEffectUse(nekoEffect.PinchEffect, true);
                }

                hitEffect.SetActive(true);
                // Damage cancels any glide or dive: state returns to STATE_RUN and gravity to
                // normal.
                SetNekoState(NEKO_STATE.STATE_RUN);
                SetNekoGravity();
                NekoAnimeFlagAllOff();
                AudioManager.instance.PlaySE("08_kawaraban_hit");
            }
        }
    }

    private void SetNekoGravity()
    {
        if (state == NEKO_STATE.STATE_GLIDE)
        {
            rigidBody.gravityScale = glideGravity;
        }
        else
        {
            rigidBody.gravityScale = defaultGravity;
        }
    }

    /// <summary>
    /// 確率ガードが発動するか計算を行う
    /// </summary>
    /// <returns>bool型 false:ガードそのまま通過 true:まだガードしてます</returns>
    bool SometimesGuardCheck()
    {
        bool isGuarded = false;
        NekoParameter equipmentParam = EquipmentManager.instance.NekoParam;
        float percentageGuardValue = equipmentParam.GetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_PROBABILITY_GUARD);

        if (percentageGuardValue != 0)
        {
            // Random.Range with ints excludes the upper bound, so rolls run from 0 to 100; a value
            // of 30 guards on 0 to 29, 30 chances in 101.
            int guardRoll = Random.Range(0, 101);

            if (guardRoll < percentageGuardValue)
            {
                isGuarded = true;
            }
        }
        return isGuarded;
    }
    /// <summary>
    /// 一部分の無敵時間の更新
    /// </summary>
    private void InvisibleUpdate()
    {
        if (IsKawarabanHit)
        {
            // For the first quarter, 0.5 s of the default 2 s, the cat is pushed left at 3 units
            // per second, about 1.5 units in all.
            if (hitCount <= invincibleTime / 4)
            {
                transform.Translate(-3f * Time.deltaTime, 0, 0);
            }

            //無敵時間終了
            if (invincibleTime <= hitCount)
            {
                // Clears the counter so the next hit starts its invincibility from zero; the hit
                // effect that ObstacleHit shows goes off here.
                hitCount = 0f;
                IsKawarabanHit = false;
                hitEffect.SetActive(false);
                return;
            }
            // Time advances only in frames where InvisibleUpdate runs, so paused and water frames
            // do not count.
            hitCount += Time.deltaTime;
        }
    }

    /// <summary>
    /// 浮遊床にあたったかのチェック
    /// </summary>
    /// <param name="coll"></param>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "FloatStage")
        {
            Debug.Log("浮遊床と接触しました");
            canLandCheck = false;
        }
    }
    /// <summary>
    /// 浮遊床から離れたかどうかのチェック
    /// </summary>
    /// <param name="coll"></param>
    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "FloatStage")
        {
            Debug.Log("浮遊床から離れました");
            canLandCheck = true;
        }
    }

    private void RecavaryNeko()
    {
        // A cat below y = -5 is landed and moved to x = -10. In the free run the main cat then
        // fails the over-run check at x < -7 and dies.
        if (transform.position.y < -5f)
        {
            Land();
            transform.position = new Vector3(-10f, 0f, 0f);
        }
    }

    private void ProcessOverRunNeko()
    {
        // Only the main cat can lose by falling behind x = -7, and this check runs only in the
        // free run.
        if (transform.position.x < -7f && _category != CATEGORY.SUB)
        {
            isAlive = false;
        }
    }

    IEnumerator DelayJump()
    {
        // Started on the sub cat by its main cat; after delayCount seconds the sub jumps unless it
        // has fallen into water meanwhile, using its own jump count and velocity.
        yield return new WaitForSeconds(delayCount);
        if (state != NEKO_STATE.STATE_WATER)
        {
            Jump();
        }
    }
    IEnumerator DelayAirJump()
    {
        // Same delay and water check, then an air jump.
        yield return new WaitForSeconds(delayCount);
        if (state != NEKO_STATE.STATE_WATER)
        {
            AirJump();
        }
    }
    /// <summary>
    /// 猫のグライド処理
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayGlide()
    {
        yield return new WaitForSeconds(delayCount);
        if (state != NEKO_STATE.STATE_WATER)
        {
            OnGlide();
        }
    }
    /// <summary>
    /// 猫のアンダーダッシュ
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayUnderDash()
    {
        // Same pattern for the dive; OnUnderDash then checks the sub's own jump state.
        yield return new WaitForSeconds(delayCount);
        if (state != NEKO_STATE.STATE_WATER)
        {
            OnUnderDash();
        }
    }
}
