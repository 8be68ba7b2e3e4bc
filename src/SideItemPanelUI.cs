using UnityEngine;

public class SideItemPanelUI : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		// Each child's name is the item key passed to GetGameIngItemNum.
		foreach (object obj in base.transform)
		{
			Transform transform = (Transform)obj;
			int gameIngItemNum = Rolecontrol.GetGameIngItemNum(transform.name);
			// A count of zero or below hides the entry. A positive count shows it as, e.g., "x3".
			if (gameIngItemNum > 0)
			{
				// Without a child named "数量文本" carrying a UILabel, the entry still shows but its
				// count text is left as is.
				Transform transform2 = transform.Find("数量文本");
				if (transform2)
				{
					UILabel component = transform2.GetComponent<UILabel>();
					if (component)
					{
						component.text = "x" + gameIngItemNum.ToString();
					}
				}
				transform.gameObject.SetActive(true);
			}
			else
			{
				transform.gameObject.SetActive(false);
			}
		}
	}
}
