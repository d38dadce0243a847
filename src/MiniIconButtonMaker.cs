/*
 * Lays out one object per sprite entry, cloned from the prefab at the same index, so prefab needs
 * at least as many entries as sprite. The grid is verticalNum wide, grows downward and is centred
 * horizontally.
 */
using UnityEngine;

public class MiniIconButtonMaker : ButtonMaker {

  public float betweenX = 10.0f;
  public float betweenY = 10.0f;
  private enum prefabID
  {
    UNKNOWN,
    GET
  }
  
  private prefabID id;
  public int verticalNum;
  //位置
  Vector3 position;

  public GameObject[] prefab;
  public Sprite[] sprite;

	// Use this for initialization
	void Awake () {

    //作る
    for (int i = 0; i < sprite.Length; i++)
    {
      float offsetX = 0.0f;
      if (verticalNum % 2 == 0) { offsetX = verticalNum / 2 - 0.5f; }
      else { offsetX = verticalNum / 2; }

      GameObject obj = (GameObject)ButtonMake(prefab[i], this.transform.position);
      obj.transform.SetParent(this.transform);                         //ボタンを作成した親を選択した位置にする
      RectTransform trans = obj.GetComponent<RectTransform>();         //RectTranceformを取得する
      // verticalNum must be above zero. With verticalNum 3, the item at i = 4 sits in column 1,
      // row 1, at x 0 and y -betweenY.
      trans.localPosition = new Vector2(betweenX * (i % verticalNum - offsetX), -betweenY * (i / verticalNum));   //ボタンの二人を配置座標を決定する  
      trans.localScale = new Vector3(1, 1, 1);
    }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
