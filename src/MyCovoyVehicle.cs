/*
 * Drives one convoy vehicle behind a connected truck along a looping list of waypoint positions,
 * using wheel colliders for steering, motor torque and braking. ActivateVehicle stores the route
 * and truck and starts two coroutines; it must run before FixedUpdate, which reads the truck's
 * transform and the route. Each physics step, FixedUpdate checks the distance to the truck and
 * casts three front rays. It then either brakes, or advances the waypoint, updates the
 * truck-follow state, steers and applies torque. A reversing check and an indicator blinker poll
 * every half second, and the trigger callbacks keep a count of nearby Traffic or Player colliders
 * that decides between stopping and swerving.
 */
using System.Collections;
using UnityEngine;
using PELLANOR.Common.Vehicles;

public class MyCovoyVehicle : MonoBehaviour
{
	[SerializeField] private Rigidbody vehicleRB;
	[SerializeField] private Transform vehicleT;
	//Wheels
	[SerializeField] private Vector3 centerOfMass;
	[SerializeField] private WheelCollider[] allWheelColls;
	[SerializeField] private Transform[] allVisualwheels;
	private Vector3 visualWheelsPos;
	private Quaternion visualWheelsRot;
	private int totalWheels;
	/// <summary>
	/// If the truck is farther away than 1.25 times this value, FixedUpdate cuts motor torque and
	/// holds a light brake instead of driving.
	/// </summary>
	[SerializeField] private float distanceToStartMove;
	private float maxSteeringAngle;
	[SerializeField] private float steeringSpeed;
	/// <summary>
	/// Distance to the current waypoint below which the next waypoint is taken; GetSafeTurningAngle
	/// also uses it as its radius term.
	/// </summary>
	[SerializeField] private float nextWayPointDistThreshold;
	//Power Values
	private float normalMotorTorque;
	private float maxMotorTorque;
	private float maxBrakeTorque;
	private float connTruckSpeed;
	private bool connTruckIsAhead;
	/// <summary>
	/// Steering angle applied in the previous step; ApplySteering lerps from it so the wheels turn
	/// gradually.
	/// </summary>
	private float reqdSteeringAngle;
	[SerializeField] private GameObject brakeLightsObj;
	[SerializeField] private GameObject IndicatorsObj;


	//Obstacle checking vars
	private bool avoidingObstacle;
	private bool stoppingForObstacle;
	[SerializeField] private Transform[] frontSensorsPoints;
	//0=Left side Sensor point, 1= MiddleSensor Point, 2 =Right side Sensor point
	private float[] frontSensorsAvoidSteerValues;
	//0=Left side Sensor sensor Avoid Steer value, 1= MiddleSensor sensor Avoid Steer value, 2 =Right side sensor Avoid Steer value
	[SerializeField] private float[] frontSensorsLength;
	//0=Left side Sensor sensor Length, 1= MiddleSensor sensor Length, 2 =Right side Sensor Length

	private float avoidObstacleSteerAngleValue;

	private int trafficLayer;
	private int playerLayer;

	private Vector3[] WayPointsPos;
	private int totalWayPoints;
	private Vehicle connTruckVCScript;
	private Transform connTruckT;
	private int NextPosIndex;
	private bool canMoveNow;
	private bool reversing;

	/// <summary>
	/// Number of Traffic or Player colliders currently inside this object's trigger. When all three
	/// sensors are blocked, the vehicle stops only while this is above zero.
	/// </summary>
	private int totalCollidingObjs;

	//A convoy placed in the level sets off with the truck and the looping route given here:
	[SerializeField] private Vehicle convoyTruckOnStart;
	[SerializeField] private Transform[] convoyRouteOnStart;

	/// <summary>
	/// For a convoy placed in the level, copies the route transforms' positions once and starts at
	/// waypoint 0; otherwise ActivateVehicle has to be called from elsewhere before the vehicle
	/// drives.
	/// </summary>
	void Start()
	{
		if (convoyTruckOnStart)
		{
			Vector3[] routePos = new Vector3[convoyRouteOnStart.Length];
			for (int i = 0; i < routePos.Length; i++)
			{
				routePos[i] = convoyRouteOnStart[i].position;
			}
			ActivateVehicle(convoyTruckOnStart, routePos, 0);
		}
	}

	public int GetNextPosIndex()
	{
		return NextPosIndex;
	}

