/*
 * Walks a transform and all its descendants. For every material on each Renderer, it reassigns the
 * shader that Shader.Find returns for the same shader name, keeping the material's render queue.
 */
using UnityEngine;

namespace FENDEZA
{
    public class TShader
    {
        public static void SetPrefabShader(Transform t)
        {
            if (t.GetComponent<Renderer>() != null)
            {
                // sharedMaterials are the material assets themselves, so the change reaches every
                // object that uses them.
                Material[] sub_mat = t.GetComponent<Renderer>().sharedMaterials;
                foreach (Material mat in sub_mat)
                {
                    if (mat != null)
                    {
                        // The queue is saved first because assigning a shader resets it to that
                        // shader's default.
                        int renderQueue = mat.renderQueue;
                        Shader tempShader = mat.shader;
                        string sName = tempShader.name;
                        mat.shader = GetCheckShader(sName);
                        mat.renderQueue = renderQueue;
                    }
                }
            }

            foreach (Transform item in t)
            {
                SetPrefabShader(item);
            }
        }
   

        public static Shader GetCheckShader(string name)
        {
            return Shader.Find(name);
        }



    }
}
