// Stand-in for the NGUI widget kit: labels, sprites, button messages, a scroll view that drags
// along x, centring on a child, and a grid, with the members the project calls.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
    public Color color = Color.white;
}

/// <summary>On a click, sends functionName with the clicked object to target, or to its own object.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        (target != null ? target : gameObject).SendMessage(functionName, gameObject);
    }
}

public class UIScrollView : MonoBehaviour
{
    public Action onDragStarted;
    public Action onDragFinished;

    void OnPress(bool pressed)
    {
        Action handler = pressed ? onDragStarted : onDragFinished;
        if (handler != null) handler();
    }

    void OnDrag(Vector2 delta)
    {
        transform.localPosition = transform.localPosition + new Vector3(delta.x, 0, 0);
    }
}

/// <summary>Lives on the scroll view's grid; CenterOn moves the scroll view so the child sits at x 0.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public Action onFinished;

    public void CenterOn(Transform target)
    {
        Transform view = transform.parent;
        view.localPosition = new Vector3(-(transform.localPosition.x + target.localPosition.x), view.localPosition.y, view.localPosition.z);
        if (onFinished != null) onFinished();
    }
}

public class UIGrid : MonoBehaviour
{
    const float cellWidth = 200f;
    public bool repositionNow;

    /// <summary>Lays the active children out in a row, cellWidth apart.</summary>
    public void Reposition()
    {
        repositionNow = false;
        int i = 0;
        foreach (Transform child in transform.children)
            if (child.gameObject.activeSelf)
                child.localPosition = new Vector3(cellWidth * i++, 0, 0);
    }
}
