/*
 * Persists best scores, per-type kill counts and isJump to a JSON file in Unity's persistent data
 * folder and reads them back into GlobalScript. Start loads the file only if it exists, and
 * SaveGameMessage rewrites it whole. Both sides store every value as a JSON string, so the reader
 * casts each to string and parses it with int.Parse or bool.Parse.
 */
using LitJson;
using System.IO;
using System.Text;
using UnityEngine;

public class SaveController : MonoBehaviour
{
    void Start()
    {
        string path = Application.persistentDataPath + "/WJson.txt";
        if (File.Exists(path))
        {
            LoadSave();
        }
    }
    private void LoadSave()
    {
        string path = Application.persistentDataPath + "/WJson.txt";
        StreamReader streamReader = File.OpenText(path);
        string s = streamReader.ReadToEnd();
        streamReader.Close();
        JsonData data = JsonMapper.ToObject(s);
        // A file holding non-numeric text here makes int.Parse throw a FormatException, stopping
        // the load partway with the earlier fields already set.
        GlobalScript.BestScore_EASY = int.Parse((string)data["BestScore_EASY"]);
        GlobalScript.BestScore_HARD = int.Parse((string)data["BestScore_HARD"]);
        GlobalScript.BestScore_BT = int.Parse((string)data["BestScore_BT"]);
        // bool.ToString writes True or False, which bool.Parse reads back.
        GlobalScript.isJump = bool.Parse((string)data["isJump"]);
        GlobalScript.AI_1_killNumber = int.Parse((string)data["AI_1_killNumber"]);
        GlobalScript.AI_2_killNumber = int.Parse((string)data["AI_2_killNumber"]);
        GlobalScript.AI_3_killNumber = int.Parse((string)data["AI_3_killNumber"]);
        GlobalScript.AI_4_killNumber = int.Parse((string)data["AI_4_killNumber"]);

    }
    public void SaveGameMessage()
    {
        string path = Application.persistentDataPath + "/WJson.txt";

        FileInfo fileInfo = new FileInfo(path);
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        StreamWriter sw = fileInfo.CreateText();
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        // The JSON is built in memory and written as one line; LoadSave reads keys by name, so
        // their order here need not match it.
        writer.WriteObjectStart();
        writer.WritePropertyName("BestScore_EASY"); writer.Write(GlobalScript.BestScore_EASY.ToString());
        writer.WritePropertyName("BestScore_HARD"); writer.Write(GlobalScript.BestScore_HARD.ToString());
        writer.WritePropertyName("BestScore_BT"); writer.Write(GlobalScript.BestScore_BT.ToString());
        writer.WritePropertyName("AI_1_killNumber"); writer.Write(GlobalScript.AI_1_killNumber.ToString());
        writer.WritePropertyName("AI_2_killNumber"); writer.Write(GlobalScript.AI_2_killNumber.ToString());
        writer.WritePropertyName("AI_3_killNumber"); writer.Write(GlobalScript.AI_3_killNumber.ToString());
        writer.WritePropertyName("AI_4_killNumber"); writer.Write(GlobalScript.AI_4_killNumber.ToString());
        writer.WritePropertyName("isJump"); writer.Write(GlobalScript.isJump.ToString());
        writer.WriteObjectEnd();
        sw.WriteLine(sb.ToString());
        sw.Close();
        sw.Dispose();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
