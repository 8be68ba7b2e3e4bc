/*
 * Draws a button below test1's that calls test1.testPrint directly, and answers test1's PrintTest
 * message.
 */
using UnityEngine;

public class test2 : MonoBehaviour
{
	private void OnGUI()
	{
		if (GUI.Button(new Rect(25f, 70f, 100f, 30f), "CS Call JS"))
		{
			((test1)base.gameObject.GetComponent("test1")).testPrint();
		}
	}

	private void PrintTest()
	{
		print("JS Call CS");
	}
}
