using UnityEngine;
using System;

/// <summary>
/// The constructor reads and rewrites the stored dates. Creating a second instance in one run makes
/// the previous date equal this run.
/// </summary>
public class ApplicationData {

	/// <summary>
	/// 初回起動日を取得するためのキー
	/// </summary>
	private const string FIRST_START_UP_KEY = "FirstStartUp";

	/// <summary>
	/// 前回の起動日を取得するためのキー
	/// </summary>
	private const string PREV_START_UP_KEY = "PrevStartUpKey";

	/// <summary>
	/// 初回起動日を取得
	/// </summary>
	/// <value>The first start up log date.</value>
	public DateTime firstStartUpDate{ private set; get; }

	/// <summary>
	/// 前回の起動日を取得
	/// </summary>
	/// <value>The prev start up date.</value>
	public DateTime prevStartUpDate{ private set; get; }

	/// <summary>
	/// 最新の起動日を取得
	/// </summary>
	/// <value>The latest start up date.</value>
	public DateTime latestStartUpDate{ private set; get; }

	/// <summary>
	/// 今回が初回起動かを示すフラグを取得
	/// </summary>
	/// <value><c>true</c> if this instance is first start up; otherwise, <c>false</c>.</value>
	public bool isFirstStartUp{ private set; get; }

	public ApplicationData() {
		LoadDate();
	}

	/// <summary>
	/// 起動日を読み込む
	/// </summary>
	private void LoadDate() {
		
		// 初回起動日
		string firstStartUp = PlayerPrefs.GetString( FIRST_START_UP_KEY, string.Empty );
		// 初回起動日が空だったら（初回起動だったら）現在の時間を保存する
		if( string.IsNullOrEmpty( firstStartUp ) ){
			isFirstStartUp = true;

			// ToString uses the current culture's format, and DateTime.Parse below reads it back
			// with the current culture.
			firstStartUp = DateTime.Now.ToString();
			PlayerPrefs.SetString( FIRST_START_UP_KEY, firstStartUp );
		}
		firstStartUpDate = DateTime.Parse( firstStartUp );

		Debug.Log( "初回起動日は" + firstStartUpDate.ToString() + "です" );

		// 前回の起動日
		string prevUp = PlayerPrefs.GetString( PREV_START_UP_KEY, string.Empty );
		Debug.Log( "前回の起動日は" + prevUp + "です" );
		// 前回の起動日が空だったら
		if (string.IsNullOrEmpty (prevUp)) {
			// On a run with no stored value, the previous date is the same as now.
			prevStartUpDate = DateTime.Now;
			PlayerPrefs.SetString( PREV_START_UP_KEY, prevStartUpDate.ToString() );
		} else {
			DateTime prevDate;
			// If the stored text does not parse, prevStartUpDate keeps default(DateTime), which is
			// year 1.
			if( DateTime.TryParse( prevUp, out prevDate ) ){
				prevStartUpDate = prevDate;
			}
			// This is written after reading, so the next launch sees this launch as the previous
			// one.
			PlayerPrefs.SetString( PREV_START_UP_KEY, DateTime.Now.ToString() );
		}

		// 最新の起動日
		latestStartUpDate = DateTime.Now;
		Debug.Log( "最新の起動日は" + latestStartUpDate.ToString() + "です" );

	}

}
