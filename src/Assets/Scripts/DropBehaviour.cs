/*
 * A collectible item that moves with the background and passes its type and amount to
 * DropController when the player touches it. It counts itself in GameSceneController.enemyNum
 * while alive, so drops still on screen are counted alongside enemies.
 */
using UnityEngine;

public class DropBehaviour : MonoBehaviour
{
    public DropType dropType;
    public int dropNum;

    private Rigidbody2D theRigidbody2D;
    private DropController dropController;

    public AudioClip gotDropSound;

    // Start is called before the first frame update
    void Start()
    {
        dropController = GameObject.Find("DropController").GetComponent<DropController>();

        theRigidbody2D = GetComponent<Rigidbody2D>();

        // Zeroed so the item moves only through the position shift in Update.
        theRigidbody2D.velocity = new Vector2(0, 0);

        GameSceneController.enemyNum++;
    }

    private void OnDestroy()
    {
        GameSceneController.enemyNum--;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 position = transform.position;
        // The shift is per frame and not scaled by time. A zero deltaTime, as when time is paused,
        // holds the item still.
        float y = position.y + GameSceneConfig.theBgVerticalSpeed;

        if (Time.deltaTime == 0)
        {
            y = position.y;
        }
        Vector3 newPostion = new Vector3(position.x, y, position.z);
        transform.position = newPostion;
    }

    void OnCollisionEnter2D (Collision2D coll)
    {   // drop collides with player
        if (TheTags.PlayerTag == coll.gameObject.tag)
        {
            BGM_SFXPlayer.playerInstance.PlaySound(gotDropSound);
            dropController.GotDrop(dropType, dropNum);
        }
        // Destroyed on any collision, whether or not the other object is the player.
        Destroy(gameObject);
    }
}//eof
