/*
 * Keeps the cat's two box colliders shaped to its pose and sizes the fish pickup collider. Every
 * frame the body and pass-through colliders get either jump or run offsets and sizes. At start the
 * pickup collider is scaled by width and height parameters and may be enlarged by a skill. That
 * result is stored as the default, which MagnetSearchCollider restores 0.1 s after it temporarily
 * replaces the size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NekoBody : MonoBehaviour {

    //ねこのボックスコライダーのタイプ
    //0 : ぶつかり判定
    //1 : すり抜け判定
    public enum ColliderKind
    {
        /// <summary>
        /// These values double as indices into boxCollider, so the order of the BoxCollider2D
        /// components on the object must match.
        /// </summary>
        COLLIDER_BODY,
        COLLIDER_THROUGH
    }  

    private Vector2 defaultSearchColliderSize;

    public Neko neko;
    private Rigidbody2D rigidBody;
    public BoxCollider2D[] boxCollider;

    //避けと貫通のデフォルト値
    [SerializeField]
    private float glideTime = 2f;
    [SerializeField]
    private Vector3 changeRectOffsetRand = new Vector3(-0.1f,-0.58f);
    [SerializeField]
    private Vector3 changeRectSizeRand = new Vector3(1.4f,1f);
    [SerializeField]
    private Vector3 changeRectOffsetJump = new Vector3(-0.1f,-0.25f);
    [SerializeField]
    private Vector3 changeRectSizeJump = new Vector3(1.1f,1.45f);
    [SerializeField]
    private Vector3 throughRectOffsetRand = new Vector3(-0.1f,-0.3f);
    [SerializeField]
    private Vector3 throughRectSizeRand = new Vector3(1.6f,1.3f);
    [SerializeField]
    private Vector3 throughRectOffsetJump = new Vector3(-0.1f,0.15f);
    [SerializeField]
    private Vector3 throughRectSizeJump = new Vector3(1.3f,1.65f);

    [Space(15)][SerializeField]
    public float fishSurchColliderItemWidth;
    [SerializeField]
    public float fishSurchColliderItemHeight;
    [SerializeField]
    private BoxCollider2D fishSearchCollider;

    void Start () {
        this.rigidBody = GetComponent<Rigidbody2D>();
        // This overwrites any inspector assignment with the components on this object, in their
        // component order.
        this.boxCollider = GetComponents<BoxCollider2D>();
        // This takes whichever Neko FindObjectOfType returns, replacing the public field.
        this.neko = FindObjectOfType<Neko>();
        SetFishSearchCollider();
	}
	
	void Update () {
        // Only the rising-jump state uses the jump shapes, and every other state gets the run
        // shapes.
        if(neko.state == Neko.NEKO_STATE.STATE_JAMP_UP)
        {
            /*ジャンプ中(判定変更)*/
            boxCollider[(int)ColliderKind.COLLIDER_BODY].offset = changeRectOffsetJump;
            boxCollider[(int)ColliderKind.COLLIDER_BODY].size = changeRectSizeJump;
            boxCollider[(int)ColliderKind.COLLIDER_THROUGH].offset = throughRectOffsetJump;
            boxCollider[(int)ColliderKind.COLLIDER_THROUGH].size = throughRectSizeJump;
        }
        else
        {
            /*ラン中(判定変更)*/
            boxCollider[(int)ColliderKind.COLLIDER_BODY].offset = changeRectOffsetRand;
            boxCollider[(int)ColliderKind.COLLIDER_BODY].size = changeRectSizeRand;
            
            boxCollider[(int)ColliderKind.COLLIDER_THROUGH].offset = throughRectOffsetRand;
            boxCollider[(int)ColliderKind.COLLIDER_THROUGH].size = throughRectSizeRand;
        }
	}

    /// <summary>
    /// 魚を取得する判定の大きさを変更する
    /// </summary>
    private void SetFishSearchCollider()
    {
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;

        Vector2 defaultSize = fishSearchCollider.size;


        /*パラメーター*/
        float paramWidth,paramHeight;
        paramWidth = paramHeight = 0f;
        paramWidth = nekoParam.GetParamValue(
            NSkillAndParameter.PARAMETER_LIST.PARAM_GET_AREA_WIDTH);
        paramHeight = nekoParam.GetParamValue(
            NSkillAndParameter.PARAMETER_LIST.PARAM_GET_AREA_HEIGHT);

        if (paramWidth != 0)
        {
            // The parameter is a percentage of the default size. For example, width 2 with a
            // parameter of 150 gives 2 * (1.5 - 1) = 1 extra, so the width becomes 3. A value of 0
            // leaves the size unchanged.
            paramWidth = defaultSize.x * ((paramWidth / 100) - 1);
        }

        if (paramHeight != 0)
        {
            paramHeight = defaultSize.y * ((paramHeight / 100) - 1);
        }

        fishSearchCollider.size = new Vector2(
            defaultSize.x + paramWidth,
            defaultSize.y + paramHeight);

        /*スキル*/
        if (nekoParam.IsValidSkill(
            NSkillAndParameter.SKILL_LIST.SKILL_EXTEND_GET_AREA))
        {
            // The skill adds fixed item widths on top of the parameter-scaled size.
            float currWidth = fishSearchCollider.size.x;
            float currHeight = fishSearchCollider.size.y;

            fishSearchCollider.size = new Vector2(
                currWidth + fishSurchColliderItemWidth,
                currHeight + fishSurchColliderItemHeight);
        }

        // The size is stored after all adjustments, so the magnet reset returns to the fully
        // upgraded size.
        defaultSearchColliderSize = new Vector2(
            fishSearchCollider.size.x,
            fishSearchCollider.size.y);
    }

    /// <summary>
    /// 範囲外の魚をマグネットで検知するため判定の大きさを変更する
    /// </summary>
    public void MagnetSearchCollider(float extendX = 0, float extendY = 0)
    {
        // The size is replaced, not added to, so the default arguments of 0 give a zero-sized
        // collider.
        this.fishSearchCollider.size = new Vector2(extendX, extendY);

        // The coroutine is started by name, and each call restores the stored default 0.1 s after
        // it starts.
        StartCoroutine("SearchColliderSetDefault");
    }

    private IEnumerator SearchColliderSetDefault()
    {
        yield return new WaitForSeconds(0.1f);

        this.fishSearchCollider.size = defaultSearchColliderSize;
    }
}
