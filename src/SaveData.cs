/*
 * Keeps a fixed set of static game values in a binary file under persistentDataPath. Start sets
 * the path, loads, increments the boot count and saves again. Other scripts read and write the
 * statics directly and call Save; both Save and Load depend on Start having set the path first.
 */
using UnityEngine;
using System.IO;

public class SaveData : MonoBehaviour
{
    public static double m_high_score = 0;
    public static uint m_review = 0;
    public static uint m_review_count = 0;
    /// <summary>
    /// Save writes this value into the version slot, and Load reads that slot into m_save_version.
    /// </summary>
    static uint m_current_version = 0;
    static uint m_save_version;
    public static uint m_current_ai = 0;
    public static uint m_current_player = 0;
    public static uint m_boot_count = 0;
    public static uint m_hipster_unlocked = 0;

    static string m_file_path;

    void Start()
    {
        m_file_path = Application.persistentDataPath + "/save.data";
        Load();
        ++m_boot_count;
        Save();
    }

    public static void Save()
    {
        Debug.Log("Data saved: "+m_file_path);
        // File.Create truncates any old file, so each save rewrites the whole layout: one 8-byte
        // double and seven 4-byte uints, 36 bytes.
        BinaryWriter writer = new BinaryWriter(File.Create(m_file_path));
        //write data
        writer.Write(m_high_score);
        writer.Write(m_review);
        writer.Write(m_review_count);
        writer.Write(m_current_version);
        writer.Write(m_current_ai);
        writer.Write(m_current_player);
        writer.Write(m_boot_count);
        writer.Write(m_hipster_unlocked);

        writer.Close();
    }

    public static void Load()
    {
        if (File.Exists(m_file_path))
        {
            FileStream fs = File.Open(m_file_path, FileMode.Open);
            // An empty file keeps the defaults. A file shorter than the full layout keeps the
            // fields it holds whole, and the rest keep their values.
            if (fs.Length > 0)
            {
                BinaryReader reader = new BinaryReader(fs);
                try
                {
                    // The read order must match the write order in Save field by field.
                    m_high_score = reader.ReadDouble();
                    m_review = reader.ReadUInt32();
                    m_review_count = reader.ReadUInt32();
                    m_save_version = reader.ReadUInt32();
                    m_current_ai = reader.ReadUInt32();
                    m_current_player = reader.ReadUInt32();
                    m_boot_count = reader.ReadUInt32();
                    m_hipster_unlocked = reader.ReadUInt32();
                }
                catch (EndOfStreamException) { }
                Debug.Log("current player "+m_current_player);
                reader.Close();
                Debug.Log("saved review is " + m_review);
                Debug.Log("saved high score is " + m_high_score);
            }
            fs.Close();
        }
    }
}
