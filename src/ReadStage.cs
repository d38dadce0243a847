/*
 * Builds a stage layout at Start from a text asset: each nonempty line is "id,x,y", where the id
 * picks a prefab from _objs and x and y are integer world coordinates.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReadStage : MonoBehaviour {


	public TextAsset _layout;
	public GameObject[] _objs;
	private static Dictionary<string, int> at;

	// Use this for initialization
	void Start () {

		readMap ();


	}


	void readMap(){
		// 改行を区切り文字にして、配列に格納する
		char[] lineChar = {'\r','\n'};
		// Splitting on both '\r' and '\n' turns each CRLF break into an extra empty entry, which
		// the loop skips.
		string[] textLines = _layout.text.Split (lineChar);
		// テキストファイルの全行を取得する
		foreach (string textLine in textLines) {
			// 空行は読み飛ばす
			if (string.IsNullOrEmpty (textLine)) {
				continue;
			}

			// 「,」区切りで配列に格納する
			string[] objInfos = textLine.Split(","[0]);
		
			// idからどのオブジェクトなのかを抽出
			int objIndex = getObj (objInfos[0]);
			// オブジェクトを取得
			GameObject prefab = _objs[objIndex];
			// 座標を取得
			Vector2 position = new Vector2(int.Parse(objInfos[1]), int.Parse(objInfos[2]));
			// オブジェクトを一個作成
			createObj(prefab, position);
		}
	}


	/// <summary>
	/// Maps A to D onto indices 0 to 3; any other id, including lowercase, falls back to 0.
	/// </summary>
	int getObj(string objType){
		int objIndex = 0;
		switch (objType) {
			case "A": 
				objIndex = 0;
				break;
			case "B":
				objIndex = 1;
				break;
			case "C":
				objIndex = 2;
				break;
			case "D": 
				objIndex = 3;
				break;
			default:
				objIndex = 0;
				break;
		}
		return objIndex;
	}
		

	void createObj(GameObject obj, Vector2 pos){
		// Example: "B,3,-2" spawns _objs[1] at (3, -2, 0) with the prefab's own rotation.
		Instantiate (obj, new Vector3(pos.x, pos.y, 0), obj.transform.rotation);
	}





}
