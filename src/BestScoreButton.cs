using UnityEngine;

/// <summary>
/// Plays the new-best animation until the player taps the button.
/// </summary>
public class BestScoreButton : MonoBehaviour {

  private bool isNewRecord;

  // Use this for initialization
  void Start () {
    // Read once on start; later changes to the score flag are not picked up.
    this.isNewRecord = PlayerDataManager.Instance.isScoreUpdate;
  }
	
  // Update is called once per frame
  void Update () {
    Animator anim = this.GetComponent<Animator>();
    if (this.isNewRecord)
    {
      anim.SetBool("IsNewRecord", true);
    }
    else
    {
      anim.SetBool("IsNewRecord", false);
    }
  }

  //ボタンを押したときに呼ぶ
  public void LookNewRecord()
  {
    this.isNewRecord = false;
  }
}
