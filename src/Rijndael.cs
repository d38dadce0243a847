/**
* 文字列を暗号化したり復号化したり
*/
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

using UnityEngine;


public class Rijndael : MonoBehaviour
{
    /// <summary>
    /// Created in Awake, so Encrypt and Decrypt can only be called after this component has awoken,
    /// and both use these settings.
    /// </summary>
    RijndaelManaged myRijndael;

    private void Awake()
    {
        //-------------------------------------
        // Rijndaelを生成
        //-------------------------------------
        myRijndael = new RijndaelManaged();

        // Zero padding fills the last block with zero bytes. Decrypt therefore trims trailing NUL
        // characters, which also removes any NUL at the end of the original text.
        myRijndael.Padding = PaddingMode.Zeros;
        myRijndael.Mode = CipherMode.CBC;
        myRijndael.KeySize = 256;
        // A 256-bit block needs a 32-byte IV, and the ciphertext grows in 32-byte steps. A 5-byte
        // text pads to 32 bytes, which Base64 turns into 44 characters.
        myRijndael.BlockSize = 256;
    }

    /**
    * text を暗号化する
    * @param   sKey      共通鍵
    * @param   sIv       初期化ベクトル
    * @param   text      暗号化する文字列
    * @param  String    暗号化した文字列を返す
    */
    public string Encrypt(string sKey, string sIv, string text)
    {
        byte[] byteKey = new byte[0];
        byte[] byteIv = new byte[0];

        // Key and IV are the raw UTF-8 bytes of the strings, so a non-ASCII character counts as
        // several bytes toward the required length.
        byteKey = System.Text.Encoding.UTF8.GetBytes(sKey);
        byteIv = System.Text.Encoding.UTF8.GetBytes(sIv);

        var encryptor = myRijndael.CreateEncryptor(byteKey, byteIv);

        var encryptStream = new MemoryStream();
        var cryptoStream = new CryptoStream(encryptStream, encryptor, CryptoStreamMode.Write);

        // 対象文字列をバイト変換
        byte[] bytes = Encoding.UTF8.GetBytes(text);

        // 暗号化
        cryptoStream.Write(bytes, 0, bytes.Length);
        // Writes the padded last block into the MemoryStream; without it ToArray would miss that
        // block.
        cryptoStream.FlushFinalBlock();

        // 暗号化文字列をバイト変換にて獲得
        byte[] encryptBytes = encryptStream.ToArray();

        return System.Convert.ToBase64String(encryptBytes);
    }

    /**
    * text を復号化する
    * @param   sKey      共通鍵
    * @param   sIv       初期化ベクトル
    * @param   text      復号化する文字列
    * @param  String    復号化した文字列を返す
    */
    public string Decrypt(string sKey, string sIv, string text)
    {
        // 復号化
        byte[] byteKey = new byte[0];
        byte[] byteIv = new byte[0];

        // 文字列で渡された鍵と初期化ベクトルをbyte型に変換する
        byteKey = System.Text.Encoding.UTF8.GetBytes(sKey);
        byteIv = System.Text.Encoding.UTF8.GetBytes(sIv);

        // Decryption only succeeds with the same key and IV strings that Encrypt was given.
        var decryptor = myRijndael.CreateDecryptor(byteKey, byteIv);

        // 暗号文字列をバイト変換
        byte[] encryptBytes = System.Convert.FromBase64String(text);

        //復号化したデータの値を入れる用
        byte[] drBytes = new byte[encryptBytes.Length];

        var encryptText = new MemoryStream(encryptBytes);
        var cryptoStream = new CryptoStream(encryptText, decryptor, CryptoStreamMode.Read);

        // 復号
        cryptoStream.Read(drBytes, 0, drBytes.Length);

        // PaddingMode.Zeros で埋められた末尾の0を取り除く
        return System.Text.Encoding.UTF8.GetString(drBytes).TrimEnd('\0');
    }
}
