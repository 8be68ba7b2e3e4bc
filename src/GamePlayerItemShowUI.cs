using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Holds only a name string set per instance in the editor; Start and Update do nothing.
/// </summary>
public class GamePlayerItemShowUI : MonoBehaviour
{
    public string 道具名字 = "";
    // Use this for initialization
    void Start ()
    {
 
    }
    
    // Update is called once per frame
    void Update ()
    {
	
	}
}
