/*
 * Each frame, shows each direct child with a positive Rolecontrol.GetGameIngItemNum count for its
 * name, writing "x" plus the count into its 数量文本 label, and hides the others.
 */
using UnityEngine;

public class SideItemPanelUI : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		foreach (Transform item in base.transform)
		{
			int count = Rolecontrol.GetGameIngItemNum(item.name);
			if (count > 0)
			{
				Transform countText = item.Find("数量文本");
				if (countText)
				{
					UILabel label = countText.GetComponent<UILabel>();
					if (label)
					{
						label.text = "x" + count.ToString();
					}
				}
				item.gameObject.SetActive(true);
			}
			else
			{
				item.gameObject.SetActive(false);
			}
		}
	}
}
