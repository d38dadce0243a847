/*
 * Spawns kawaraban obstacles and luck items on a timer. Every checkTime seconds it rolls the spawn
 * and luck chances, and any success switches the state machine to pick a type and height and queue
 * a delayed shot. Each frame, every queued ObjectShooter counts down its delay. It plays a warning
 * effect once when the delay drops below beepcount and instantiates its object once the delay goes
 * negative, and fired entries are then removed. Start lowers the spawn chance by an equipment
 * parameter, and LevelUpAddValue raises it.
 */
using System.Collections.Generic;
using UnityEngine;

public class KawarabanMaker : MonoBehaviour {

    private const float KAWARABAN_MAKE_POS_X = 10.0f;
    private const float KAWARABAN_MAKE_DISTANCE = 3.0f; //生成される間隔

    public enum MAKE_STATE
    {
        MAKE_CHECK,     //今作るかチェック
        NUM_DECIDE,     //何人にするかチェック
        POSITION_DECIDE //高さを決める
    }

    /// <summary>
    /// One pending spawn. delayCount is decremented each frame, isBeep keeps the warning to a
    /// single play, and isFinishShot marks the entry for removal.
    /// </summary>
    public class ObjectShooter
    {
        public GameObject shootobj;
        public Vector3 shootPos;
        public float delayCount;
        public bool isBeep;
        public bool isLuck;
        public bool isFinishShot;
    }

    //時間計測
    private float time;

    //チェック間隔(s)
    [SerializeField]
    private float checkTime;

    //生成する確率(%)
    [SerializeField]
    private float makePercent;

    //生成する確率をレベルアップで加算する値
    [SerializeField]
    private float addMakePercent;

    //ラッキーアイテムが出る確率(%)
    [SerializeField]
    private float luckParcent;

    //1ターンで出す最大数
    [SerializeField]
    private float MakeNumLimit;

    //発射までの時間(s)
    [SerializeField]
    private float delayCount;
    [SerializeField]
    private float beepcount;    //警告音がなるまで

    //ループにより増えていく
    private float nowCount;
    private int MakeNum;        //出す人数
    private bool makeLuck;
    private bool makeKawara;
    private int moveCount;

    [SerializeField]
    private GameObject[] kawaraban;

    [SerializeField]
    private GameObject luckObj;

    //ステート
    private MAKE_STATE state;

    private List<ObjectShooter> shootList;

    void Start () {
        NekoParameter nekoPara = EquipmentManager.instance.NekoParam;

        //かわらばん出現確率を下げるかどうか
        int downKawaraParam = (int)nekoPara.GetParamValue(
            NSkillAndParameter.PARAMETER_LIST.PARAM_KAWARA_PROBABILITY_SHOT);
        // The parameter is cast to int, so any fraction is dropped. For example, makePercent 30
        // with a parameter of 10 leaves 20.
        if(downKawaraParam != 0)
        {
            makePercent -= downKawaraParam;
        }

        shootList = new List<ObjectShooter>();
	}
	
	void Update ()
    {
        // Time keeps accumulating in every state, but only MakeCheckUpdate reads and resets it.
        time += Time.deltaTime;

        switch (state)
        {
            case MAKE_STATE.MAKE_CHECK:
                MakeCheckUpdate();
                break;
            case MAKE_STATE.POSITION_DECIDE:
                PositionDecideUpdate();
                break;
        }

        // This runs in every state, so queued shots keep counting down while a position is being
        // decided.
        ShootObj();
    }

    public void LevelUpAddValue()
    {
        Debug.Log("かわらばんメイカーがレベルアップしました");
        makePercent += addMakePercent;
    }

    private bool MakeCheck()
    {
        bool check = false;
        // The float roll lies between 1 and 101, so makePercent 30 passes about 29 times in 100,
        // and 1 or less almost never passes.
        if (Random.Range(1f, 101f) <= makePercent)
        {
            makeKawara = true;      //かわら版作成
            check = true;
        }

        // The int roll gives 1 to 100 and the comparison is strict, so luckParcent 10 passes on 1
        // to 9. The two rolls are independent, so one check can queue both.
        int luckRoll = Random.Range(1, 101);
        if(luckRoll < luckParcent)
        {
            makeLuck = true;        //ラッキーアイテム作成
            check = true;
        }
        return check;
    }

