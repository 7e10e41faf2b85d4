/*
 * Forwards this renderer's camera visibility changes to the linked MoveController.
 */
using UnityEngine;

public class MeshRenderTest : MonoBehaviour {

	public MoveController moveController;

	public void OnBecameVisible()
    {
        moveController.OnVisible();
    }

    public void OnBecameInvisible()
    {
        moveController.OnInvisible();
    }
}
