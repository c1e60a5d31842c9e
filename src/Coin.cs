/*
 * Collectible that, when a Player-tagged collider touches it while the game is not over, plays a
 * sound, adds one coin and one point, and hides until Active shows it again.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
    // Use this for initialization
    void Start () {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" && GameManager.ins().GameState != GameManager.GAMESTATES.GAMESTATE_END)
        {
            AddCoin();
        }
    }

    private void AddCoin()
    {
        SoundManager.ins.coinEfxSource.Play();
        GameManager.ins().UpdateCoin(1);
        GameManager.ins().UpdateScore(1, false);
        transform.GetComponent<SpriteRenderer>().enabled = false;
        // Turning off the collider as well keeps it from triggering again.
        transform.GetComponent<Collider2D>().enabled = false;
    }

    public void Active()
    {
        transform.GetComponent<SpriteRenderer>().enabled = true;
        transform.GetComponent<Collider2D>().enabled = true;
    }

}
