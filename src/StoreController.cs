/*
 * Serializable store entry data: virtual items with integer prices and amounts, and currency items
 * whose prices are strings.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class VirtualItem
{
	public string Name;
	public string ItemKey;
	public int Price;
	public int AmountToGive;
	public Sprite Icon;
	public Button ItemButton;
}


[System.Serializable]
public class CurrencyItem
{
	public string Name;
	public string ItemKey;
	public string Price; 
	public Sprite Icon;
	public Button ItemButton;

}
