using UnityEngine;

// Control drop
public class DropController : MonoBehaviour
{
    public GameObject player;
    public GameSceneController gameSceneController;

    public WeaponSpeedUpgrate playerWeaponUp;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Handle drop based on drop type
    public void GotDrop(DropType dropType, int dropNum)
    {
        // dropNum means coins, HP or weapon experience depending on the type. Any other type is
        // ignored.
        switch (dropType) {
            case DropType.DropTypeCoin: 
                GotCoin(dropNum);
                break;
            case DropType.DropTypeIncHP: 
                IncHP(dropNum);
                break;
            case DropType.DropTypeWeapon: 
                ChangeWeapon(dropNum);
                break;
        }

    }

    // Player increase the HP
    void IncHP(int num)
    {
        player.GetComponent<Character>().IncreaseHP(num);
    }

    // Player get the coin
    void GotCoin(int num)
    {
        // Coins go through the scene controller rather than straight to PlayerData.
        gameSceneController.AddCoinNum(num);
    }

    void ChangeWeapon(int num)
    {
        playerWeaponUp.ExpIncreased(num);
    }
}//eof
