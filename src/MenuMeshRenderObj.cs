/*
 * Holds two skinned mesh renderer references for other code; no logic.
 */
using UnityEngine;

public class MenuMeshRenderObj : MonoBehaviour {
    public SkinnedMeshRenderer SkinnedMeshRenderer;
    public SkinnedMeshRenderer SkinnedMeshRenderer2;
}
