/*
 * References a hero parent, a 3D camera, background and effect objects, and an integer named
 * tranpTime.
 */
using UnityEngine;

public partial class WndNewCommonMono : BaseMono
{
    public GameObject objHeroParanct;
    public int tranpTime;
    
    public Camera obj3DCamera;
    public GameObject obj3DBG;
    public GameObject objNewHeroEffect;
}
