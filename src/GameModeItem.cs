/*
 * Shows one selectable game mode. setItem fills its sprite, label, click target and reference
 * transform, then ResetItem picks one of three looks by state. Every frame, Update rescales the
 * sprite and both overlay children by their horizontal distance from center. setModeStar writes
 * the earned-over-possible star count for a mode's maps into a nested label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameModeItem : MonoBehaviour
{
    public int index;
    private UI2DSprite image;
    private UILabel label;
    public int state = 2;
    public float price = 2500;
    public Transform center;

    void Awake()
    {
        // The child layout is fixed. Child 0 holds the sprite with the mode label as its first
        // child, and children 1 and 2 are overlays toggled by ResetItem.
        image = transform.GetChild(0).GetComponent<UI2DSprite>();
        label = transform.GetChild(0).GetChild(0).GetComponent<UILabel>();
    }

	void Start () 
    {
	}

    void Update()
    {
        setSizeAndCenter();
    }

    /// <summary>
    /// Must run before the first Update, because setSizeAndCenter reads center every frame.
    /// </summary>
    public void setItem(int index, Sprite spr, String modeName, GameObject script, int state, Transform center)
    {
        this.index = index;
        image.sprite2D = spr;
        label.text = modeName;
        GetComponent<UIButtonMessage>().target = script;
        this.center = center;
        ResetItem(state);
    }

    public void setModeStar(List<MapData> listMap, Player player)
    {
        int star = 0;
        int map = 0;
        for (int i = 0; i < listMap.Count; i++)
        {
            int currStar = player.CheckStarMap(listMap[i].mapID);
            if (currStar < 0)
            {
                currStar = 0;
            }
            star += currStar;
            // Each map counts three possible stars. Four maps reporting 3, -1, 2 and 0 show 5/12,
            // because a negative result is counted as zero.
            map += 3;
        }
        transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().text = star + "/" + map;
    }

    public void ResetItem(int state)
    {
        this.state = state;
        // State 0 shows the sprite opaque with both overlays hidden. State 1 dims it to 75% and
        // shows child 1, and state 2 dims it to 50% and shows child 2. Any other value is stored
        // but leaves the visuals unchanged.
        switch (this.state)
        {
            case 0:
                image.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(2).gameObject.SetActive(false);
                break;
            case 1:
                image.color = new Color(1.0f, 1.0f, 1.0f, 0.75f);
                transform.GetChild(1).gameObject.SetActive(true);
                transform.GetChild(2).gameObject.SetActive(false);
                break;
            case 2:
                image.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(2).gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    private void setSizeAndCenter()
    {
        // The item's and center's local x are summed to get the distance. At dis 256 the scale is
        // 1 - 256/1024 = 0.75, falling linearly to 0.5 at 512 and held at 0.5 beyond that.
        float dis = Mathf.Abs(transform.localPosition.x + center.localPosition.x);
        float scale = 0.5f;
        if (dis <= 512)
        {
            scale = 1.0f - dis / 1024.0f;
        }
        else
        {
            scale = 0.5f;
        }

        image.transform.localScale = Vector3.one * scale;
        transform.GetChild(1).localScale = Vector3.one * scale;
        transform.GetChild(2).localScale = Vector3.one * scale;
    }
}
