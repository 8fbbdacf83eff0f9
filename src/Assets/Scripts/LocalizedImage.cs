/*
 * Sets the Image sprite from the resource under Localization/ whose name is the localized value of
 * imageKey. A missing sprite is logged and the sprite is set to null; a missing key uses the
 * fallback text as the file name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedImage : MonoBehaviour
{
    public string imageKey;

    // Use this for initialization
    void Start()
    {
        string imageName = LocalizationManager.instance.GetLocalizedValue(imageKey);
        Debug.Log("imageName:"+imageName);
        
        
        Sprite image = Resources.Load("Localization/"+imageName,typeof(Sprite)) as Sprite;

        if (!image)
        {
            Debug.Log("not exist");
        }
        GetComponent<Image>().sprite = image;

    }

    // Update is called once per frame
    void Update()
    {

    }
}
