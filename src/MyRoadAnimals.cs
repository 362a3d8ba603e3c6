/*
 * Sends an animal from its spot along a set of waypoints after a collider on layer 6 enters its
 * trigger, then hides it. The trigger starts RunAwayFromPlayer, which moves the transform straight
 * to the last side waypoint at running speed and then chains WalkToDiffPosition. That routine
 * walks every side waypoint, then every road waypoint, waits on the animator and deactivates the
 * object. Both routines share myWalkingRoutine, so a new trigger can stop whichever one is
 * running, and deactivation makes OnDisable put the rigidbody back at the pose cached in Awake.
 */
using System.Collections;
using UnityEngine;

public class MyRoadAnimals : MonoBehaviour
{
	[SerializeField][Header("Assign Rigidbody And Transform Both")] private Rigidbody cattlesRB;
	[SerializeField] private Transform cattlesT;
	[SerializeField] private Animator cattlesAnimators;
	[SerializeField] private Transform[] onSideWayPoints;
	private int totOnSideWaypoints;
	[SerializeField] private Transform[] onRoadWayPoints;
	private int totOnRoadWaypoints;

	Vector3 startingPos;
	Quaternion startingRot;

	[SerializeField] private float runningSpeed;
	[SerializeField] private float walkingSpeed;

	int currAnimState;
	Coroutine myWalkingRoutine;

	void Awake()
	{
		// The starting pose and the waypoint counts are cached only when a rigidbody is assigned.
		if (cattlesRB)
		{
			startingPos = cattlesRB.position;
			startingRot = cattlesRB.rotation;
            totOnSideWaypoints = onSideWayPoints.Length;
            totOnRoadWaypoints = onRoadWayPoints.Length;
		}
	}

    private void OnEnable()
    {
        cattlesAnimators.Rebind();
    }

    private void OnDisable()
	{
		cattlesRB.position = startingPos;
		cattlesRB.rotation = startingRot;
        cattlesAnimators.Rebind();
    }

	private void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.layer == 6)
		{
			if (myWalkingRoutine != null)
				StopCoroutine(myWalkingRoutine);
			// Stopping first keeps a single routine driving the transform, so a repeat trigger
			// restarts the sequence from the run.
			myWalkingRoutine = StartCoroutine(RunAwayFromPlayer());
		}
    }

	 IEnumerator RunAwayFromPlayer()
	{
		currAnimState = 2;
		cattlesAnimators.transform.localPosition = Vector3.zero;
		cattlesAnimators.transform.localRotation = Quaternion.identity;
		// Root motion is off and the body kinematic so that neither the animation nor physics
		// moves the animal while the transform is set by hand; root motion comes back on once the
		// run ends.
		cattlesAnimators.applyRootMotion = false;
		cattlesAnimators.SetInteger("animState", currAnimState);
		cattlesRB.isKinematic = true;
		while (cattlesT.position != onSideWayPoints[totOnSideWaypoints - 1].position)
		{
			// Yielding first puts each step on a new frame. The loop ends only on an exact match,
			// which MoveTowards reaches once the remaining distance is below one step, while
			// rotation turns at 50 degrees per second.
			yield return null;
			cattlesT.position =
				  Vector3.MoveTowards(cattlesT.position, onSideWayPoints[totOnSideWaypoints - 1].position, runningSpeed * Time.deltaTime);
			cattlesT.rotation = Quaternion.RotateTowards(cattlesT.rotation, onSideWayPoints[totOnSideWaypoints - 1].rotation, 50 * Time.deltaTime);
		}
		currAnimState = 0;
		cattlesAnimators.SetInteger("animState", currAnimState);
		cattlesAnimators.applyRootMotion = true;
		// The handle now points at the walk, so a later trigger stops the walk rather than this
		// finished run.
		myWalkingRoutine = StartCoroutine(WalkToDiffPosition());
	}

	 IEnumerator WalkToDiffPosition()
	{
		currAnimState = 1;
		cattlesAnimators.SetInteger("animState", currAnimState);
		for (int x = 0; x < onSideWayPoints.Length; x++)
		{
			while (cattlesT.position != onSideWayPoints[x].position)
			{
				yield return null;
				cattlesT.position = Vector3.MoveTowards(cattlesT.position, onSideWayPoints[x].position, walkingSpeed * Time.deltaTime);
				cattlesT.rotation = Quaternion.RotateTowards(cattlesT.rotation, onSideWayPoints[x].rotation, 50 * Time.deltaTime);
			}
		}
		currAnimState = 0;
		cattlesAnimators.SetInteger("animState", currAnimState);
		for (int x = 0; x < onRoadWayPoints.Length; x++)
		{
			while (cattlesT.position != onRoadWayPoints[x].position)
			{
				yield return null;
				cattlesT.position = Vector3.MoveTowards(cattlesT.position, onRoadWayPoints[x].position, walkingSpeed * Time.deltaTime);
				cattlesT.rotation = Quaternion.RotateTowards(cattlesT.rotation, onRoadWayPoints[x].rotation, 50 * Time.deltaTime);
			}
		}
		currAnimState = 1;
		cattlesAnimators.SetInteger("animState", currAnimState);
		// Waits until the state's normalized time leaves zero, then until it reads zero again,
		// before physics is restored.
		while (cattlesAnimators.GetCurrentAnimatorStateInfo(0).normalizedTime
			== 0f)
			yield return null;
		while (cattlesAnimators.GetCurrentAnimatorStateInfo(0).normalizedTime
			!= 0f)
			yield return null;
		cattlesRB.isKinematic = false;
		currAnimState = 0;
		cattlesAnimators.transform.localPosition = Vector3.zero;
		cattlesAnimators.transform.localRotation = Quaternion.identity;
		cattlesAnimators.SetInteger("animState", currAnimState);
		cattlesAnimators.Rebind();
		// Deactivating runs OnDisable, which restores the cached rigidbody pose and rebinds the
		// animator.
		gameObject.SetActive(false);
	}
}
