/*
 * Moves one pooled pipe pair leftward and returns it to the pool. Each time the pool enables it,
 * OnEnable reads speed and gap size from GameManager, spreads the halves apart, picks a new height
 * and starts MovePipe, which recycles the object once it passes x = -11. OnDisable stops that
 * coroutine, and the sprite follows the current level.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class Pipe : MonoBehaviour
{
    public Sprite[] pipeImgs;

    Transform pipeUp;
    Transform pipeDown;
    Transform coin;
    float previousPos;
    float openDis;
    float moveSpeed;
    int level;
    float moveTo = -11;
    void Awake() {
        pipeUp = transform.Find("pipe_up");
        pipeDown = transform.Find("pipe_down");
        coin = transform.Find("coin");
        ChangeSprite(level);
    }

    void Start () {
        RandomOpenPosBaseOnPreviousOne();
    }

    void OnEnable() {
    	moveSpeed = GameManager.ins().pipeMoveSpeed;
        pipeUp.localPosition = new Vector3(0,9.5f,0);
        pipeDown.localPosition = new Vector3(0,-9.5f,0);
        openDis = GameManager.ins().getPipeGapSize();
        // The halves start at ±9.5 and each moves out by half the gap; a gap of 3 puts pipeUp at
        // 11 and pipeDown at -11.
        pipeUp.localPosition = new Vector3(0, pipeUp.localPosition.y + openDis*0.5f,0);
        pipeDown.localPosition = new Vector3(0, pipeDown.localPosition.y - openDis*0.5f,0);
        RandomOpenPosBaseOnPreviousOne();
        StartCoroutine(MovePipe());
        if(level != GameManager.ins().getCurrentLevel()){
            level = GameManager.ins().getCurrentLevel();
            ChangeSprite(level);
        }
    }
    void OnDisable() {
        StopAllCoroutines();
    }

    public void RandomOpenPosBaseOnPreviousOne () {
        float dis = GameManager.ins().getPipeGapDistance();
        // The height is relative to this instance's own last height and is clamped to [-4, 4]:
        // from 3 with distance 2 and a roll of +1.8, the result 4.8 becomes 4.
        float newPosY = previousPos + UnityEngine.Random.Range(-dis,dis);
        if(newPosY < -4) newPosY = -4;
        else if(newPosY > 4) newPosY = 4;
        transform.localPosition = new Vector2(transform.localPosition.x, newPosY);
        previousPos = newPosY;
        coin.GetComponent<Coin>().Active();
    }

    /* 移動水管 */
    IEnumerator MovePipe() {
        while (transform.position.x > moveTo) {
            transform.position -= transform.right * (moveSpeed * Time.deltaTime);
            yield return 0;
        }
        if(transform.position.x < moveTo) RecyclePipe();
    }

   

    public void ChangeSprite(int level){
        // Levels cycle through five sprites: level 7 gives 2 and index 1, while level 5 or 0 gives
        // 0, which becomes 5 and index 4, so pipeImgs needs five entries.
        int num = level%5;
        if(num==0) num=5;
        LoadSprite(pipeImgs[num-1]);
    }

    void LoadSprite(Sprite spriteImg){
        pipeUp.GetComponent<SpriteRenderer>().sprite = spriteImg;
        pipeDown.GetComponent<SpriteRenderer>().sprite = spriteImg;
    }

    void RecyclePipe() {
        gameObject.Recycle();
    }
}
