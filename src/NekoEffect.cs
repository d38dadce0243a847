/*
 * Holds the cat's effect objects and exposes them read-only. It switches existing effects on or
 * off, moves them, or spawns fresh copies, and it computes where the landing jump and air jump
 * effects appear relative to the cat.
 */
using UnityEngine;

public class NekoEffect : MonoBehaviour {

    /*オフセット*/
    private const float LAND_EFFECT_OFFSET_X = 0.3f;
    /// <summary>
    /// This Y offset is shared by both jump positions, while the X offset applies only to the
    /// landing jump.
    /// </summary>
    private const float LAND_EFFECT_OFFSET_Y = 0.6f;

    [SerializeField]
    private GameObject runDustEffect;

    [SerializeField]
    private GameObject landJumpEffect;

    [SerializeField]
    private GameObject airJumpEffect;

    [SerializeField]
    private GameObject guardEffect;

    [SerializeField]
    private GameObject pinchEffect;

    [SerializeField]
    private GameObject underDashEffect;

    [SerializeField]
    private GameObject getFishEffect;
    public float getFishEffectOffsetX;

    public GameObject RunDustEffect
    {
        get
        {
            return this.runDustEffect;
        }
    }

    public GameObject LandJumpEffect
    {
        get
        {
            return this.landJumpEffect;
        }
    }

    public GameObject AirJumpEffect
    {
        get
        {
            return this.airJumpEffect;
        }
    }

    public GameObject GuardEffect
    {
        get
        {
            return this.guardEffect;
        }
    }

    public GameObject PinchEffect
    {
        get
        {
            return this.pinchEffect;
        }
    }

    public GameObject UnderDashEffect
    {
        get
        {
            return this.underDashEffect;
        }
    }

    public GameObject GetFishEffect
    {
        get
        {
            return this.getFishEffect;
        }
    }

    void Start () {
		
	}
	
	void Update ()
    {
		
	}

    /// <summary>
    /// This toggles an existing effect object rather than creating one.
    /// </summary>
    public void SetEffectUse(
        GameObject effect,bool use)
    {
        effect.SetActive(use);
    }

    public void SetEffectUsePosition(
        GameObject effect, Vector3 pos, bool use)
    {
        // The position is set before activation, so the effect appears at the new spot.
        effect.transform.position = pos;
        effect.SetActive(use);
    }

    public Vector3 GetLandJumpPosition(Vector3 nekoPos)
    {
        // Vector3 is a struct, so nekoPos is unchanged. For example, (1, 2, 0) becomes (0.7, 1.4,
        // 0).
        Vector3 landJumpPos = nekoPos;
        landJumpPos.x -= LAND_EFFECT_OFFSET_X;
        landJumpPos.y -= LAND_EFFECT_OFFSET_Y;

        return landJumpPos;
    }

    public Vector3 GetAirJumpPosition(Vector3 nekoPos)
    {
        Vector3 airJumpPos = nekoPos;
        // Only Y is shifted, so the air jump effect stays centred under the cat.
        airJumpPos.y -= LAND_EFFECT_OFFSET_Y;

        return airJumpPos;
    }

    public void MakeEffectInstace(GameObject effect, Vector3 pos)
    {
        // Each call creates a new copy, unlike SetEffectUse.
        Instantiate(effect, pos,Quaternion.identity);
    }
}