	/// <summary>
	/// Stores the route and truck, copies steering and torque limits from the truck, resolves the
	/// layer indices used by the ray sensors and triggers, and starts both polling coroutines.
	/// nextWayPointPosIndex is the first waypoint driven to.
	/// </summary>
	public void ActivateVehicle(Vehicle ConnVehicle, Vector3[] routePos, int nextWayPointPosIndex)
	{

		WayPointsPos = routePos;
		NextPosIndex = nextWayPointPosIndex;
		totalWayPoints = routePos.Length;

		connTruckVCScript = ConnVehicle;
		connTruckT = connTruckVCScript.transform;

		vehicleRB.centerOfMass = centerOfMass;

		maxSteeringAngle = connTruckVCScript.GetSetMaxSteeringAngle();
		normalMotorTorque = connTruckVCScript.GetSetFrontMotorTorque();
		brakeLightsObj.SetActive(false);

		totalWheels = allWheelColls.Length;

		// Example: a truck front motor torque of 400 gives 600 max motor torque and 900 max brake
		// torque.
		maxMotorTorque = normalMotorTorque * 1.5f;
		maxBrakeTorque = maxMotorTorque * 1.5f;

		playerLayer = LayerMask.NameToLayer("Player");
		trafficLayer = LayerMask.NameToLayer("Traffic");
		canMoveNow = true;
		StartCoroutine(CheckReversing());
		StartCoroutine(OperateIndicatorsLights());
	}

	/// <summary>
	/// Stops both coroutines and disables the component, which also halts FixedUpdate; the lights
	/// are switched off here because the coroutine that would clear the indicators no longer runs.
	/// </summary>
	public void DeActivateVehicle()
	{
		StopAllCoroutines();
		canMoveNow = false;
		IndicatorsObj.SetActive(false);
		brakeLightsObj.SetActive(false);
		this.enabled = false;
	}

	/// <summary>
	/// Every 0.5 s, toggles the indicators while swerving around an obstacle, so they blink with a
	/// one-second period; they stay off while reversing or while the vehicle may not move.
	/// </summary>
	IEnumerator OperateIndicatorsLights()
	{
		bool indicators = false;
		WaitForSeconds waitTime = new WaitForSeconds(0.5f);
		while (true)
		{
			if (canMoveNow && !reversing)
			{
				if (avoidingObstacle)
				{
					indicators = !indicators;
					IndicatorsObj.SetActive(indicators);
				}
				else
				{
					IndicatorsObj.SetActive(false);
				}
			}
			else
			{
				IndicatorsObj.SetActive(false);
			}

			yield return waitTime;
		}
	}


	private void FixedUpdate()
	{
		// Too far from the truck: no motor torque, a brake torque of 3, and the steering is left
		// as it was.
		if (Vector3.Distance(connTruckT.position, vehicleT.position) > 1.25f * distanceToStartMove)
		{
			brakeLightsObj.SetActive(false);
			SetTorqueAndBrakes(3, 0);
			return;
		}
		Vector3 nextPoint = WayPointsPos[NextPosIndex];

		Vector3 relativeVector = vehicleT.InverseTransformPoint(nextPoint);
		float distToTargetpoint = relativeVector.magnitude;

		// Resets stoppingForObstacle and avoidingObstacle for this step before either is read.
		CheckObstaclesWithRaySensors();

		// CheckConnTruckPos runs before ApplyTorque because it sets the truck speed and canMoveNow
		// that ApplyTorque reads.
		if (stoppingForObstacle || Vector3.Distance(connTruckT.position, vehicleT.position) > 1.25f * distanceToStartMove)
		{
			brakeLightsObj.SetActive(true);
			SetTorqueAndBrakes(maxBrakeTorque, 0);

		}
		else
		{
			CheckNextWayPointPos(distToTargetpoint);
			CheckConnTruckPos();
			ApplySteering(relativeVector);
			ApplyTorque();
			brakeLightsObj.SetActive(false);
		}
	}

