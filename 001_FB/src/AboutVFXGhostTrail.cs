/*
 * While openGhostTrail is set, LateUpdate bakes the child skinned mesh into a new ghost at most
 * once per interval seconds. It then ages every stored ghost, fades its _Alpha linearly from 1 to
 * 0 over lifetime, and redraws it at the pose it was baked in. Expired ghosts have their mesh
 * destroyed and are removed. Ghosts already made keep fading after the trail is switched off.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ghost trail of a character's fast move: while open, the skinned mesh is baked every interval
/// into a ghost (AboutVFXGhostItem) drawn with ghostMaterial, which fades out over its lifetime.
/// </summary>
public class AboutVFXGhostTrail : MonoBehaviour
{
    public Material ghostMaterial;
    public bool openGhostTrail;
    public float interval = 0.05f;
    public float lifetime = 0.3f;

    private SkinnedMeshRenderer skinnedMeshRenderer;
    private List<AboutVFXGhostItem> ghosts = new List<AboutVFXGhostItem>();
    private float lastBakeTime;

    void Awake()
    {
        skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        if (ghostMaterial == null)
        {
            // Fallback material built from the named shader, used only when none is assigned in
            // the inspector.
            ghostMaterial = new Material(Shader.Find("FB/GhostTrail"));
        }
    }

    void LateUpdate()
    {
        if (openGhostTrail && skinnedMeshRenderer != null && Time.time - lastBakeTime >= interval)
        {
            lastBakeTime = Time.time;
            Mesh mesh = new Mesh();
            skinnedMeshRenderer.BakeMesh(mesh);
            // Each ghost gets its own material copy so its alpha can fade on its own.
            ghosts.Add(new AboutVFXGhostItem(mesh, skinnedMeshRenderer.transform.localToWorldMatrix, new Material(ghostMaterial)));
        }
        // Iterates backwards so RemoveAt does not skip the next ghost. Graphics.DrawMesh draws for
        // one frame only, so each live ghost is drawn again every LateUpdate.
        for (int i = ghosts.Count - 1; i >= 0; i--)
        {
            AboutVFXGhostItem ghost = ghosts[i];
            ghost.Age += Time.deltaTime;
            if (ghost.Age >= lifetime)
            {
                Destroy(ghost.Mesh);
                ghosts.RemoveAt(i);
                continue;
            }
            // Example: lifetime 0.3 and age 0.15 give alpha 0.5.
            ghost.Alpha = 1f - ghost.Age / lifetime;
            ghost.Mat.SetFloat("_Alpha", ghost.Alpha);
            Graphics.DrawMesh(ghost.Mesh, ghost.Matrix, ghost.Mat, gameObject.layer);
        }
    }
}
