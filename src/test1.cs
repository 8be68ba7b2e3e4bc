/*
 * Draws a button that sends PrintTest to the test2 component on this object; test2 calls testPrint
 * back.
 */
using System;
using UnityEngine;

[Serializable]
public class test1 : MonoBehaviour
{
	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(25f, 25f, 100f, 30f), "JS Call CS"))
		{
			base.gameObject.GetComponent("test2").SendMessage("PrintTest");
		}
	}

	public virtual void testPrint()
	{
		print("CS Call JS");
	}
}
