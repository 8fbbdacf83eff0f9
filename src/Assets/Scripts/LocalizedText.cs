/*
 * At Start, replaces the Text with the localized value; a null or empty key leaves the text as it
 * was authored.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
    public string key;

    /*
     * 如果key不为空就获取本地化文本替换
     */
    void Start()
    {
        if (null != key && string.Empty != key)
        {
            GetComponent<Text>().text = LocalizationManager.instance.GetLocalizedValue(key);
        }
    }
}
