/*
 * Saves, loads and deletes one object per name as a BinaryFormatter file at
 * persistentDataPath/name.sk. Saving logs and swallows any exception. Loading catches nothing, so
 * a corrupt or mismatched file throws to the caller.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class ReadWriteFile{
    public const string defaultExtention = ".sk";

    public static void SaveList<T>(T data,string fileName)
    {
        try
        {
            BinaryFormatter bf = new BinaryFormatter();
            // File.Create overwrites any existing file of the same name.
            using (FileStream stream = File.Create(Application.persistentDataPath + "/" + fileName + defaultExtention))
            {
                bf.Serialize(stream, data);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("Luu loi! " +e.Message);
        }
    }

    public static T ReadList<T>(string fileName)
    {
        if (File.Exists(Application.persistentDataPath + "/" + fileName + defaultExtention))
        {
            T data;

            BinaryFormatter bf = new BinaryFormatter();
            using (FileStream stream = File.Open(Application.persistentDataPath + "/" + fileName + defaultExtention, FileMode.Open))
            {
                data = (T)bf.Deserialize(stream);
            }
            return data;
        }
        // With no file, the result is null for a reference type T.
        return (T)System.Convert.ChangeType(null,typeof(T));
    }

    public static void DeleteFile(string fileName)
    {
        if (File.Exists(Application.persistentDataPath + "/" + fileName + defaultExtention))
        {
            File.Delete(Application.persistentDataPath + "/" + fileName + defaultExtention);
        }
    }
}
