/*
 * Subscribes to Unity's atlasRequested event while alive; the class shares the Unity type's name,
 * so the event is reached by its full name.
 */
using UnityEngine;
using UnityEngine.U2D;

public class SpriteAtlasManager : MonoBehaviour
{
    void Awake()
    {
        //注册委托
        UnityEngine.U2D.SpriteAtlasManager.atlasRequested += OnAtlasRequested;
    }
    void OnDestroy()
    {
        UnityEngine.U2D.SpriteAtlasManager.atlasRequested -= OnAtlasRequested;
    }
    private void OnAtlasRequested(string tag, System.Action<SpriteAtlas> action)
    {

    }
}
