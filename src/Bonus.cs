/*
 * Collectible trigger: when the player enters it outside the end state, it plays a sound, sets the
 * multiplied rate by the parent tunnel's size, hides itself and shows an ad; Active restores it.
 */
using DG.Tweening;
using UnityEngine;

public class Bonus : MonoBehaviour
{
	private void Awake()
	{
		anim = GetComponent<Animator>();
	}

	private void OnEnable()
	{
		// Relies on Awake having cached the Animator first.
		anim.SetFloat("bonus", BonusAnimColorSet);
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "Player" && GameManager.ins().GameState != GameManager.GAMESTATES.GAMESTATE_END)
		{
			SoundManager.ins.bonusEfxSource.Play();
			SendRate();
			AdsManager.ins.ShowAdvertisement();
		}
	}

	private void SendRate()
	{
		int[] bonusMultiplyValues = GameManager.ins().BonusMultiplyValues;
		// Parent names pick indices 0 to 2 of BonusMultiplyValues; any other parent leaves
		// multipliedRate unchanged.
		switch (transform.parent.name)
		{
		case "ui_lSizeTunnel":
			GameManager.ins().multipliedRate = bonusMultiplyValues[0];
			break;
		case "ui_mSizeTunnel":
			GameManager.ins().multipliedRate = bonusMultiplyValues[1];
			break;
		case "ui_sSizeTunnel":
			GameManager.ins().multipliedRate = bonusMultiplyValues[2];
			break;
		}
		// Only the renderer and collider are disabled, so Active can restore the bonus.
		transform.GetComponent<SpriteRenderer>().enabled = false;
		transform.GetComponent<Collider2D>().enabled = false;
	}

	public void Active()
	{
		transform.GetComponent<SpriteRenderer>().enabled = true;
		transform.GetComponent<Collider2D>().enabled = true;
	}

	public float BonusAnimColorSet;

	private float rate;

	private Animator anim;
}
