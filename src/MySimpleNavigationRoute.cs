/*
 * Moves rigidbodies and plain transforms around a closed loop of waypoints on the physics step.
 * Awake caches the waypoint positions and counts. FixedUpdate eases each object toward its current
 * target waypoint, snaps it there once it is within 0.2 units, and advances that object's own
 * index, wrapping from the last waypoint to the first. Each object keeps its index in a parallel
 * array, so objects can start at different points of the same loop. The editor gizmo draws the
 * same closed loop.
 */
using UnityEngine;

public class MySimpleNavigationRoute : MonoBehaviour
{      
    #region Memory Cached Variables

    //pos and rot Caching variables
    [SerializeField]private Transform[] AllWayPoints;

    /// <summary>
    /// Captured once in Awake. Snaps use these positions while easing reads the live waypoint
    /// transforms, so a waypoint moved at runtime is chased to its new spot but snapped to its old
    /// one.
    /// </summary>
    private Vector3[] WayPointsPos;

    private int TotalWayPoints;

    // Moving Objects
    [SerializeField] private Rigidbody[] ObjsToMoveRB;
    /// <summary>
    /// Parallel to ObjsToMoveRB: entry x is the target waypoint of body x and must lie in
    /// 0..TotalWayPoints-1.
    /// </summary>
    [SerializeField] private int[] RBObjsToMoveNextPosIndex;
    private int totalRBObjsToMove;
    [SerializeField] private Transform[] ObjsToMoveT;
    /// <summary>
    /// Parallel to ObjsToMoveT, with the same range rule.
    /// </summary>
    [SerializeField] private int[] TransformObjsToMoveNextPosIndex;
    private int totaTransformObjsToMove;

    [SerializeField] private float RotationSpeed, MovementSpeed;
    #endregion

    void Awake()
    {
        TotalWayPoints = AllWayPoints.Length;

        WayPointsPos = new Vector3[TotalWayPoints];
          
        for (int x = 0; x < TotalWayPoints; x++)
        {
            WayPointsPos[x] = AllWayPoints[x].position;
        }

        if(ObjsToMoveRB.Length>0)
            totalRBObjsToMove=ObjsToMoveRB.Length;

        if (ObjsToMoveT.Length > 0)
            totaTransformObjsToMove = ObjsToMoveT.Length;
    }

    void FixedUpdate()
    {
        if (ObjsToMoveRB.Length>0)
        {
            for (int x = 0; x < totalRBObjsToMove; x++)
            {
                ObjsToMoveRB[x].MoveRotation
                     (Quaternion.RotateTowards(ObjsToMoveRB[x].rotation, AllWayPoints
                     [RBObjsToMoveNextPosIndex[x]].rotation, RotationSpeed * Time.fixedDeltaTime));

                // Lerp covers a fixed fraction of the remaining gap on each step. With
                // fixedDeltaTime 0.02 and MovementSpeed 5 the fraction is 0.1, so a 10 unit gap
                // shrinks to 9, then 8.1, and never reaches zero by itself.
                ObjsToMoveRB[x].MovePosition
                     (Vector3.Lerp(ObjsToMoveRB[x].position, AllWayPoints
                     [RBObjsToMoveNextPosIndex[x]].position, Time.fixedDeltaTime * MovementSpeed));

                // The 0.2 threshold ends that ever-shrinking approach by snapping the body onto
                // the waypoint and moving on to the next one.
                if (Vector3.Distance(ObjsToMoveRB[x].position, AllWayPoints[RBObjsToMoveNextPosIndex[x]].position) < 0.2f)
                {
                    ObjsToMoveRB[x].MoveRotation(AllWayPoints[RBObjsToMoveNextPosIndex[x]].rotation);

                    ObjsToMoveRB[x].MovePosition(WayPointsPos[RBObjsToMoveNextPosIndex[x]]);

                    // With 4 waypoints, index 3 gives 4, which is not below 4, so the index wraps
                    // to 0 and the object keeps looping.
                    if ((RBObjsToMoveNextPosIndex[x] + 1) < TotalWayPoints)
                        RBObjsToMoveNextPosIndex[x] ++;
                    else
                        RBObjsToMoveNextPosIndex[x] = 0;
                }
            }
        }

        if (ObjsToMoveT.Length > 0)
        {

            for (int x = 0; x < totaTransformObjsToMove; x++)
            {
                // These objects are written through the transform rather than MovePosition, so
                // they move outside the physics engine, though on the same fixed step and with the
                // same easing and threshold as the bodies.
                ObjsToMoveT[x].position = Vector3.Lerp(ObjsToMoveT[x].position, AllWayPoints
                    [TransformObjsToMoveNextPosIndex[x]].position, Time.fixedDeltaTime * MovementSpeed);

                ObjsToMoveT[x].rotation = Quaternion.RotateTowards(ObjsToMoveT[x].rotation, AllWayPoints
                     [TransformObjsToMoveNextPosIndex[x]].rotation, RotationSpeed * Time.fixedDeltaTime);

                if (Vector3.Distance(ObjsToMoveT[x].position, AllWayPoints[TransformObjsToMoveNextPosIndex[x]].position) < 0.2f)
                {
                    ObjsToMoveT[x].position = WayPointsPos[TransformObjsToMoveNextPosIndex[x]];

                    ObjsToMoveT[x].rotation = AllWayPoints[TransformObjsToMoveNextPosIndex[x]].rotation;

                    if ((TransformObjsToMoveNextPosIndex[x] + 1) < TotalWayPoints)
                        TransformObjsToMoveNextPosIndex[x]++;
                    else
                        TransformObjsToMoveNextPosIndex[x] = 0;
                }
            }
        }
    }

    /// <summary>
    /// Draws a magenta line from each waypoint to the next and from the last back to the first, the
    /// same wrap that FixedUpdate follows.
    /// </summary>
    void OnDrawGizmos()
    {
        if (AllWayPoints.Length>0)
        {
            for (int x = 0; x < AllWayPoints.Length; x++)
            {
                if (x + 1 < AllWayPoints.Length)
                {
                    Gizmos.color = Color.magenta;
                    Gizmos.DrawLine(AllWayPoints[x].position, AllWayPoints[x + 1].position);
                }
                else
                {
                    Gizmos.color = Color.magenta;
                    Gizmos.DrawLine(AllWayPoints[x].position, AllWayPoints[0].position);
                }
            }
        }
    }
}
