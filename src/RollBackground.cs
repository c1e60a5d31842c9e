/*
 * Scrolls the close-shot, foreground and middleground layers left each frame at fractions of the
 * pipe speed for parallax, wrapping each once it has moved tileSizeZ past the start; the
 * background layer only changes sprite. A level change swaps every layer's sprites. At level end
 * the ending-bonus object slides in, after which scrolling stops and GameManager.PigMove runs, and
 * ResetEndingBonusPos undoes this for the next level.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 背景捲動與結局奬勵
/// </summary>
public class RollBackground : MonoBehaviour {

    bool rollingImage;

    [Tooltip("Repeat the image when over 20.4 distance")]
    public float tileSizeZ;
    [Header("Scroll Images")]
    public Sprite[] closeShotImgs;
    public Sprite[] foregroundImgs;
    public Sprite[] middlegroundImgs;
    public Sprite[] backgroundImgs;
    Transform closeShot;
    Transform foreground;
    Transform middleground;
    Transform background;
    Transform endingBonus;
    Vector2 startPosition;
    Vector3 endBonusStartPos;
    RepeatGround repeatGround;
    Bonus[] bonusScripts;

    [Header("Scroll Speed")]
    public readonly float closeShotScrollSpeed = 1f;
    public readonly float foreScrollSpeed = 0.66f;
    public readonly float middleScrollSpeed = 0.33f;

    [Header("Bonus Speed")]
    public float bonusMoveDuration = 3f;
    public float moveToPosX = 8.2f;
    // Use this for initialization
    void Start () {
        closeShot = transform.Find("CloseShot");
        foreground = transform.Find("Foreground");
        middleground = transform.Find("Middleground");
        background = transform.Find("Background");
        endingBonus = transform.Find("EndingBonus");
        repeatGround = closeShot.GetComponent<RepeatGround>();
        startPosition = transform.position;
        endBonusStartPos = endingBonus.position;
        rollingImage = true;
    }

    // Update is called once per frame
    void Update () {
        if(rollingImage){
            ScrollView(closeShot, closeShotScrollSpeed);
            ScrollView(foreground, foreScrollSpeed);
            ScrollView(middleground, middleScrollSpeed);
        }
    }

    void ScrollView(Transform image, float scrollSpeed)
    {   
        // Each frame a layer moves by its factor times frame time times pipe speed, so the close
        // shot keeps pace with the pipes and the farther layers move at 0.66 and 0.33 of that.
        float newPosition = image.position.x - ((scrollSpeed*Time.deltaTime)*GameManager.ins().pipeMoveSpeed);
        // The wrap is measured from this object's starting x: with a start of 0 and tileSizeZ
        // 20.4, a layer that passes -20.4 jumps back to 0.
        if(newPosition < startPosition.x - tileSizeZ){
            newPosition = startPosition.x;
        }
        image.position = new Vector2(newPosition,image.position.y);
    }

    public void ChangeScrollSprite(int level){
        // Uses the same five-step cycle as the pipes, so level 6 uses index 0 and level 10 uses
        // index 4; each sprite array needs five entries.
        int num = level % 5;
        if(num == 0) num = 5;
        int index = num-1;
        LoadSprite(background, backgroundImgs[index]);
        LoadSprite(middleground, middlegroundImgs[index]);
        LoadSprite(foreground, foregroundImgs[index]);
        repeatGround.ChangeGroundSprite(closeShotImgs[index]);
    }

    void LoadSprite(Transform target , Sprite spriteImg){
        foreach (Transform child in target)
        {
            child.transform.GetComponent<SpriteRenderer>().sprite = spriteImg;
        }    
    }
    // 結局移動
    public void MoveEndingBonus(bool start){
        // Starting slides the bonus to local x moveToPosX over bonusMoveDuration, and scrolling
        // stops only when that finishes. Stopping kills the tween first so its callback cannot
        // fire after the reset, then restores the saved position and hides the bonus.
        if(start) {
            endingBonus.gameObject.SetActive(true);
            endingBonus.DOLocalMoveX(moveToPosX, bonusMoveDuration).OnComplete(
                        delegate(){
                            rollingImage = false;
                            GameManager.ins().PigMove();
                        }
                    );
        }
        else
        {
            endingBonus.DOKill();
            rollingImage = true;
            endingBonus.position = endBonusStartPos;
            endingBonus.gameObject.SetActive(false);
        }
    }

    public void ResetEndingBonusPos(){
        bonusScripts = endingBonus.gameObject.GetComponentsInChildren<Bonus>();
        foreach (Bonus item in bonusScripts)
        {
            item.Active();    
        }
        // Reshuffles the tunnel pieces through the RandomTunnel component, which must be on this
        // same object.
        GetComponent<RandomTunnel>().SetRandomTunnel();
        MoveEndingBonus(false);
    }

    void bn(){
              rollingImage = false;     
        GameManager.ins().PigMove();
    }
}