    private void MakeCheckUpdate()
    {
        if (time >= checkTime)
        {
            Debug.Log(checkTime + "秒経過(生成チェックします)");
            // The timer resets only when a check runs, so checks are spaced by checkTime whether
            // or not they succeed.
            time = 0;
            if (MakeCheck())
            {
                state = MAKE_STATE.POSITION_DECIDE;
            }
        }
    }

    private void PositionDecideUpdate()
    {
        nowCount = 0;

        //ラッキーアイテム作成
        if (makeLuck)
        {
            float x = KAWARABAN_MAKE_POS_X;
            // The int overload gives a height of -2 to 2 in whole units.
            float y = Random.Range(-2, 3);
            // The delay jitter shifts the shot by up to 0.3 s on either side of delayCount.
            float delayJitter = Random.Range(-0.3f, 0.3f);
            float delay = delayCount + delayJitter;
            CreateObjectShooter(luckObj, x, y, delay,true);
            makeLuck = false;
        }

        if (makeKawara)
        {
            // This picks 0 to Length-1. Only indices 0 and 1 are handled below, and any other
            // index queues nothing but still clears makeKawara.
            int objNumber = Random.Range(0, kawaraban.Length);

            float delayJitter = Random.Range(-0.3f, 0.3f);
            float delay = delayCount + delayJitter;
            //パラボラ
            if (objNumber == 0)
            {
                float x = KAWARABAN_MAKE_POS_X;
                // The parabola type starts at a height of -1 to 3 in whole units.
                float y = Random.Range(-1, 4);
                CreateObjectShooter(kawaraban[objNumber], x, y, delay);
            }
            //水平
            else if (objNumber == 1)
            {
                float x = KAWARABAN_MAKE_POS_X;
                float y = Random.Range(0, -5);
                CreateObjectShooter(kawaraban[objNumber], x, y, delay);
            }
            makeKawara = false;
        }
        // The state returns to checking after a single frame, so only one batch is queued per
        // successful check.
        state = MAKE_STATE.MAKE_CHECK;
    }

    private void ShootObj()
    {
        // Entries are only flagged inside the foreach, because removing from the list while
        // enumerating it would throw.
        foreach (ObjectShooter shoot in shootList)
        {
            shoot.delayCount -= Time.deltaTime;

            //警告音を鳴らすかどうか
            if(shoot.delayCount < beepcount && !shoot.isBeep)
            {
                GameObject coutionObject = null;
                if (shoot.isLuck)
                {
                    Debug.Log("幸運アイテム警告");
                    coutionObject = (GameObject)AssetBundleManager.instance.LoadAsset("effect", "LuckEffect");
                }
                else
                {
                    Debug.Log("かわらばん警告");
                    coutionObject = (GameObject)AssetBundleManager.instance.LoadAsset("effect", "CoutionEffect");
                }

                Instantiate(coutionObject);

                shoot.isBeep = true;
            }

            //遅延カウントが0より下回ったら射出
            if (shoot.delayCount < 0)
            {
                Debug.Log("射出します");
                Instantiate(shoot.shootobj, shoot.shootPos, Quaternion.identity);
                shoot.isFinishShot = true;
            }
        }

        //終了したかどうか
        if(shootList.Count == 0)
        {
            return;
        }

        // The loop walks backwards so that RemoveAt never shifts an index that has not been
        // visited yet.
        for (int i = shootList.Count - 1; 0 <= i; i--)
        {
            if (shootList[i].isFinishShot)
            {
                shootList.RemoveAt(i);
                continue;
            }
        }
    }

    /// <summary>
    /// チュートリアル用生成
    /// </summary>
    /// <param name="kawarabanNum"></param>
    public void TutorialKawarabanMake(int kawarabanNum)
    {
        // The tutorial spawn is immediate and at a fixed height, bypassing the queue and the
        // warning.
        float x = KAWARABAN_MAKE_POS_X;
        float y = -2.2f;

        Instantiate(kawaraban[kawarabanNum], new Vector3(x, y, 0), Quaternion.identity);
    }

    /// <summary>
    /// The delay defaults to 0, so an entry queued without one fires on the next ShootObj call.
    /// </summary>
    private void CreateObjectShooter(GameObject obj,float x, float y,
        float delay = 0, bool isLuck = false)
    {
        ObjectShooter shoot = new ObjectShooter();
        shoot.shootobj = obj;
        shoot.shootPos = new Vector3(x, y, 0);
        shoot.delayCount = delay;
        shoot.isBeep = false;
        shoot.isLuck = isLuck;
        shoot.isFinishShot = false;
        shootList.Add(shoot);
    }
}
