/*
 * Moves an icon list one page left or right when its arrow is pressed. Each press reads the icon
 * spacing betweenX from the scene's button maker that matches type and turns it into an x offset.
 * It hands that offset to ButtonScroll, which eases the content by it, while iconMaker decides
 * whether another page exists in that direction.
 */
using UnityEngine;

public class ArrowButton : MonoBehaviour {

  public enum TYPE
  {
    TYPE_NEKO,
    TYPE_EQUIP,
    TYPE_GALLERY_EQUIP,
  }
  [SerializeField]
  private TYPE type;

  [SerializeField]
  private ListIconMaker iconMaker;

  [SerializeField]
  private ButtonScroll buttonScroll;

  // Use this for initialization
  void Start ()
  {
  }

  public void PushNext()
  {
    // Presses during an ease are ignored, because SetUpScrollPos would take the half-moved
    // position as the new start.
    if (buttonScroll.isEasing) return;

    if (iconMaker.CheckCanScrollNext())
    {
      Vector2 scrollPos = new Vector2(0.0f, 0.0f);

      if (type == TYPE.TYPE_EQUIP)
      {
        var equipMaker = GameObject.FindObjectOfType<EquipButtonMaker>();
        scrollPos.x = equipMaker.betweenX;
      }
      if (type == TYPE.TYPE_NEKO)
      {
        var nekoMaker = GameObject.FindObjectOfType<NekoButtonMaker>();
        scrollPos.x = nekoMaker.betweenX;
      }
      if (type == TYPE.TYPE_GALLERY_EQUIP)
      {
        var galleryEquipMaker = GameObject.FindObjectOfType<GalleryEquipButtonMaker>();
        scrollPos.x = galleryEquipMaker.betweenX;

        Vector2 newPos = new Vector2();
        // The gallery steps by half a page plus one icon instead of a whole page: with
        // DrawNumGroup 4 and betweenX 10, newPos.x is -(4 / 2 + 1) * 10 = -30.
        newPos.x = -((iconMaker.DrawNumGroup / 2 + 1) * scrollPos.x);
        buttonScroll.SetUpScrollPos(newPos);

        return;
      }

      Vector2 wholeGroupPos = new Vector2();
      // A negative x moves the content left to reveal the next group; with DrawNumGroup 4 and
      // betweenX 10 the content eases by -40.
      wholeGroupPos.x = -iconMaker.DrawNumGroup * scrollPos.x;
      buttonScroll.SetUpScrollPos(wholeGroupPos);
    }
  }

  public void PushBack()
  {
    if (buttonScroll.isEasing) return;
    if (iconMaker.CheckCanScrollBack())
    {
      Vector2 scrollPos = new Vector2(0.0f, 0.0f);

      //表示用のアイコン間の横幅を取得
      if (type == TYPE.TYPE_EQUIP)
      {
        var equipMaker = GameObject.FindObjectOfType<EquipButtonMaker>();
        scrollPos.x = equipMaker.betweenX;
      }
      if (type == TYPE.TYPE_NEKO)
      {
        var nekoMaker = GameObject.FindObjectOfType<NekoButtonMaker>();
        scrollPos.x = nekoMaker.betweenX;
      }
      if (type == TYPE.TYPE_GALLERY_EQUIP)
      {
        var galleryEquipMaker = GameObject.FindObjectOfType<GalleryEquipButtonMaker>();
        scrollPos.x = galleryEquipMaker.betweenX;
        Vector2 newPos = new Vector2();
        // This mirrors PushNext with positive offsets, so the content moves right.
        newPos.x = (iconMaker.DrawNumGroup / 2 + 1) * scrollPos.x;
        buttonScroll.SetUpScrollPos(newPos);
        return;
      }
      Vector2 wholeGroupPos = new Vector2();
      wholeGroupPos.x = iconMaker.DrawNumGroup * scrollPos.x;
      buttonScroll.SetUpScrollPos(wholeGroupPos);
    }
  }

}
