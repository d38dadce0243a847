using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// SE・BoudManagerをまとめて管理クラス
/// </summary>
public class AudioManager : MonoBehaviour
{

	#region メンバー関数

	/// <summary>
	/// All three maps are keyed by AudioClip name.
	/// </summary>
	private Dictionary<string, AudioSource> audioDicBGM;	// BogmManageの曲リスト
	private Dictionary<string, AudioSource> audioDicSE;		// SeManageの曲リスト
	private Dictionary<string, AudioSource> audioDicAll;	// 読み込んだ全曲リスト

	private readonly string ALL_BGM_VOLUME_KEY = "AllBGMVolumeKey";
	private readonly string ALL_SE_VOLUME_KEY = "AllSEVolumeKey";

	/// <summary>
	/// インスタンスを代入
	/// </summary>
	private static AudioManager _instance = null;

	#endregion

	#region プロパティ

	/// <summary>
	/// インスタンスを渡す
	/// </summary>
	public static AudioManager instance
	{
		get { return _instance; }
	}

	// BGMの音量
	public float allBGMVolume 
	{
		// Defaults to full volume, 1.0, when nothing has been saved.
		get { return PlayerPrefs.GetFloat (ALL_BGM_VOLUME_KEY, 1.0f); }
		set { SetAllBGMVolume (value); }
	}

	private float allSEVolume 
	{
		get { return PlayerPrefs.GetFloat (ALL_SE_VOLUME_KEY, 1.0f); }
		set { SetAllSEVolume (value); }
	}
	#endregion

	#region	メソッド

	/// <summary>
	/// Awake関数.(オブジェクトが生成された時に呼び出される)
	/// </summary>
	private void Awake()
	{
		// シングルトン
		if (_instance == null) 
		{
			_instance = this;
			DontDestroyOnLoad (this.gameObject);

			audioDicBGM = new Dictionary<string, AudioSource> ();
			audioDicSE = new Dictionary<string, AudioSource> ();
			audioDicAll = new Dictionary<string, AudioSource> ();

			// Every child under "BGM" and "SE" needs an AudioSource with a clip. Clip names must
			// be unique across both groups, since Dictionary.Add throws on a duplicate in
			// audioDicAll.
			var bgm = transform.FindChild ("BGM");
			if (bgm != null) {
				for (int i = 0; i < bgm.childCount; i++) {
					var source = bgm.GetChild (i).GetComponent<AudioSource> ();
					audioDicBGM.Add (source.clip.name, source);
					audioDicAll.Add (source.clip.name, source);	
				}
			}

			var se = transform.FindChild("SE");
			if (se != null) 
			{
				for (int j = 0; j < se.childCount; j++) 
				{
					var source = se.GetChild (j).GetComponent<AudioSource> ();
					audioDicSE.Add (source.clip.name, source);
					audioDicAll.Add (source.clip.name, source);	
				}
			}

			// Applies the saved volumes to the sources just registered. The setters also write the
			// values back.
			allBGMVolume = PlayerPrefs.GetFloat (ALL_BGM_VOLUME_KEY, 1.0f);
			allSEVolume = PlayerPrefs.GetFloat (ALL_SE_VOLUME_KEY, 1.0f);
		} 
	 	else {
			Destroy (this.gameObject);
		}
	}

	/// <summary>
	/// SEを再生するメソッド
	/// </summary>
	/// <param name="name">SEの名前を入力</param>
	/// ループするかループさせないかを判別
	public void PlaySE(string name, bool isLoop = false)
	{
		AudioSource source;

		if (!audioDicSE.TryGetValue (name, out source) || source == null) 
		{
			Debug.LogError (name + "はありません");
			return;
		}
		source.loop = isLoop;
		// PlayOneShot lets overlapping plays of the same clip stack, scaled by the source volume,
		// but ignores loop, so a looping SE plays on the source itself.
		if (isLoop) {
			source.Play ();
			return;
		}
		source.PlayOneShot (source.clip, 1.0f);
	}

	public void PlayBGM(string name, bool isLoop)
	{
		AudioSource source;

		if (!audioDicBGM.TryGetValue (name, out source) || source == null) 
		{
			Debug.LogError (name + "はありません");
			return;
		}
		source.loop = isLoop;
		source.Play ();
	}
		
	/// <summary>
	/// BGMのestを止めるメソッド
	/// </summary>
	/// <param name="name">SEの名前を入力</param>
	public void Stop(string name)
	{
		// An unknown name throws KeyNotFoundException here, whereas PlaySE and PlayBGM log and
		// return.
		audioDicAll [name].Stop ();
	}


	public void Stop(string clipName, float fadeTime)
	{
		StartCoroutine(FadeOutSound (audioDicAll [clipName], fadeTime));
	}


	private IEnumerator FadeOutSound(AudioSource source,float fadeTime)
	{
		var time = 0.0f;
		var startVolume = source.volume;
		while (time <= fadeTime) {
			// Example: with fadeTime 2 and volume 1, volume is 0.75 after 0.5 s. The fade starts at
			// the current volume, and the saved volume is set back after Stop for the next play.
			var volume = Mathf.Lerp (startVolume, 0f, time / fadeTime);
			source.volume = volume;
			time += Time.deltaTime;
			yield return null;
		}
		source.Stop ();
		source.volume = audioDicSE.ContainsValue (source) ? allSEVolume : allBGMVolume;
	}

	public void SetAllSEVolume(float volume)
	{
		foreach (var source in audioDicSE.Values) {
			source.volume = volume;
		}

		// The value is set but not flushed to disk here.
		PlayerPrefs.SetFloat (ALL_SE_VOLUME_KEY, volume);
	}

	public void SetAllBGMVolume(float volume)
	{
		foreach (var source in audioDicBGM.Values) {
			source.volume = volume;
		}

		PlayerPrefs.SetFloat (ALL_BGM_VOLUME_KEY, volume);
	}

	#endregion

}
