using UnityEngine;

public class MeshTool : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Accessing .mesh gives this renderer its own mesh instance, so recalculating normals
        // leaves the shared asset untouched.
        GetComponent<MeshFilter>().mesh.RecalculateNormals();
    }
}
