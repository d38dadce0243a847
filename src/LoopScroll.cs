/*
 * Scrolls one background strip left and loops it, and can swap it for a different strip when the
 * stage changes. Each frame Update moves the strip by its kind, flags whether a swap is allowed,
 * and, when x reaches endPosition, shifts it back by the start-to-end distance. A flagged strip is
 * replaced by changePrefab. The far and near strips take turns through flags on the shared
 * StageManager, so the layers swap in a fixed order.
 */
using UnityEngine;

public class LoopScroll : MonoBehaviour
{
	#region const

	const float START_GROUND__RIGHT_LIMIT = 18.33f;

	#endregion

	#region メンバー関数

	// 画像の位置
	public float startPositiomn;
	public float endPosition;
    
	/// <summary>
	/// Set by CheckObjectChange while the stage calls for a swap, and cleared by ScrollEnd after
	/// each wrap.
	/// </summary>
	bool canChangeObject;

    [SerializeField]
    int conectionChangeSectionNum;

	int baseSectionNum;
	StageManager.STAGE baseStage;
	[SerializeField]
	Vector3 nextInstancePosition;

	[SerializeField]
	KIND kind;
	StageManager stageManager;

	// Transform キャッシュ 
	private Transform cacheTransform;

	#endregion

	// 移動するスピード
	public float addSpeed = 1.0f;
	[SerializeField]
	GameObject changePrefab;

	private enum KIND
	{
		NONE = 0,						// なし
		MAIN_CLOUD,						// 遊泳コース雲
		FRONT_CITY,						// ４つのコースの前景建物
		FRONT_GRASS_FIELD,				// ４つのコースの前景建物草原
		NEAR_CITY_HOUSE_1,				// ４つのコースの近景建物１
		NEAR_CITY_HOUSE_2,				// ４つのコースの近景建物２
		NEAR_GRASS_FIELD_1,				// ４つのコースの近景建物草原
		NEAR_GRASS_FIELD_2,				// ４つのコースの近景建物草原
		FAR_CITY_HOUSE_1,				// ４つのコースの遠景建物１
		FAR_CITY_HOUSE_2,				// ４つのコースの遠景建物２
		FAR_GRASS_FIELD_1,				// ４つのコースの遠景建物草原
		FAR_GRASS_FIELD_2,				// ４つのコースの遠景建物２
		BACKGROUND_AIR,					// 背景
		CLOUD,							// 雲
		START_GROUND,					// はじめのコースについている地面

	}

	void Start ()
	{
		cacheTransform = transform;

        
        // MAIN_CLOUD and NONE strips never read StageManager, so they also work in scenes without
        // one.
        if ((kind != KIND.MAIN_CLOUD) && (kind != KIND.NONE) &&
            FindObjectOfType<StageManager>()!= null) {
            stageManager = FindObjectOfType<StageManager>();
        }


        if ((kind != KIND.MAIN_CLOUD) &&
            (kind != KIND.NONE)) {
            baseSectionNum = stageManager.sectionEndNum;
            baseStage = stageManager.stage;
        }
        
	}

    void Update()
    {
        Move(kind);
        CheckObjectChange(kind);
        // もし画像が特定の位置にきたら
        if (transform.position.x <= endPosition)
        {
            // このメソッドが走る
            ScrollEnd();
        }
    }

	void Move(KIND kind) 
	{
		switch(kind) {
		case KIND.MAIN_CLOUD:
			// The cloud moves addSpeed units per second, scaled by frame time.
			transform.Translate (-1.0f * addSpeed * Time.deltaTime, 0, 0);
			break;

		case KIND.FRONT_CITY:
		case KIND.FRONT_GRASS_FIELD:
		case KIND.NEAR_CITY_HOUSE_1:
		case KIND.NEAR_CITY_HOUSE_2:
		case KIND.NEAR_GRASS_FIELD_1:
		case KIND.NEAR_GRASS_FIELD_2:
		case KIND.FAR_CITY_HOUSE_1:
		case KIND.FAR_CITY_HOUSE_2: 
		case KIND.FAR_GRASS_FIELD_1:
		case KIND.FAR_GRASS_FIELD_2:
		case KIND.BACKGROUND_AIR:
			// Stage strips move nowSpeed times addSpeed units each frame, with no frame-time
			// scaling; CLOUD, START_GROUND and NONE have no case and are not moved here.
			cacheTransform.position += Vector3.left * (stageManager.nowSpeed * addSpeed);
			break;


		}

	}

