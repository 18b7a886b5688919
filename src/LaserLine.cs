/*
 * Each frame, draws rayBeam as a single segment from rayStart to rayEnd, doing nothing while
 * either transform is unset.
 */
using UnityEngine;

public class LaserLine : MonoBehaviour
{

    [Header ("Laser variables")]

	public Transform rayStart;
    public Transform rayEnd;
    public LineRenderer rayBeam;

    void Update()
    {
        if (rayStart == null || rayEnd == null)
            return;

        // Only x and y are copied, so both ends sit at z 100.
        Vector3[] positions = new Vector3[2]
        {
            new Vector3(rayStart.position.x, rayStart.position.y, 100),
            new Vector3(rayEnd.position.x, rayEnd.position.y, 100)
        };

        rayBeam.positionCount = 2;
        rayBeam.SetPositions(positions);
    }
}
