/*
 * On-screen debug log. Log appends lines only after some Logw has run Start, and OnGUI draws all
 * the text in a full-screen rect.
 */
using UnityEngine;

public class Logw : MonoBehaviour
{
    /// <summary>
    /// Screen size is read once when the class initializes, so later resolution changes are not
    /// picked up.
    /// </summary>
    private static Rect rect = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
    public static string logstr = string.Empty;
    private float timer = 0.0f;
    private static bool active_w = false;

    // Use this for initialization  
    void Start()
    {
        if (active_w == false)
            active_w = true;
    }

    //GUI部分,主要在这里  
    void OnGUI()
    {
        GUI.Label(rect, logstr);
    }

    public static void Log(string str)
    {
        if (active_w)
            logstr = logstr + str + "\r\n";
    }
}
