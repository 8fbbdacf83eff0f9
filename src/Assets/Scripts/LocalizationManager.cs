/*
 * A localization singleton kept across scene loads. The first instance loads the JSON text asset
 * at Resources/Localization/ named after the system language into a dictionary, and
 * GetLocalizedValue returns the matching entry or a fallback string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager: MonoBehaviour
{
    public Dictionary<string, string> localizedTextDic;

    //静态化全局变量
    public static LocalizationManager instance;

    //负面清单设计初始化
    void Awake()
    {
        if(instance==null)
        {
            instance = this;
            // This is the SystemLanguage enum name, such as "English" or "ChineseSimplified", so
            // the resource file must carry exactly that name.
            GlobalData.systemLanguage = Application.systemLanguage.ToString();
            LoadLocalizedText("Localization/" + GlobalData.systemLanguage);
        }else if(instance != this)
        {
            Destroy(gameObject);
        }
            DontDestroyOnLoad(gameObject);
       
    }
    public void LoadLocalizedText(string fileName)
    {
        // A fresh dictionary is made on each call; if the file is missing it stays empty, and
        // every lookup then returns the fallback text.
        localizedTextDic = new Dictionary<string, string>();


        TextAsset targetFile = Resources.Load<TextAsset>(fileName);

        if (targetFile)
        {
            LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(targetFile.text);

            for (int i = 0; i < loadedData.items.Length; i++)
            {
                Debug.Log("key:"+loadedData.items[i].key);
                //替换换行为正常
                string tempValue = loadedData.items[i].value.Replace("\\n", "\n");
                // Dictionary.Add throws ArgumentException if the file repeats a key.
                localizedTextDic.Add(loadedData.items[i].key, tempValue);
                Debug.Log(loadedData.items[i].key + "--" + loadedData.items[i].value);
            }
            Debug.Log("Data loaded, dictionary contains: " + localizedTextDic.Count + " entries");
        }
        else
        {
            Debug.LogError("Cannot find file!");
        }
    }
    private string missingTextString = "Localized text not found";

    public string GetLocalizedValue(string key)
    {
        string result = missingTextString;
        // A null key makes ContainsKey throw ArgumentNullException; LocalizedText checks for this
        // before calling.
        if (localizedTextDic.ContainsKey(key))
        {
            result = localizedTextDic[key];
        }
        return result;
    }
}
