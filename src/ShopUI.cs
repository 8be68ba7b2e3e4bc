using UnityEngine;

// Token: 0x02000142 RID: 322
public class ShopUI : MonoBehaviour
{
	// Token: 0x06000AD5 RID: 2773 RVA: 0x00012C3E File Offset: 0x00010E3E
	private void Start()
	{
	}

	// Token: 0x06000AD6 RID: 2774 RVA: 0x0004FAC0 File Offset: 0x0004DCC0
	private void Update()
	{
		int num = 0;
		// The label at array index n always shows the price of item n. Refreshed every frame, so
		// price changes appear without a manual refresh.
		foreach (UILabel uilabel in this.价格文本列表)
		{
			uilabel.text = SaveData.GetItemPrice(num).ToString();
			num++;
		}
	}

	public UILabel[] 价格文本列表;
}
