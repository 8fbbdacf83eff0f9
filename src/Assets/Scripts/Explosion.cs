using UnityEngine;


public class Explosion : MonoBehaviour {

    public AudioClip audioClip;
	// Use this for initialization
	void Start () {
        BGM_SFXPlayer.playerInstance.PlaySound(audioClip);

	}
	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// Destroys the whole explosion object, not just this component.
    /// </summary>
    public void DestroyExplosion() {

        Object.Destroy(this.gameObject);
    }
}
