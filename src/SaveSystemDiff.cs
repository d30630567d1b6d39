/*
 * Times PlayerPrefs writes against a hand-written binary file format and shows each elapsed time,
 * in milliseconds, in a UI text. The PlayerPrefs methods write 1000 int, string or float keys, or
 * all 3000, and then call Save. The binary pair builds a Hashtable of the same 3000 entries and
 * writes it to save.dat in persistentDataPath through WriteHashtable. It then reads the file back
 * through ReadHashtable, which must mirror the writer's layout. The Obsolete attribute, with error
 * set to true, makes any code that references this class fail to compile.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;

using UnityEngine;
using UnityEngine.UI;
using Hashtable = System.Collections.Hashtable;

[Obsolete("Used only for testing. Easy save methods are commented out.", true)]
public class SaveSystemDiff : MonoBehaviour
{
    [SerializeField] private Text resultText;

    public void PlayerPrefsInts()
    {
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Reset();
        // The reported time includes PlayerPrefs.Save, which persists the keys to storage.
        stopWatch.Start();
        for (int i = 0; i < 1000; i++)
        {
            PlayerPrefs.SetInt("intValue" + i, i);
        }
        PlayerPrefs.Save();
        resultText.text = "Result: " + stopWatch.ElapsedMilliseconds;
    }

    public void PlayerPrefsStrings()
    {
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Reset();
        stopWatch.Start();
        for (int i = 0; i < 1000; i++)
        {
            PlayerPrefs.SetString("stringValue" + i, "TestString: Hello World, I am a string!");
        }
        PlayerPrefs.Save();
        resultText.text = "Result: " + stopWatch.ElapsedMilliseconds;
    }

    public void PlayerPrefsFloats()
    {
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Reset();
        stopWatch.Start();
        for (int i = 0; i < 1000; i++)
        {
            PlayerPrefs.SetFloat("floatValue" + i, 3776.565f);
        }
        PlayerPrefs.Save();
        resultText.text = "Result: " + stopWatch.ElapsedMilliseconds;
    }

    public void PlayerPrefsAll()
    {
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Reset();
        stopWatch.Start();
        for (int i = 0; i < 1000; i++)
        {
            PlayerPrefs.SetInt("intValue" + i, i);
        }
        for (int i = 0; i < 1000; i++)
        {
            PlayerPrefs.SetString("stringValue" + i, "TestString: Hello World, I am a string!");
        }
        for (int i = 0; i < 1000; i++)
        {
            PlayerPrefs.SetFloat("floatValue" + i, 3776.565f);
        }
        PlayerPrefs.Save();
        resultText.text = "Result: " + stopWatch.ElapsedMilliseconds;
    }

    public void PlayerPrefsAllBinary()
    {
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Reset();
        stopWatch.Start();

        // Keys carry distinct prefixes and indexes, so Add never meets a duplicate key, which
        // would throw.
        Hashtable hashTable = new Hashtable();

        for (int i = 0; i < 1000; i++)
        {
            hashTable.Add("intValue" + i, i);
        }

        for (int i = 0; i < 1000; i++)
        {
            hashTable.Add("stringValue" + i, "TestString: Hello World, I am a string!");
        }
        for (int i = 0; i < 1000; i++)
        {
            hashTable.Add("floatValue" + i, 3776.565f);
        }

        //save to file
        using (MemoryStream m = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(m))
        {
            WriteHashtable(writer, hashTable);
            writer.Flush();
            File.WriteAllBytes(UnityEngine.Application.persistentDataPath + "/save.dat", m.ToArray());
        }
        // The measured time covers building the table, serializing it and writing the file.
        resultText.text = "Result: " + stopWatch.ElapsedMilliseconds;
    }

    public void PlayerPrefsLoadBinary()
    {
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Reset();
        stopWatch.Start();

        //load
        Hashtable loadHashTable;
        // FileMode.Open throws FileNotFoundException if PlayerPrefsAllBinary has not written the
        // file yet.
        using (FileStream file = new FileStream(UnityEngine.Application.persistentDataPath + "/save.dat",FileMode.Open))
        using (BinaryReader reader = new BinaryReader(file)) { 
            loadHashTable = ReadHashtable(reader);
        }

        // Printing index 5 of each kind checks that all three value types survived the round trip.
        print(loadHashTable["intValue5"]);
        print(loadHashTable["stringValue5"]);
        print(loadHashTable["floatValue5"]);

        resultText.text = "Result: " + stopWatch.ElapsedMilliseconds;
    }

    public void EasySaveLoadBinary()
    {
    }

    /// <summary>
    /// Layout: an Int32 entry count, then for each entry a length-prefixed key string, a type tag
    /// byte and the value. Tag 0 is followed by an Int32, tag 1 by a Single and tag 2 by a string.
    /// Any other value type is stored as its string form, so it reads back as a string. Keys are
    /// stored with their values, so Hashtable's unordered iteration does not matter.
    /// </summary>
    private static void WriteHashtable(BinaryWriter writer, Hashtable table)
    {
        writer.Write(table.Count);
        foreach (DictionaryEntry entry in table)
        {
            writer.Write(Convert.ToString(entry.Key));
            if (entry.Value is int)
            {
                writer.Write((byte)0);
                writer.Write((int)entry.Value);
            }
            else if (entry.Value is float)
            {
                writer.Write((byte)1);
                writer.Write((float)entry.Value);
            }
            else
            {
                writer.Write((byte)2);
                writer.Write(Convert.ToString(entry.Value));
            }
        }
    }

    private static Hashtable ReadHashtable(BinaryReader reader)
    {
        Hashtable table = new Hashtable();
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            string key = reader.ReadString();
            byte type = reader.ReadByte();
            // Any tag other than 0 or 1 reads a string, matching the writer's fallback. A count
            // larger than the number of entries in the file ends in EndOfStreamException.
            if (type == 0) table[key] = reader.ReadInt32();
            else if (type == 1) table[key] = reader.ReadSingle();
            else table[key] = reader.ReadString();
        }
        return table;
    }
}
