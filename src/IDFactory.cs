using System;
using System.Security.Cryptography;

/// <summary>
/// 正常なIDを作成する処理
/// </summary>
public class IDFactory {

	/// <summary>
	/// 暗号学的に安全な乱数を利用したIDを作る処理
	/// </summary>
	/// <returns>The ID.</returns>
	public UInt32 CreateID()
	{
		// 配列4つの容量を確保
		var data = new byte[4];

		// 乱数を用いた暗号化プロバイダーを作る処理
		var generator = new RNGCryptoServiceProvider();

		// 生成したプロバイダーに乱数を出してもらう
		generator.GetNonZeroBytes(data);
		generator.Dispose();

		// 数値にして返す
		// Every byte is nonzero, so the result is never 0 (at least 16843009). UserIDManager
		// treats 0 as "no ID yet".
		return BitConverter.ToUInt32(data, 0);
	}
}
