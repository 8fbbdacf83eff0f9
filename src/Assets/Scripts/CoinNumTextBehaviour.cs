using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved coin count once at Start. Call UpdateCoinNum after the count changes.
/// </summary>
public class CoinNumTextBehaviour : MonoBehaviour
{
    public Text cointNumText;
    // Start is called before the first frame update
    void Start()
    {
        UpdateCoinNum();
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Update the coin number
    public void UpdateCoinNum()
    {
        cointNumText.text = PlayerData.GetCoinNum().ToString();
    }
}//eof
