/*
 * Counts play time while GameManager is in the playing state and calls ShowEndingBonus once the
 * count exceeds timeLimit. Leaving that state clears both the count and the flag, so the next
 * round can trigger the bonus again. The exit window opens on every frame that Escape is held.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
    float countTime ;
    bool showEndBonus;
    // Use this for initialization
    void Start () {
      
    }

    // Update is called once per frame
    void Update () {
        if(GameManager.ins().GameState == GameManager.GAMESTATES.GAMESTATE_PLAYING)
        { 
            countTime += Time.deltaTime;
            if(countTime > GameManager.ins().timeLimit){
                countTime = 0;
                if(!showEndBonus){
                    GameManager.ins().ShowEndingBonus();
                    showEndBonus = true;
                }
            }
        }
        else
        {
            countTime = 0;
            showEndBonus = false;
        }

        if (Input.GetKey(KeyCode.Escape))
        {   
            GameUI.ins.ShowExitWindow();
        }
    }
}
