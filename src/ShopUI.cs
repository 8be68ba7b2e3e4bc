/*
 * Each frame, writes SaveData.GetItemPrice(i) into the i-th label of 价格文本列表, in array order.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		int num = 0;
		foreach (UILabel uilabel in this.价格文本列表)
		{
			uilabel.text = SaveData.GetItemPrice(num).ToString();
			num++;
		}
	}

	public UILabel[] 价格文本列表;
}
