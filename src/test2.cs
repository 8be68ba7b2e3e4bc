using UnityEngine;

// Token: 0x0200027D RID: 637
public class test2 : MonoBehaviour
{
	// Token: 0x06000F7C RID: 3964 RVA: 0x0006BBD6 File Offset: 0x00069DD6
	private void OnGUI()
	{
		// The component is looked up by name. If this GameObject has no test1, the cast yields
		// null and the call throws.
		if (GUI.Button(new Rect(25f, 70f, 100f, 30f), "CS Call JS"))
		{
			((test1)base.gameObject.GetComponent("test1")).testPrint();
		}
	}

	// Token: 0x06000F7D RID: 3965 RVA: 0x00012e99 File Offset: 0x00011099
	private void PrintTest()
	{
		MonoBehaviour.print("JS Call CS");
	}
}
