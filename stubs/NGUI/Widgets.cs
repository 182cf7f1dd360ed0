// Stand-in for NGUI's widgets: they keep what the game sets, for the start's `show` to print.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth, width = 100, height = 100;
    public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
    public string text;
    public int fontSize = 16;
    public bool applyGradient;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}

public class UICamera : MonoBehaviour
{
    public static Vector2 lastTouchPosition;
}

public class UIScrollView : MonoBehaviour
{
    // No scroll bar is wired to a scroll view here, so there is nothing to update.
    public void UpdateScrollbars(bool recalculateBounds) { }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 100;

    // Lays the active children in a row, one cell apart.
    public void Reposition()
    {
        for (int n = 0, i = 0; n < transform.childCount; n++)
        {
            Transform c = transform.GetChild(n);
            if (c.gameObject.activeSelf) c.localPosition = new Vector3(cellWidth * i++, 0, 0);
        }
    }
}
