/*
 * Swaps a mesh between two materials, using transparent while SetMaterial receives true.
 */
using UnityEngine;

public class MeshMaterial : MonoBehaviour 
{
	public Material mobile;

	public Material transparent;

	MeshRenderer meshRenderer;

	// Use this for initialization
	void Start () 
	{
		// SetMaterial needs this lookup done first.
		meshRenderer = GetComponent<MeshRenderer> ();
	}
	
    public void SetMaterial(bool obstruct)
    {
        if (obstruct)
        {
            meshRenderer.material = transparent;
        }
        else
        {
            meshRenderer.material = mobile;
        }
    }
}
