/*
 * Keeps the GameObject it is attached to alive across scene loads, from Awake onward.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
