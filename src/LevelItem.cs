/*
 * Configures one level button in a level-select grid. setItem records the mode and map it stands
 * for, writes its number, shows its star rating and routes its click message to the given object.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour {
    public int mapIndex;
    public int modeIndex;
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setItem(int modeIndex,int mapIndex,GameObject script,int numStar)
    {
        this.modeIndex = modeIndex;
        this.mapIndex = mapIndex;
        // Child 3 is the number label and shows a 1-based number, so mapIndex 0 displays as 1.
        this.transform.GetChild(3).GetComponent<UILabel>().text = (mapIndex+1)+"";
        SetStar(numStar);
        GetComponent<UIButtonMessage>().target = script;
    }

    /// <summary>
    /// Children 0 to 2 are the stars. A numStar of -1 marks a locked level, which is dimmed and
    /// made unclickable with all its stars hidden.
    /// </summary>
    private void SetStar(int numStar)
    {
        if (numStar==-1)
        {
            GetComponent<UISprite>().color = new Color(1, 1, 1, 0.25f);
            GetComponent<BoxCollider>().enabled = false;
            this.transform.GetChild(0).gameObject.SetActive(false);
            this.transform.GetChild(1).gameObject.SetActive(false);
            this.transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            GetComponent<BoxCollider>().enabled = true;
            for (int i = 0; i < 3; i++)
            {
                // Earned stars are opaque and the rest are at quarter alpha. With numStar 2, stars
                // 0 and 1 are opaque and star 2 is dimmed.
                if (i < numStar)
                {
                    this.transform.GetChild(i).GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                }
                else
                {
                    this.transform.GetChild(i).GetComponent<UISprite>().color = new Color(1, 1, 1, 0.25f);
                }
            }
        }
    }
}
