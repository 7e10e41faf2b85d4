/*
 * Asset that holds a list of ObjectPool entries and can be edited as a ScriptableObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolList : ScriptableObject
{
    public List<ObjectPool> PoolList;

}
