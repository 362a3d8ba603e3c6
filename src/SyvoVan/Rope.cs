using UnityEngine;

namespace SyvoVan
{
    /// <summary>
    /// One simulated rope between two attachment points: its inner points fall under gravity and are
    /// pulled back to restLength; RopeManager steps and draws the ropes, and MyTrailerStandAndCables
    /// holds the truck's cables.
    /// </summary>
    public class Rope : MonoBehaviour
    {
        public float restLength;
        public RopeAttach start = new RopeAttach(), end = new RopeAttach();
        public int segments = 8;
        [System.NonSerialized] public Vector3[] points;
        Vector3[] prevPoints;

        public void Simulate(float deltaTime)
        {
            if (points == null || points.Length != segments + 1)
            {
                points = new Vector3[segments + 1];
                for (int i = 0; i <= segments; i++)
                {
                    points[i] = Vector3.Lerp(start.obj.position, end.obj.position, (float)i / segments);
                }
                prevPoints = (Vector3[])points.Clone();
            }
            for (int i = 1; i < segments; i++)
            {
                Vector3 lastPos = points[i];
                points[i] += points[i] - prevPoints[i] + Physics.gravity * deltaTime * deltaTime;
                prevPoints[i] = lastPos;
            }
            points[0] = start.obj.position;
            points[segments] = end.obj.position;

            // The ends stay on their attachment points; each segment is pulled toward its share of
            // the rest length, a few passes a step.
            float segmentLength = restLength / segments;
            for (int pass = 0; pass < 10; pass++)
            {
                for (int i = 0; i < segments; i++)
                {
                    Vector3 gap = points[i + 1] - points[i];
                    float gapLength = gap.magnitude;
                    Vector3 correction = gap * ((gapLength - segmentLength) / gapLength);
                    if (i == 0) points[i + 1] -= correction;
                    else if (i == segments - 1) points[i] += correction;
                    else
                    {
                        points[i] += correction * 0.5f;
                        points[i + 1] -= correction * 0.5f;
                    }
                }
            }
        }

        public void Render()
        {
            LineRenderer line = GetComponent<LineRenderer>();
            if (line == null || points == null) return;
            line.positionCount = points.Length;
            for (int i = 0; i < points.Length; i++)
            {
                line.SetPosition(i, points[i]);
            }
        }

        /// <summary>
        /// What the rope's far end is fastened to.
        /// </summary>
        public Transform endPoint;
    }
}
