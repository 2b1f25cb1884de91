/*
 * Sets the orthographic size on enable so the camera always shows 10.8 world units across; at
 * 1080x1920 the size becomes 9.6.
 */
using UnityEngine;

public class CameraScaler : MonoBehaviour
{
    void OnEnable()
    {
        Camera _c = GetComponent<Camera>();
        //按宽度缩放 
        float _W = 10.8f;//以宽度为准
        float clientWH = (float)Screen.width / (float)Screen.height;

        float scaleK = _W / clientWH / 2;
        _c.orthographicSize = scaleK;

    }
}
