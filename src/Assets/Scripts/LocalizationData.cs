/*
 * Serializable shapes that JsonUtility fills from the localization JSON: an items array of
 * key/value string pairs.
 */
using UnityEngine;

[System.Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
}

[System.Serializable]
public class LocalizationItem
{
    public string key;
    public string value;
}
//json 读取进来的方式
//{"items":[{"key":"hello_text","value":"Hello World"},{"key":"bye_text","value":"Goodbye"}]}