	void CheckObjectChange(KIND kind)
	{
		switch (kind) {
		case KIND.FRONT_CITY:
		case KIND.NEAR_CITY_HOUSE_1:
		case KIND.NEAR_CITY_HOUSE_2:
		case KIND.FAR_CITY_HOUSE_1:
		case KIND.FAR_CITY_HOUSE_2: 
			// City strips become swappable in any stage except CITY. Grass strips become
			// swappable in any stage except GRASS_FIELD. The air strip, made for either, becomes
			// swappable once the stage differs from the one it started in.
			if (stageManager.stage != StageManager.STAGE.CITY) {
				canChangeObject = true;
			}
			break;
        
		case KIND.FRONT_GRASS_FIELD:
		case KIND.NEAR_GRASS_FIELD_1:
		case KIND.NEAR_GRASS_FIELD_2:
		case KIND.FAR_GRASS_FIELD_1:
		case KIND.FAR_GRASS_FIELD_2:
			if (stageManager.stage != StageManager.STAGE.GRASS_FIELD) {
				canChangeObject = true;
			}
			break;

		case KIND.BACKGROUND_AIR:
			if (stageManager.stage != baseStage) {
				canChangeObject = true;
			}
			break;
		}
	}

	/// <summary>
	/// Spawns changePrefab at nextInstancePosition and removes this strip; with no prefab set, the
	/// strip keeps looping unchanged.
	/// </summary>
	void FreerunChangeObject() {
		if (changePrefab != null) {
			Instantiate (changePrefab, nextInstancePosition, Quaternion.identity);	
			Destroy (this.gameObject);
		}
	}

	void ScrollEnd()
	{
       

       // Example: startPositiomn 20 and endPosition -20 move it 40 to the right, so a strip at
       // -20.5 lands at 19.5 and keeps the overshoot.
       transform.Translate(-1.0f * (endPosition - startPositiomn), 0, 0);

		if (canChangeObject) {

			// Front and air strips swap at once; far 1 opens the chain, far 2 follows only after
			// it, near 1 only after both far strips, and near 2 closes the chain by clearing the
			// flags.
			switch (kind) {
			case KIND.FRONT_CITY:
			case KIND.FRONT_GRASS_FIELD:
			case KIND.BACKGROUND_AIR:
				FreerunChangeObject ();
				break;
			
			case KIND.FAR_CITY_HOUSE_1:
			case KIND.FAR_GRASS_FIELD_1:
				stageManager.farFirstChangeEnd = true;
				FreerunChangeObject ();
				break;
			case KIND.FAR_CITY_HOUSE_2:
			case KIND.FAR_GRASS_FIELD_2:
				if (stageManager.farFirstChangeEnd) {
					stageManager.farFirstChangeEnd = false;
					stageManager.farChangeComplete = true;
					FreerunChangeObject ();
				}
				break;
			case KIND.NEAR_CITY_HOUSE_1:
			case KIND.NEAR_GRASS_FIELD_1:
				if (stageManager.farChangeComplete) {
					stageManager.nearChageComplete = true;
					FreerunChangeObject ();
				}
				break;
			case KIND.NEAR_CITY_HOUSE_2:
			case KIND.NEAR_GRASS_FIELD_2:
				if (stageManager.nearChageComplete) {
					stageManager.nearChageComplete = false;
					stageManager.farChangeComplete = false;
					FreerunChangeObject ();
				}
				break;
			}
			 
			// Cleared even when a chained strip had to wait; CheckObjectChange sets it again next
			// frame, so that strip retries on its next wrap.
			canChangeObject = false;

            }
	}
}
