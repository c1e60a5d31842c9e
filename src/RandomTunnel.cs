/*
 * Stacks the small, medium and large tunnel pieces upward from startPos in random order, each
 * sitting on the heights already used; the order large, small, medium places them at startPos,
 * +5.75 and +8.3.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomTunnel : MonoBehaviour {

	public Vector3 startPos;
	Vector3 shiftStartPos;
	public Transform sSizeTunnel;
	public Transform mSizeTunnel;
	public Transform lSizeTunnel;

	float sSizeTHeight = 2.55f;
	float mSizeTHeight = 3.2f;
	float lSizeTHeight = 5.75f;

	int maxNum = 3;
	List<int> randomList = new List<int>();
	// Use this for initialization
	void Start () {
		SetRandomTunnel();
	}

	public void SetRandomTunnel(){
		shiftStartPos = startPos;
		randomList.Clear();
		for (int i = 0; i <maxNum; i++) 
		{	
			// Draws again until an unused value appears, so the three indices end up as an order
			// of 0, 1 and 2.
			int random = Random.Range(0,maxNum);
			while(randomList.Contains(random))
			{
				random = Random.Range(0,maxNum);
			}
			randomList.Add(random);
			RandomTunnelPos(randomList[i]);
		}	
	}

	void AddPos(Transform tunnel, float h){
		tunnel.localPosition = shiftStartPos;
			shiftStartPos += new Vector3(0,h,0);
	}

	void RandomTunnelPos(int n){
		if(n == 0) AddPos(sSizeTunnel, sSizeTHeight);
		else if (n == 1) AddPos(mSizeTunnel, mSizeTHeight);
		else AddPos(lSizeTunnel, lSizeTHeight);
	}
}
