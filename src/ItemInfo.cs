/*
 * Shop entry that writes its title and price into child texts in Start. In OnEnable, which runs
 * before Start, it checks the PlayerPrefs flag "Product_" + title and locks the Buy button as
 * purchased when that flag is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemInfo : MonoBehaviour {
	GameObject item;
	public string title;
	public float price;

	[HideInInspector]
	public bool itemPurchased;



	void OnEnable()
	{
		item = this.gameObject;
		ButtonDisableSetting ();
	}
	void Start()
	{
		item.gameObject.transform.Find ("Title").gameObject.GetComponent<Text> ().text = title;
		// The "##.###" format drops a leading zero and trailing zeros, so 4.99 shows "4.99 $" and
		// 0.5 shows ".5 $".
		item.gameObject.transform.Find ("Price").gameObject.GetComponent<Text> ().text = price.ToString ("##.###") + " $";
	}
	public void ButtonDisableSetting()
	{
		itemPurchased = Convert.ToBoolean (PlayerPrefs.GetInt ("Product_" + title, 0));
		if (itemPurchased) {
			item.gameObject.transform.Find ("Buy").gameObject.transform.GetComponent<Button> ().interactable = false;
			item.gameObject.transform.Find ("Buy").gameObject.transform.Find ("Text").gameObject.transform.GetComponent<Text> ().text = "Purchased";
		}
	}
}
