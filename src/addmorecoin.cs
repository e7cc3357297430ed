using UnityEngine;

public class addmorecoin : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

    public void callvisible()
    {
        // Deactivates this object. If it is already inactive, nothing changes.
        gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