	private void ApplySteering(Vector3 RelativeVector)
	{
		float currentSpeed = vehicleRB.velocity.magnitude;
		float max_safe_steering_angle = maxSteeringAngle;

		// The steering limit is lowered toward GetSafeTurningAngle only while the truck is faster
		// than this vehicle. It never drops below 80 percent of the maximum, which is
		// maxSteeringAngle / 1.25.
		if (connTruckVCScript.GetSetTotalSpeed() > currentSpeed)
		{
			max_safe_steering_angle = GetSafeTurningAngle();
			max_safe_steering_angle = Mathf.Clamp(max_safe_steering_angle, maxSteeringAngle / 1.25f, maxSteeringAngle);
		}

		// A speed floor of 5 keeps the lerp factor below bounded; at higher speed the wheels turn
		// more slowly.
		currentSpeed = Mathf.Clamp(currentSpeed, 5f, 400);

		// x divided by the distance is the sine of the target's bearing, from -1 to 1, so a target
		// straight to the side asks for the full limit.
		float targetSteerAngle = (RelativeVector.x / RelativeVector.magnitude) * max_safe_steering_angle;

		// Example: steeringSpeed 50, speed 10 and a 0.02 s step give a factor of 0.1, closing a
		// tenth of the gap each step.
		float steerAngle = Mathf.Lerp(reqdSteeringAngle, targetSteerAngle, steeringSpeed / currentSpeed * Time.fixedDeltaTime);
		steerAngle = Mathf.Clamp(steerAngle, -max_safe_steering_angle, max_safe_steering_angle);

		// Swerving overrides the follow angle and is not limited by the safe angle.
		if (avoidingObstacle)
		{
			steerAngle = avoidObstacleSteerAngleValue;
		}
		for (int i = 0; i < totalWheels; i++)
		{
			if (allWheelColls[i].steerAngle != steerAngle)
			{
				allWheelColls[i].steerAngle = steerAngle;
			}
		}
		reqdSteeringAngle = steerAngle;
		ApplyVisualWheelsPosRot();

	}

	/// <summary>
	/// Example: a truck speed of 20 gives 20 × (√2 − 0.5) / 4.5 ≈ 4.06. With a threshold of 10,
	/// atan(16.5 / 78.1) ≈ 11.9°, which ApplySteering then raises to at least 80 percent of the
	/// maximum.
	/// </summary>
	private float GetSafeTurningAngle()
	{
		float reducedTurnAngle = maxSteeringAngle;
		float desiredSpeed = connTruckVCScript.GetSetTotalSpeed();
		float maxAllowedSpeedNew = desiredSpeed * (Mathf.Sqrt(2) - 0.5f) / 4.5f;

		reducedTurnAngle = Mathf.Atan((maxAllowedSpeedNew * maxAllowedSpeedNew) / (nextWayPointDistThreshold * 7.81f)) * Mathf.Rad2Deg;

		return reducedTurnAngle;
	}

	private void ApplyTorque()
	{
		float targetTorquePow = normalMotorTorque;
		float targetBrakePow = 0;

		if (canMoveNow)
		{
			// Motor torque follows the truck's speed scaled by 1.25, not normalMotorTorque, so a
			// stopped truck gives zero drive.
			targetTorquePow = connTruckSpeed * 1.25f;
		}
		else
		{
			targetTorquePow = 0;
			targetBrakePow = maxBrakeTorque;
		}
		SetTorqueAndBrakes(targetBrakePow, targetTorquePow);
	}

	private void SetTorqueAndBrakes(float reqdBrakePow, float reqdTorquePow)
	{
		for (int i = 0; i < totalWheels; i++)
		{
			allWheelColls[i].brakeTorque = reqdBrakePow;
			allWheelColls[i].motorTorque = reqdTorquePow;
		}

	}

	/// <summary>
	/// Copies each wheel collider's simulated pose onto the visual wheel with the same index, so
	/// both arrays must line up and allVisualwheels needs at least as many entries.
	/// </summary>
	private void ApplyVisualWheelsPosRot()
	{
		for (int i = 0; i < totalWheels; i++)
		{
			allWheelColls[i].GetWorldPose(out visualWheelsPos, out visualWheelsRot);

			allVisualwheels[i].transform.SetPositionAndRotation(visualWheelsPos, visualWheelsRot);
		}
	}

	/// <summary>
	/// Example: with 4 waypoints, reaching index 3 wraps to 0, so the route loops.
	/// </summary>
	private void CheckNextWayPointPos(float distToTargetpoint)
	{
		if (distToTargetpoint < nextWayPointDistThreshold)
		{
			NextPosIndex++;
			if (NextPosIndex >= totalWayPoints)
			{
				NextPosIndex = 0;
			}
		}

	}

