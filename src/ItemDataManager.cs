/*
 * Keeps one ItemDataManager alive across scenes and holds the ItemData components found on the
 * inspector-assigned objects. SetUp fills a kind-to-ItemData dictionary and loads each count from
 * SaveManager under "Item:" plus the item's Key, so it must run before GetItemData, AddItemData or
 * UpdateItemData. Counts change in memory and are written back either at once (AddItemData with
 * isSave) or on pause or quit, the latter only once the tutorial has ended.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemDataManager : MonoBehaviour {

	private bool isSetUp;
	[SerializeField]
	private GameObject[] ItemDataObj;

	//itemDataを持っているオブジェクト
	Dictionary<ItemData.ITEM_KIND, ItemData> itemDataDictionary;
	
	private static ItemDataManager instance = null;
	public static ItemDataManager Instance {
		get{ 
			return instance;
		}
	}

	/// <summary>
	/// A second copy destroys itself, so only the first instance's dictionary exists and Instance
	/// always points at it.
	/// </summary>
	void Awake(){
		if (instance != null) {
			Destroy (gameObject);	
			return;
		}
		instance = this;

		itemDataDictionary = new Dictionary<ItemData.ITEM_KIND, ItemData> ();

		DontDestroyOnLoad (this.gameObject);
	}

	public void SetUp(){

		//セットアップ
		if (!isSetUp) {
			//ディクショナリにItemDataを代入
			for (int i = 0; i < ItemDataObj.Length; i++) {
				// Each ItemDataObj needs an ItemData; a repeated Kind makes itemDataDictionary.Add throw, and the
				// isSetUp flag keeps a second call from adding the items again.
				ItemData item = ItemDataObj [i].GetComponent<ItemData> ();
				int itemCount = SaveManager.Instance.GetInt ("Item:" + item.Key.ToString(), 0);
				item.Count = itemCount;
				Debug.Log (item.Key.ToString () + item.Count.ToString ());
				
				itemDataDictionary.Add (item.Kind, item);
			}

			isSetUp = true;
		}
	}

	public ItemData GetItemData(ItemData.ITEM_KIND kind){
		// Throws KeyNotFoundException for a kind not loaded by SetUp.
		return itemDataDictionary [kind];
	}

	//ディクショナリから、アイテムデータを取り出し、(引数)分、加算
	public void AddItemData(ItemData.ITEM_KIND kind, int num ,bool isSave = false){

		//アイテムデータ取得
		ItemData itemdata = itemDataDictionary [kind].GetComponent<ItemData> ();
		itemdata.Count += num;

		//保存
		if (isSave) {
			SaveManager.Instance.SetInt ("Item:" + itemdata.Key.ToString(), itemdata.Count);
			SaveManager.Instance.Save ();
		}

	}

	//ゲームランで使用したチケットの枚数を減算
	public void UpdateItemData(){

		// Reloads every count from the save, dropping in-memory changes that were never saved.
		foreach (KeyValuePair<ItemData.ITEM_KIND, ItemData> itemDat in itemDataDictionary) {
			itemDat.Value.Count = SaveManager.Instance.GetInt ("Item:" + itemDat.Value.Key.ToString(), 0);
		}
	}

	/// <summary>
	/// アイテムを使用中かどうか、falseにする
	/// </summary>
	public void ResetItemUseState(){
		
		// Walks ItemDataObj directly rather than the dictionary, so this works even before SetUp.
		for (int i =0; i < ItemDataObj.Length ; i++) {
			ItemData item = ItemDataObj [i].GetComponent<ItemData> ();
			item.IsUse = false;
		}	
		//	アイテムが全部falseに
	}

	public void BackItems(){
		for (int i = 0; i < ItemDataObj.Length; i++) {
			ItemData item = ItemDataObj[i].GetComponent<ItemData>();
			item.BackItem();
		}
	}


	private void Save(){
		Debug.Log ("アイテム保存処理");

		if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END) {
			
			for (int i = 0; i < ItemDataObj.Length; i++) {
				ItemData item = ItemDataObj [i].GetComponent<ItemData> ();
				
				// 使用中の在庫は戻した数で保存する（ランや準備中の使用状態はそのまま）
				SaveManager.Instance.SetInt("Item:" + item.Key.ToString(), item.IsUse && item.isConsume ? item.Count + 1 : item.Count);
			}
			
			SaveManager.Instance.Save ();
		}
		
		
	}

	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			Save();
		}
	}

	void  OnApplicationQuit(){
		Save ();
	}

}
