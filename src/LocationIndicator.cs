using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Follows a leader and shows its name and size; an AI's shows only while Showing.
/// </summary>
public class LocationIndicator : MonoBehaviour
{
    public GameObject content;

    public Text txtName;

    public Text txtNum;

    public float height = 3;

    /// <summary>
    /// How far the player's indicator rises for each follower.
    /// </summary>
    public float step = 0.05f;

    [HideInInspector]
    public bool Showing;

    MoveController target;

    float offsetY;

    public void Init(MoveController mc)
    {
        target = mc;
        offsetY = height;
        txtName.text = mc.name;
        txtName.color = mc.color;
        UpdateNum(mc.Size);
    }

    void Update()
    {
        transform.position = target.transform.position + new Vector3(0, offsetY, 0);
        content.SetActive(Showing || !target.AI);
    }

    public void UpdateNum(int size)
    {
        txtNum.text = size.ToString();
    }

    public void UpdatePlayerOffset(int size)
    {
        offsetY = height + size * step;
    }
}