	private void CheckObstaclesWithRaySensors()
	{
		avoidingObstacle = false;
		stoppingForObstacle = false;

		bool leftMostH, middleH, rightMostH;

		leftMostH = CheckIfHitSomeThing(0);
		middleH = CheckIfHitSomeThing(1);
		rightMostH = CheckIfHitSomeThing(2);

		if (!leftMostH && !middleH && !rightMostH)
		{
			return;
		}

		// Middle blocked: stop only when all three rays hit and something is inside the trigger.
		// Otherwise swerve at full lock, taking the sign from this object's forward x in
		// vehicleT's local space; Mathf.Sign gives 1 for zero.
		if (middleH)
		{
			if (leftMostH && rightMostH)
			{
				if (totalCollidingObjs > 0)
				{
					stoppingForObstacle = true;
				}
				else
				{
					avoidingObstacle = true;
					avoidObstacleSteerAngleValue = maxSteeringAngle * Mathf.Sign(-(vehicleT.InverseTransformDirection(transform.forward).x));
				}
			}
			else
			{
				avoidingObstacle = true;
				avoidObstacleSteerAngleValue = maxSteeringAngle * Mathf.Sign(-(vehicleT.InverseTransformDirection(transform.forward).x));
			}
		}
		else
		{
			// Side-only hits steer away at full lock: a left hit steers positive and a right hit
			// negative. A left hit wins when both sides hit.
			if (leftMostH)
			{
				avoidingObstacle = true;
				avoidObstacleSteerAngleValue = maxSteeringAngle;
			}
			else if (rightMostH)
			{
				avoidingObstacle = true;
				avoidObstacleSteerAngleValue = maxSteeringAngle * -1;
			}
		}
	}

	/// <summary>
	/// Physics.Raycast reports only the nearest collider. An object on another layer in front
	/// therefore hides a Traffic or Player object behind it, and the sensor reports clear.
	/// </summary>
	private bool CheckIfHitSomeThing(int sensorIndex)
	{
		RaycastHit hit;
		if (Physics.Raycast(frontSensorsPoints[sensorIndex].position, frontSensorsPoints[sensorIndex].forward, out hit, frontSensorsLength[sensorIndex]))
		{
			if (hit.collider.gameObject.layer != trafficLayer && hit.collider.gameObject.layer != playerLayer)
			{
				return false;
			}
			return true;
		}
		return false;
	}

	private void CheckConnTruckPos()
	{
		connTruckSpeed = connTruckVCScript.GetSetTotalSpeed();

		// The truck counts as ahead only when it is at least 5.2 units forward along this
		// vehicle's local z. Anywhere else, including alongside, clears canMoveNow so ApplyTorque
		// brakes fully.
		connTruckIsAhead = (vehicleT.InverseTransformPoint(connTruckT.position).z >= 5.2f);

		//Stop vehicle if Conntruck is behind
		if (connTruckIsAhead)
		{
			if (!canMoveNow)
			{
				canMoveNow = true;
			}
		}
		else
		{
			canMoveNow = false;
		}
	}

	private void AvoidMiddleSensorObstacle(Vector3 obstacleFacingDir)
	{
		Vector3 forwardDir = vehicleT.InverseTransformDirection(transform.forward);

		if (forwardDir.x > 0 && obstacleFacingDir.x > 0)
		{
			avoidObstacleSteerAngleValue = maxSteeringAngle * -1;
		}
		else if (forwardDir.x < 0 && obstacleFacingDir.x < 0)
		{
			avoidObstacleSteerAngleValue = maxSteeringAngle;
		}
		else
		{
			avoidObstacleSteerAngleValue = maxSteeringAngle * -Mathf.Sign(vehicleT.InverseTransformDirection(transform.right).x);
		}
	}

	/// <summary>
	/// Every 0.5 s, expresses the displacement since the last sample in local space. Moving more
	/// than 0.1 units backward in that half second marks the vehicle as reversing, which keeps the
	/// indicators off.
	/// </summary>
	IEnumerator CheckReversing()
	{
		reversing = false;
		WaitForSeconds waitTime = new WaitForSeconds(0.5f);
		Vector3 lastPosition = vehicleT.position;

		while (true)
		{
			Vector3 goingDir = vehicleT.InverseTransformDirection(vehicleT.position - lastPosition);

			if (goingDir.z < -0.1f)
			{
				reversing = true;
			}
			else
			{
				reversing = false;
			}

			lastPosition = vehicleT.position;
			yield return waitTime;
		}

	}

	/// <summary>
	/// Only Traffic or Player colliders are counted; OnTriggerExit undoes each count.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == trafficLayer || other.gameObject.layer == playerLayer)
		{
			totalCollidingObjs += 1;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == trafficLayer || other.gameObject.layer == playerLayer)
		{
			totalCollidingObjs -= 1;
		}
	}

}
