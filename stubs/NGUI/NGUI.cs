// Stand-in for the NGUI widgets the game's scripts use: labels, panels, sliders and buttons.
// Alpha and slider values are clamped to 0..1 as NGUI does; a click on a button object reaches
// its UIButtonMessage, which sends the message to its target.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UIPanel : MonoBehaviour
{
    float _alpha = 1f;
    public float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }
}

public class UISlider : MonoBehaviour
{
    float _value;
    public float value { get { return _value; } set { _value = Mathf.Clamp01(value); } }
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (!enabled) return;
        (target ? target : gameObject).SendMessage(functionName);
    }
}
