/*
 * Mirrors the camera's image left to right with a negative x projection scale, and reverses
 * backface culling while it renders so faces still draw.
 */
using UnityEngine;

public class FlipCamera : MonoBehaviour
{
    void OnPreCull()
    {
        camera.ResetWorldToCameraMatrix();
        camera.ResetProjectionMatrix();
        camera.projectionMatrix = camera.projectionMatrix*Matrix4x4.Scale(new Vector3(-1,1,1));
    }

    void OnPreRender()
    {
        GL.SetRevertBackfacing(true);
    }

    void OnPostRender()
    {
        GL.SetRevertBackfacing(false);
    }
}
