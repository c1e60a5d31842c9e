/*
 * Shop item button: a tap on its btn_Buy child passes the item's id, amount and name to the ShopUI
 * on Panel_Shop under the root transform for purchase, and every click plays the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Soomla.Store.Example
{
    public class ItemUI : MonoBehaviour
    {
        private Button btn_Buy;

        public string itemId;
        public string itemAmount;
        public string itemName;

        private void Start()
        {
            btn_Buy = transform.Find("btn_Buy").GetComponent<Button>();
            EventTriggerListener.Get(btn_Buy.gameObject).onClick = OnButtonClick;  
        }

        void OnButtonClick(GameObject go)
        {
            if (go == btn_Buy.gameObject)
            {				
                transform.root.Find("Panel_Shop").GetComponent<ShopUI>().BuyItem(this.itemId, this.itemAmount, this.itemName);
            }
			SoundManager.ins.buttonEfxSource.Play ();
        }
    }
}
