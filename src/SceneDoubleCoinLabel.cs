using UnityEngine;

public class SceneDoubleCoinLabel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		UILabel label = GetComponent<UILabel>();
		if (label) {
			// Shows the doubled coin count followed by the x2 mark, e.g. 50 coins display as
			// 100x2.
			if (SceneUI.SceneCoin > 0) {
				label.text = (SceneUI.SceneCoin * 2) + "x2";
			} else {
				label.text = "0";
			}
		}
	}
}
