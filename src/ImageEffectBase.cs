using UnityEngine;

[RequireComponent (typeof(Camera))]
[AddComponentMenu("")]
public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    private Material m_Material;

    // Called when start
    protected virtual void Start ()
    {
		// Disable if we don't support image effects
        if (!SystemInfo.supportsImageEffects) {
            enabled = false;
            return;
        }

		// Disable the image effect if the shader can't
		// run on the users graphics card
        if (!shader || !shader.isSupported)
            enabled = false;
    }

    // Returns a material from a shader
    // Creates a material + deletes it automatically if not null
    protected Material material {
        get {
            if (m_Material == null) {
                m_Material = new Material (shader);
                // Kept out of the hierarchy and the saved scene, so it must be destroyed by hand
                // in OnDisable.
                m_Material.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_Material;
        }
    }

    // Called when the component is deleted
    protected virtual void OnDisable()
    {
        // If the effect is enabled again, the getter builds a fresh material.
        if (m_Material)
            DestroyImmediate (m_Material);
    }
}
