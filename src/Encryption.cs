/*
 * Converts strings to and from Base64 text using Rijndael in CBC mode with 256-bit key and block
 * sizes and PKCS7 padding. The key and IV are the UTF-8 bytes of the two constants. EncryptRJ256
 * and DecryptRJ256 are inverses only while both use the same constants and settings.
 * EncryptionCheck runs one string through both and logs each stage.
 */
using UnityEngine;
using System.Text;
using System;
using System.Security.Cryptography;
using System.IO;

public class Encryption : MonoBehaviour {

    //iRJ256 で使用するキーとIV
    const string sKey = "KEY_PLACEHOLDER_0000000000000000";
    /// <summary>
    /// The UTF-8 encoding of each constant must be 32 bytes to match the 256-bit key and block
    /// size, or creating the transform throws.
    /// </summary>
    const string sIV = "IV_PLACEHOLDER_00000000000000000";

    // Use this for initialization
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
	
    }

    //iRJ256 による文字列の暗号化。暗号化された文字列を返す。
    public static string EncryptRJ256(string prm_text_to_encrypt){
        string sEncryptedString = prm_text_to_encrypt;

        //iRJ256 オブジェクトの生成
        RijndaelManaged myRijndael = new RijndaelManaged();
        myRijndael.Padding = PaddingMode.PKCS7;    //PaddingMode.Zerosにすると末尾の不要なバイトが \0 で自然に埋められる。
        myRijndael.Mode = CipherMode.CBC;
        //鍵と初期化ベクトルサイズを 256bit に変更
        myRijndael.KeySize = 256;
        // Rijndael with a 256-bit block is not AES, so the text can only be read back by a
        // decryptor set to the same block size. PKCS7 pads to whole 32-byte blocks: a 5-byte
        // string becomes one 32-byte block, or 44 Base64 characters, while a 32-byte string gains
        // a full extra block and gives 64 bytes.
        myRijndael.BlockSize = 256;

        byte[] encrypted;    //暗号化された文字列を格納するbyte配列
        byte[] toEncryptArray = new byte[0];
        byte[] keyArray = new byte[0];
        byte[] ivArray = new byte[0];
        keyArray = System.Text.Encoding.UTF8.GetBytes(sKey);
        ivArray = System.Text.Encoding.UTF8.GetBytes(sIV);

        ICryptoTransform encryptor = myRijndael.CreateEncryptor(keyArray, ivArray);

        MemoryStream msEncrypt = new MemoryStream();
        CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);

        toEncryptArray = System.Text.Encoding.UTF8.GetBytes(sEncryptedString);
        csEncrypt.Write(toEncryptArray, 0, toEncryptArray.Length);
        // FlushFinalBlock writes the padded last block; without it the stream would lack that
        // block and decryption would fail.
        csEncrypt.FlushFinalBlock();
        encrypted = msEncrypt.ToArray();
        return (Convert.ToBase64String(encrypted));
    }

    //iRJ256 による文字列の復号化。復号化された文字列を返す。
    public static string DecryptRJ256(string prm_text_to_decrypt){

        string sDecrypted;

        string sEncryptedString = prm_text_to_decrypt;

        // Turns spaces back into '+', the Base64 character that URL form decoding changes into a
        // space.
        if(sEncryptedString.IndexOf(" ") > 0){
            Debug.Log("empty");
            Debug.Log("sEncryptedString_after:"+sEncryptedString);
            sEncryptedString = sEncryptedString.Replace(" ", "+");
            Debug.Log("sEncryptedString_before:"+sEncryptedString);
        }

        RijndaelManaged myRijndael = new RijndaelManaged();
        myRijndael.Padding = PaddingMode.PKCS7;
        myRijndael.Mode = CipherMode.CBC;
        myRijndael.KeySize = 256;
        myRijndael.BlockSize = 256;
        byte[] encrypted = new byte[0];
        byte[] keyArray = new byte[0];
        byte[] ivArray = new byte[0];

        keyArray = System.Text.Encoding.UTF8.GetBytes(sKey);
        ivArray = System.Text.Encoding.UTF8.GetBytes(sIV);

        ICryptoTransform decryptor = myRijndael.CreateDecryptor(keyArray, ivArray);
        // Throws FormatException if the text, after that repair, is not valid Base64.
        byte[] cipherText = Convert.FromBase64String(sEncryptedString);
        // The buffer has the ciphertext length, which is never shorter than the unpadded
        // plaintext. decryptedLength counts the bytes the single Read returned, so padding bytes
        // are not decoded into the string.
        byte[] fromEncryptArray = new byte[cipherText.Length];
        MemoryStream msDecrypt = new MemoryStream(cipherText);
        CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
        int decryptedLength = csDecrypt.Read(fromEncryptArray, 0, fromEncryptArray.Length);

        sDecrypted = Encoding.UTF8.GetString(fromEncryptArray, 0, decryptedLength);
        return sDecrypted;
    }

    //iRJ256 文字列の暗号化と復号化テストメソッド
    public static void EncryptionCheck(string check_text){

        Debug.Log("before_text:"+check_text);

        string sEncryptRJ256;

        sEncryptRJ256 = Encryption.EncryptRJ256(check_text);

        Debug.Log("encrypt:" + sEncryptRJ256);

        sEncryptRJ256 = Encryption.DecryptRJ256(sEncryptRJ256);

        Debug.Log("decrypt:"+sEncryptRJ256);

    }

}
