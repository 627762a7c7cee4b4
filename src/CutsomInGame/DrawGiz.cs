/*
 * Captures two line segments from an effect's transform at Init and draws them as scene gizmos.
 * Each segment runs from 2 units to one side and 8 forward in the effect's local space back to 2
 * units to that side of its origin. Together they outline a strip 4 wide and 8 long. The points
 * are fixed at Init and do not follow the effect afterwards.
 */
using UnityEngine;

public class DrawGiz : MonoBehaviour
{
    private Vector3 _leftStart;
    private Vector3 _leftEnd;
    private Vector3 _rightStart;
    private Vector3 _rightEnd;
    
    public void Init(GameObject fx)
    {
        _rightStart = fx.transform.TransformPoint(new Vector3(2, 0, 8));
        _rightEnd = fx.transform.position + fx.transform.right * 2;
        _leftStart = fx.transform.TransformPoint(new Vector3(-2, 0, 8));
        _leftEnd = fx.transform.position + fx.transform.right * -2;
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawLine(_leftStart, _leftEnd);
        Gizmos.DrawLine(_rightStart, _rightEnd);
    }
}
