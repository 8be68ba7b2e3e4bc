using System;
using UnityEngine;

// Token: 0x0200027C RID: 636
[Serializable]
public class test1 : MonoBehaviour
{
	// Token: 0x06000F79 RID: 3961 RVA: 0x0006BBA6 File Offset: 0x00069DA6
	public virtual void OnGUI()
	{
		// Drawn at the top-left, 100 by 30 pixels, above the test2 button at y 70.
		if (GUI.Button(new Rect(25f, 25f, 100f, 30f), "JS Call CS"))
		{
			base.gameObject.GetComponent("test2").SendMessage("PrintTest");
		}
	}

	// Token: 0x06000F7A RID: 3962 RVA: 0x00012e99 File Offset: 0x00011099
	public virtual void testPrint()
	{
		MonoBehaviour.print("CS Call JS");
	}
}
