/*
 * Sets the spacing of the GridLayoutGroup on this object each time it is enabled, so a grid fills
 * screens that are not 9:16. The surplus length, at 120 per aspect unit, is split across the gaps
 * between MaxRow rows on taller screens or MaxColumn columns on wider ones, scaled by Weight and
 * added to the base value. At exactly 9:16 nothing changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoGrid : MonoBehaviour
{
    public float BaseX;
    public float BaseY;
    public float Weight = 0.5f;
    public bool isAutoX = true;
    public bool isAutoY = true;
    public int MaxColumn = 0;
    public int MaxRow = 0;
    // Use this for initialization
    void Start()
    {
    }
    private void OnEnable()
    {
        AutoSize();
    }
    public void AutoSize()
    {
        float standScale = 9f / 16f;//标准尺寸比例
        float currentScale = (float)Screen.width / (float)Screen.height;//当前设备比例
        float Speci = 0;
        if (standScale > currentScale)
        {
            float outUIScale = 9f / currentScale;
            // Example: at 1080x2340, currentScale is about 0.4615, outUIScale 19.5 and Speci 420;
            // with MaxRow 5, Weight 0.5 and BaseY 10, _y = 420/4*0.5+10 = 62.5.
            Speci = (120 * (outUIScale - 16f));
            float _y = BaseY;
            if (MaxRow > 1 && isAutoY)
                _y = (Speci / (MaxRow - 1)) * Weight + BaseY;


            GridLayoutGroup group = GetComponent<GridLayoutGroup>();
            group.spacing = new Vector3(BaseX, _y);



        }
        else if (standScale < currentScale)
        {
            float outUIScale = currentScale * 16f;
            Speci = (120 * (outUIScale - 9f));
            float _x = BaseX;
            if (MaxColumn > 1 && isAutoX)
                _x = (Speci / (MaxColumn - 1)) * Weight + BaseX;

            GridLayoutGroup group = GetComponent<GridLayoutGroup>();
            group.spacing = new Vector3(_x, BaseY);
        }

    }
}
