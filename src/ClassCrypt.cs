/*
 * Encrypts and decrypts text with Rijndael, using one static Key and IV shared by every method.
 * Equal input therefore always yields equal output, and each decrypt method reads only what its
 * paired encrypt method wrote. The file pair writes text through a StreamWriter straight to disk;
 * the string pair encodes the text as UTF-16 and returns Base64.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace Comp
{
	//Класс работы с шифрованными файлами
	public class ClassCrypt
	{
		//Закрытый ключ
		private static byte[] Key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_");

		//Вектор инициализации
		private static byte[] IV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");
	
		//Открытые методы класса-----------------------------
		//Сохранить файл
		public static void Encrypt(string FileName,string Info)
		{
			//Подготовка
			using FileStream out_fs = new FileStream(FileName, FileMode.Create);
			RijndaelManaged rm = new RijndaelManaged();
			CryptoStream cs = new CryptoStream(out_fs, rm.CreateEncryptor(Key,IV), CryptoStreamMode.Write);
			StreamWriter sw = new StreamWriter(cs);
			sw.Write(Info);
			// Closing the writer also closes the CryptoStream beneath it, which writes the final
			// padded block; the later Close calls find their streams already closed.
			sw.Close();
			cs.Close();
			out_fs.Close();
		}

		//Загрузить файл
		public static string Decrypt(string FileName)
		{
			string       s = "";
			using FileStream fs = new FileStream(FileName, FileMode.Open);
			RijndaelManaged  rm = new RijndaelManaged();
			CryptoStream     cs = new CryptoStream(fs, rm.CreateDecryptor(Key,IV),  CryptoStreamMode.Read);
			StreamReader     sr = new StreamReader(cs);
			s  = sr.ReadToEnd();
			sr.Close();
			fs.Close();
			return s;
		}

		//Зашифровать строку
		public static string EncryptString(string Info)
		{
			// ASCIIEncoding.Unicode is the inherited Encoding.Unicode, so the text is encoded as
			// UTF-16 and non-ASCII characters survive.
			byte[]           b = ASCIIEncoding.Unicode.GetBytes(Info);
			MemoryStream     fs = new MemoryStream();
			RijndaelManaged  rm = new RijndaelManaged();
			CryptoStream     cs = new CryptoStream(fs, rm.CreateEncryptor(Key,IV),  CryptoStreamMode.Write);
			cs.Write(b,0,b.Length);
			// Closing before ToArray flushes the last padded block into the MemoryStream; ToArray
			// still works on a closed MemoryStream.
			cs.Close();
			b = fs.ToArray();
			fs.Close();
			return Convert.ToBase64String(b);
		}

		//Расшифровать строку
		public static string DecryptString(string CryptInfo)
		{
			// Empty input and malformed Base64 both return an empty string instead of throwing.
			if (CryptInfo == "") return "";

			byte[]           b;
			try
			{
				b = Convert.FromBase64String(CryptInfo);
			}
			catch
			{
				return "";
			}

			MemoryStream     fs = new MemoryStream();
			RijndaelManaged  rm = new RijndaelManaged();
			CryptoStream     cs = new CryptoStream(fs, rm.CreateDecryptor(Key,IV),  CryptoStreamMode.Write);
			cs.Write(b,0,b.Length);
			cs.Close();
			b = fs.ToArray();
			fs.Close();
			return ASCIIEncoding.Unicode.GetString(b);
		}
	}
}
