/*
 * ScriptableObject asset holding a Name plus three serialized string lists: FxPaths, SoundPaths
 * and ModelPaths.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyFxPath :ScriptableObject
{
    public string Name;
    [SerializeField]
    public List<string> FxPaths = new List<string>();
    [SerializeField]
    public List<string> SoundPaths = new List<string>();
    [SerializeField]
    public List<string> ModelPaths = new List<string>();
}
