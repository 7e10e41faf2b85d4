/*
 * Holds a package name in a static field that any code can read or replace.
 */
using UnityEngine;

public class MyApplication
{
    public static string packageName = "test";
}
