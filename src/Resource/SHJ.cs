/*
 * A string key/value store held in one static SaveObject and persisted as a single JSON line in
 * the file GameSavePath under Application.persistentDataPath. Helpers for raw byte files, appended
 * text lines and file MD5 hashes sit alongside it. The dictionary is loaded lazily: Save, HasKey
 * and Loads read the file only when needed, and the isLoad flag decides when Loads reads it again.
 * Every Save, and every DeleteKey that finds its key, rewrites the whole file.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.IO;

/// <summary>
/// 文件保存相关
/// </summary>
public class FileDB
{
    /// <summary>
    /// 存储的文件路径
    /// </summary>
    public const string ConstSavePath = "GameSavePath";

    /// <summary>
    /// 数据储存的文件名
    /// </summary>
    public const string DataSavePath = "SHJ";


    /// <summary>
    /// 存储文件对象
    /// </summary>
    private static SaveObject saveObj = null;


    /// <summary>
    /// 是否已读取
    /// </summary>
    private static bool isLoad = false;




    /// <summary>
    /// 存储
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void Save(string key, string value)
    {
        // Reads the file first so an existing store is updated rather than replaced by a one-key
        // dictionary.
        if (saveObj == null && !isLoad)
        {
            LoadFile(ConstSavePath);
        }

        // Still null when the file is missing or unreadable, so an empty store is started.
        if (saveObj == null)
        {
            saveObj = new SaveObject(true);
        }

        if (saveObj.saveFile.ContainsKey(key))
        {
            saveObj.saveFile[key] = value;
        }
        else
        {
            saveObj.saveFile.Add(key, value);
        }

        // Clearing the flag makes the next Loads call re-read the file that was just written.
        isLoad = false;
        WriteFiles(ConstSavePath, saveObj);
    }


    /// <summary>
    /// 读取信息
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string Loads(string key)
    {
        // The flag is set before reading, so a failed read is not retried by later Loads calls
        // until a Save clears it.
        if (!isLoad)
        {
            isLoad = true;
            LoadFile(ConstSavePath);
        }

        if (saveObj != null && saveObj.saveFile.ContainsKey(key))
        {
            return saveObj.saveFile[key];
        }
        else
        {
            // A missing store and a missing key both give an empty string plus a warning, so a
            // stored empty value looks the same as an absent key.
            Debug.LogWarning("read file is error the key is null.  key = " + key);
            return "";
        }
    }

    /// <summary>
    /// 是否含有该存储
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool HasKey(string key)
    {
        // isLoad is not set here, so while saveObj stays null every call tries the file again.
        if (saveObj == null && !isLoad)
        {
            LoadFile(ConstSavePath);
        }

        return saveObj != null && saveObj.saveFile.ContainsKey(key);
    }

    //function to delete the key
    public static void DeleteKey(string key)
    {
        // Writes only when the key existed; an absent key leaves the file untouched.
        if (HasKey(key))
        {
            saveObj.saveFile.Remove(key);
            WriteFiles(ConstSavePath, saveObj);
        }
    }

    /// <summary>
    /// 储存字节流
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool WriteByte(string fileName, byte[] b)
    {
        // FileMode.Create overwrites any existing file; exceptions are not caught, so true comes
        // back only after a completed write.
        using (FileStream fs = new FileStream(Application.persistentDataPath + "/" + fileName,
                           System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
            fs.Write(b, 0, b.Length);
        }

        return true;
    }

    /// <summary>
    /// 加载字节流
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static byte[] LoadByte(string fileName)
    {
        byte[] data = null;
        try
        {
            // Any failure, including a missing file, is caught and yields null.
            using (FileStream fs = new FileStream(Application.persistentDataPath + "/" + fileName,
                               System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                data = new byte[fs.Length];
                fs.Read(data, 0, data.Length);
            }
        }
        catch (System.Exception)
        {

        }

        return data;
    }



    /// <summary>
    /// 把二进制文件存储到ini中
    /// </summary>
    /// <param name="path"></param>
    /// <param name="saveContent"></param>
    /// <returns></returns>
    private static bool WriteFiles(string path, object saveContent)
    {
        try
        {
            // Overwrites the file with one line of JSON; NoTypeHints leaves type markers out. Any
            // exception is logged and gives false.
            using (FileStream fileStream = new FileStream(Application.persistentDataPath + "/" + path,
                                    System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fileStream))
                {
                    sw.WriteLine(TinyJSON.JSON.Dump(saveContent, TinyJSON.EncodeOptions.NoTypeHints));
                }
            }
        }
        catch (System.Exception exception)
        {
            Debug.LogError("Write setting file failed, Exception:" + exception.Message);
            return false;
        }

        return true;
    }

    public static bool WriteFilesToTxt(string path, object saveContent, bool toString = false)
    {
        try
        {
            Debug.Log("path = " + Application.persistentDataPath + "/" + path);

            // Append mode adds one line per call instead of replacing the file.
            using (FileStream fileStream = new FileStream(Application.persistentDataPath + "/" + path,
                                    System.IO.FileMode.Append, System.IO.FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fileStream))
                {
                    // With toString set, the object's ToString() text is written; otherwise it is
                    // dumped as JSON.
                    if (toString)
                    {
                        sw.WriteLine(saveContent.ToString());
                    }
                    else
                    {
                        sw.WriteLine(TinyJSON.JSON.Dump(saveContent, TinyJSON.EncodeOptions.NoTypeHints));
                    }

                }
            }
        }
        catch (System.Exception exception)
        {
            Debug.LogError("Write setting file failed, Exception:" + exception.Message);
            return false;
        }

        return true;
    }



    /// <summary>
    /// 把二进制文件读到SaveObject中
    /// </summary>
    /// <param name="path"></param>
    private static void LoadFile(string path)
    {
        try
        {
            using (FileStream fileStream = new FileStream(Application.persistentDataPath + "/" + path,
                                    System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                using (StreamReader sr = new StreamReader(fileStream))
                {
                    // Only the first line is read, which matches WriteFiles writing the whole
                    // store as one line.
                    string jsonStr = sr.ReadLine();
                    TinyJSON.Variant v = TinyJSON.JSON.Load(jsonStr);
                    saveObj = v.Make<SaveObject>();
                }
            }
        }
        catch (System.Exception exception)
        {
            // On failure saveObj keeps its previous value, which is null before the first
            // successful load.
            Debug.LogWarning("Open setting file failed, Exception:" + exception.Message + "\n" + exception.StackTrace);
        }

    }


    public static string GetMD5HashFromFile(string fileName)
    {
        try
        {
            bool ss = System.IO.File.Exists(Application.persistentDataPath + "/" + fileName);
            // An absent file gives an empty string rather than an exception.
            if (!ss)
            {
                return "";
            }
            FileStream file = new FileStream(Application.persistentDataPath + "/" + fileName, System.IO.FileMode.Open);
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] retVal = md5.ComputeHash(file);
            file.Close();

            string str = "";
            // Two lowercase hex digits per byte: 0x0A becomes 0a, so a 16-byte MD5 gives 32
            // characters.
            for (int i = 0; i < retVal.Length; i++)
            {
                str += retVal[i].ToString("x2");
            }

            return str;
        }
        catch (System.Exception ex)
        {
            // Any other failure is rethrown as a plain Exception carrying only the original
            // message.
            throw new System.Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
        }
    }

}

/// <summary>
/// Container serialized by FileDB; the parameterless constructor leaves saveFile null, and only
/// SaveObject(true) starts with an empty dictionary.
/// </summary>
public class SaveObject
{
    public Dictionary<string, string> saveFile;

    public SaveObject()
    {
    }

    public SaveObject(bool b)
    {
        saveFile = new Dictionary<string, string>();
    }
}
