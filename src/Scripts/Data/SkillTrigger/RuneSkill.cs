using UnityEngine;

/// <summary>
/// MonoBehaviour with no fields. Start and Update are empty.
/// </summary>
public class RuneSkill : MonoBehaviour
{
    // Use this for initialization
    void Start () {
        
    }
	
    // Update is called once per frame
    private void Update () {
	
    }
}
