/*
 * Shop panel: initializes the Soomla store with ItemAssets on Start, shows the gem count from
 * GameManager each time it is enabled, closes through GameUI on Back and forwards purchases from
 * item buttons to StoreInventory.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Soomla.Store.Example
{
    public class ShopUI : MonoBehaviour
    {
        private Button btn_Back;
        private Button btn_A;
        private Button btn_B;
        private Button btn_C;

        private int gem;
        private Text tx_Gem;

        private Transform ItemContent;

		void Awake ()
		{
			btn_Back = transform.Find ("btn_Back").GetComponent<Button> ();
			EventTriggerListener.Get(btn_Back.gameObject).onClick = OnButtonClick;  

			tx_Gem = transform.Find ("Panel_Gem/tx_Gem").GetComponent<Text> ();
		}

        void Start()
        {
            SoomlaStore.Initialize(new ItemAssets());
        }

        void OnEnable()
        {
			// The gem count is reread on each enable, so the label reflects changes made while the
			// panel was hidden.
			gem = GameManager.ins().gem;

			if (tx_Gem == null) {
				tx_Gem = transform.Find ("Panel_Gem/tx_Gem").GetComponent<Text> ();
			}

			tx_Gem.text = gem.ToString ();

        }

        void OnButtonClick(GameObject go)
        {
            if (go == btn_Back.gameObject)
            {
                GameUI.ins.ShowShopPanel(false);
            }

			SoundManager.ins.buttonEfxSource.Play ();
        }

		public void BuyItem (string itemId, string itemAmount, string itemName)
		{
			// Any exception thrown by the purchase call is caught and ignored here.
			try {
				StoreInventory.BuyItem (itemId);
			} catch (System.Exception) {
			}
		}
	}
}
