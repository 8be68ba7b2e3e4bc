using UnityEngine;

/// <summary>
/// Has no fields or logic; adding it to a scene changes nothing at runtime.
/// </summary>
public class GameTesterTools : MonoBehaviour
{

    // Use this for initialization
    void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
