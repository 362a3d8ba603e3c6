/*
 * Drives a train's Rigidbody toward targetPos, speeding up linearly from zero, and starts each
 * time the object is enabled. Entering a "Control" trigger, or a "StopCollider" whose
 * StopVehicleTwo names this train, swaps the movement coroutine for a braking one. Leaving the
 * last matching stop collider starts movement again from zero speed. One coroutine handle is
 * shared, and each switch stops the running coroutine first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyTrainScript : MonoBehaviour
{
    [SerializeField]
    Transform thisTrainT;
    [SerializeField]
    Rigidbody thisTrainRB;

    [SerializeField]
    AudioSource MovingSound, emergencyBrakeSound;

    [HideInInspector]
    public Vector3 targetPos;
    [SerializeField]
    float selectedSpeed;
    /// <summary>
    /// Shared between moving and braking so braking starts from the speed reached.
    /// </summary>
    float currSpeed;
    Coroutine myMoveTrainCoroutine;
    [SerializeField]
    float PickUpSpeedTime;
    [SerializeField]
    float emergencyStopTime;
    /// <summary>
    /// Number of matching stop colliders the train is inside; movement resumes only when it falls
    /// to zero or below.
    /// </summary>
    int somethingInFrontCount = 0;

    void Update()
    {
    }

    void OnEnable()
    {
        MovingSound.Stop();
        myMoveTrainCoroutine = StartCoroutine(MoveTheTrain());
    }

    void OnDisable()
    {
        MovingSound.Stop();
    }

    IEnumerator MoveTheTrain()
    {
        MovingSound.Play();
        // Reset on every start, so a train that stopped accelerates from zero again.
        float progress = 0;
        while (thisTrainT.position != targetPos)
        {
            // Speed rises linearly, then holds at selectedSpeed. For example, selectedSpeed 20 and
            // PickUpSpeedTime 4 give 10 after 2 s.
            progress += Time.deltaTime / PickUpSpeedTime;
            currSpeed = Mathf.Lerp(0f, selectedSpeed, progress);
            // MoveTowards never passes targetPos, and it lands exactly on it, which ends the
            // loop's equality test.
            thisTrainRB.MovePosition(Vector3.MoveTowards(thisTrainT.position, targetPos, Time.deltaTime * currSpeed));
            yield return null;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // A control trigger brakes the train whatever the count.
        if (other.tag == "Control")
        {
            if (myMoveTrainCoroutine != null)
            {
                StopCoroutine(myMoveTrainCoroutine);
            }
            myMoveTrainCoroutine = StartCoroutine(StopTheTrain());
        }
        else if (other.tag == "StopCollider")
        {
            // Stop colliders that name another vehicle are ignored.
            if (other.GetComponent<StopVehicleTwo>().vehicleToStop == gameObject)
            {
                somethingInFrontCount += 1;
                if (myMoveTrainCoroutine != null)
                {
                    StopCoroutine(myMoveTrainCoroutine);
                }
                myMoveTrainCoroutine = StartCoroutine(StopTheTrain());
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "StopCollider")
        {
            if (other.GetComponent<StopVehicleTwo>().vehicleToStop == gameObject)
            {
                somethingInFrontCount -= 1;
                if (somethingInFrontCount <= 0)
                {
                    if (myMoveTrainCoroutine != null)
                    {
                        StopCoroutine(myMoveTrainCoroutine);
                    }
                    myMoveTrainCoroutine = StartCoroutine(MoveTheTrain());
                }
            }
        }
    }

    IEnumerator StopTheTrain()
    {
        MovingSound.Stop();
        float progress = 0;
        // For example, a speed of 20 and an emergencyStopTime of 2 give 10 after 1 s; at speed 0
        // nothing happens and no brake sound plays.
        float startSpeed = currSpeed;
        if (startSpeed > 0)
        {
            while (progress < 1)
            {
                progress += Time.deltaTime / emergencyStopTime;
                currSpeed = Mathf.Lerp(startSpeed, 0f, progress);
                // The train keeps moving toward its target while it slows.
                thisTrainRB.MovePosition(Vector3.MoveTowards(thisTrainT.position, targetPos, Time.deltaTime * currSpeed));
                yield return null;
            }
            MovingSound.Stop();
            emergencyBrakeSound.Play();
        }
    }
}
