/*
 * Makes the camera follow the player at offset f and fades the scene object that blocks the view.
 * Init must run before the first Update, because Update reads target. Every second frame a ray is
 * cast from the player toward the camera. A blocker tagged CameraObstruct gets its MeshMaterial
 * switched on and the previous one switched off.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public Camera camera;

    public Transform target;
    public Vector3 f;
    public Vector3 offest;
    public LayerMask sceneLayerMask;
    

    private MeshMaterial currentMaterial;

    public Vector3 offset;

    public void Init()
    {
        offest = f;
        target = GamePlay.Instance.Player.transform;
        transform.position = target.position + f;
    }

    void Update()
    {
        // Closes 5 × deltaTime of the remaining gap each frame, about 0.083 at 60 fps, so the
        // camera eases toward the player instead of snapping.
        transform.position = Vector3.Lerp(transform.position, target.position + f, Time.deltaTime * 5);
        if (Time.frameCount % 2 == 0)
        {
            RaycastHit hitInfo;
            Ray ray = new Ray(target.position, transform.position - target.position);

            if (Physics.Raycast(ray, out hitInfo, (transform.position - target.position).magnitude, sceneLayerMask))
            {
                // An untagged hit leaves the current blocker's material as it is.
                if (hitInfo.collider.CompareTag("CameraObstruct"))
                {
                    if (currentMaterial)
                    {
                        currentMaterial.SetMaterial(false);
                    }
                    currentMaterial = hitInfo.collider.gameObject.GetComponent<MeshMaterial>();
                    currentMaterial.SetMaterial(true);
                }
            }
            else
            {
                if (currentMaterial)
                {
                    currentMaterial.SetMaterial(false);
                    currentMaterial = null;
                }
            }
        }
    }
}
