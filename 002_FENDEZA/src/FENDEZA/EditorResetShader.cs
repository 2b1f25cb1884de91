using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// Start is empty, so attaching this component changes nothing.
    /// </summary>
    public class EditorResetShader : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

        }
    }
}
