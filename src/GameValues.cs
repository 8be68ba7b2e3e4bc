using UnityEngine;

public class GameValues : MonoBehaviour
{

    public GameValuesList list = new GameValuesList ();

    // Use this for initialization
    void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

    }
}



/// <summary>
/// Serializable so the GameValues inspector can edit it; the last instance constructed becomes
/// inst.
/// </summary>
[System.Serializable]
public class GameValuesList
{
    public static GameValuesList inst;

    public int SpeedInitValue = 15;
    public GameValuesList ()
    {
        // Unity may construct this during deserialization too, so inst points at whichever object
        // was built last.
        inst = this;
    }
};
