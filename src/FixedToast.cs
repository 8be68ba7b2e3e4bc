using UnityEngine;

/// <summary>
/// A fixed on-screen message: ShowText puts the text on its label and shows it for a couple of
/// seconds.
/// </summary>
public class FixedToast : MonoBehaviour
{
    public static FixedToast inst;
    public UILabel label;
    float hideTime;

    void Awake()
    {
        inst = this;
    }

    public void ShowText(string text)
    {
        label.text = text;
        label.gameObject.SetActive(true);
        hideTime = Time.time + 2f;
    }

    void Update()
    {
        if (label.gameObject.activeSelf && Time.time > hideTime)
        {
            label.gameObject.SetActive(false);
        }
    }
}
