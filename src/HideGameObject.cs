/*
 * Exposes the most recently awakened instance through the static Instance field.
 */
using UnityEngine;

public class HideGameObject : MonoBehaviour
{
    public static HideGameObject Instance;

    private void Awake()
    {
        Instance = this;
    }
}
