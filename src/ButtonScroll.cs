/*
 * Eases this object's local x over _duration seconds, from where it stood when SetUpScrollPos was
 * called toward that position plus a given offset. isEasing stays set while the ease runs.
 */
using UnityEngine;

using Easing;

public class ButtonScroll : MonoBehaviour {

  private Vector2 _destPos;
  private Vector2 _prevPos;

  private double nowTime;//経過した時間

  [SerializeField]
  private Easing.TYPE easetype;

  [SerializeField]
  private double _duration;

  public bool isEasing;
  
  public void SetUpScrollPos(Vector2 value, double duration = 0)
  {
    _destPos = value;
    
    _prevPos = new Vector2(this.transform.localPosition.x, this.transform.localPosition.y);

    // A zero duration keeps the serialized _duration.
    if (duration != 0) _duration = duration;
    
    nowTime = 0;//経過した時間
    isEasing = true;
  }

  // Update is called once per frame
  void Update () {
    
    if (isEasing)
    {
      Easing.Easing ease = new Easing.Easing();

      Vector2 easePos = new Vector2();

      nowTime += Time.deltaTime;

      // Clamping to _duration makes the last frame evaluate the curve at its end, and then the
      // ease stops.
      if (nowTime > _duration)
      {
        nowTime = _duration;
        isEasing = false;
      }

      //開始座標　＋　目的座標　までのイージングであるけど、開始座標は無しにしてｘだけにする
      easePos.x = (float)ease.calcEasing(nowTime, _duration, _destPos.x, 0, easetype);
      
      Vector3 pos = this.transform.localPosition;
      pos.x = _prevPos.x + easePos.x;

      this.transform.localPosition = pos;

    }
	}
}
