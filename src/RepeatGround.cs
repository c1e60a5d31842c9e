/*
 * Lays out multiTimes copies of the ground prefab side by side, 2.55 apart from the parent's
 * position, parents them here and keeps their renderers so ChangeGroundSprite can swap every
 * tile's sprite at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class RepeatGround : MonoBehaviour {
    public GameObject ground;
    GameObject clone;

    Vector3 setVec;
    
    public int multiTimes = 4;
    float dis = 2.55f;
    List <SpriteRenderer> groundImgs = new List<SpriteRenderer>();
    // Use this for initialization
    void Start () {
        setVec = transform.parent.position;
    	for (int i = 0; i < multiTimes; i++) {
        	// With the default 4 copies the tiles sit at the parent's x plus 0, 2.55, 5.1 and
        	// 7.65.
        	clone = Instantiate (ground, 
             	              	  new Vector3 (setVec.x + i * dis, setVec.y, 0), 
                 	              Quaternion.identity) as GameObject;
            clone.transform.SetParent (transform);
            groundImgs.Add(clone.transform.GetComponent<SpriteRenderer>());
        	}
	}
	public void ChangeGroundSprite(Sprite spriteImg){
        for (int i = 0; i < multiTimes; i++) {
        	// Assumes Start has filled groundImgs. Calling this earlier fails on the empty list.
        	groundImgs[i].sprite = spriteImg;
        }
    }
}
