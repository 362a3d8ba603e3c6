/*
 * Animates two wiper arms and a windshield shader from inspector values every frame, in edit mode
 * as well as play mode. The shader property names are turned into integer IDs in Start and
 * OnEnable, and Update writes the wiper progress, speed and two trail opacities through a
 * MaterialPropertyBlock on the renderer. Trail opacities build up while the wiper is on and fall
 * straight to zero when it is off, and the player position is published to all shaders.
 */
using System;
using Raindrop.Machine;
using UnityEngine;

[ExecuteInEditMode]
public class WindshieldControllerSample : MonoBehaviour
{
	private void Start()
	{
		this.PropertyBlockInit();
	}

	private void OnEnable()
	{
		// Renderer and block are fetched or created only once, as OnEnable can run many times.
		if (this.mRenderer == null)
		{
			this.mRenderer = base.GetComponent<MeshRenderer>();
		}
		if (this.mMaterialPropertyBlock == null)
		{
			this.mMaterialPropertyBlock = new MaterialPropertyBlock();
		}
		this.mRenderer.SetPropertyBlock(this.mMaterialPropertyBlock);
		this.PropertyBlockInit();
	}

	private void PropertyBlockInit()
	{
		this.wiperProgressID = Shader.PropertyToID(WiperProgress);
		this.wiperTrailOpacityID = Shader.PropertyToID(WiperTrailOpacity);
		this.blurTrailOpacityID = Shader.PropertyToID(BlurTrailOpacity);
		this.wiperSpeedID = Shader.PropertyToID(WiperSpeed);
	}

	private void Update()
	{
		if (this.turnOnWiper)
		{
			// Each opacity climbs at its build-up speed and holds at its target: with speed 1 and
			// target 0.6 it reaches 0.6 after 0.6 seconds.
			this.currentWiperTrailOpacity = Mathf.Min(this.currentWiperTrailOpacity + this.wiperTrailBuildUpSpeed * Time.deltaTime, this.wiperTrailOpacity);
			this.currentBlurTrailOpacity = Mathf.Min(this.currentBlurTrailOpacity + this.blurTrailBuildUpSpeed * Time.deltaTime, this.blurTrailOpacity);
		}
		else
		{
			this.currentWiperTrailOpacity = 0f;
			this.currentBlurTrailOpacity = 0f;
		}
		// Rotation.x is the start yaw and .y the end yaw; progression 0.5 with (-40, 40) gives yaw
		// 0. The world rotation is replaced, so only yaw is kept.
		this.wiper1.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0f, this.wiper1Rotation.x, 0f), Quaternion.Euler(0f, this.wiper1Rotation.y, 0f), this.wiperProgression);
		this.wiper2.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0f, this.wiper2Rotation.x, 0f), Quaternion.Euler(0f, this.wiper2Rotation.y, 0f), this.wiperProgression);
		// Reading the renderer's block first keeps any other overrides it holds when the four
		// floats are written back.
		this.mRenderer.GetPropertyBlock(this.mMaterialPropertyBlock);
		this.mMaterialPropertyBlock.SetFloat(this.wiperProgressID, this.wiperProgression);
		this.mMaterialPropertyBlock.SetFloat(this.wiperSpeedID, this.wiperSpeed);
		this.mMaterialPropertyBlock.SetFloat(this.wiperTrailOpacityID, this.currentWiperTrailOpacity);
		this.mMaterialPropertyBlock.SetFloat(this.blurTrailOpacityID, this.currentBlurTrailOpacity);
		this.mRenderer.SetPropertyBlock(this.mMaterialPropertyBlock);
		// The static player position goes to a global shader vector each frame, for any shader
		// that reads that name.
		Shader.SetGlobalVector("_PlayerCharacterVector", RaindropControlCharacter.playerCharacterWorldPos);
	}

	public MeshRenderer mRenderer;

	private MaterialPropertyBlock mMaterialPropertyBlock;

	private const string WiperProgress = "_WiperProgress";

	private const string WiperTrailOpacity = "_WiperTrailOpacity";

	private const string BlurTrailOpacity = "_BlurTrailOpacity";

	private const string WiperSpeed = "_WiperSpeed";

	private int wiperProgressID;

	private int wiperTrailOpacityID;

	private int blurTrailOpacityID;

	private int wiperSpeedID;

	public GameObject wiper1;

	public Vector2 wiper1Rotation;

	public GameObject wiper2;

	public Vector2 wiper2Rotation;

	[Range(0f, 1f)]
	public float wiperProgression;

	[Range(0f, 1f)]
	public float wiperSpeed;

	public bool turnOnWiper;

	[Range(0f, 1f)]
	public float wiperTrailOpacity;

	[Range(0f, 1f)]
	public float blurTrailOpacity;

	private float currentWiperTrailOpacity;

	private float currentBlurTrailOpacity;

	/// <summary>
	/// Both build-up speeds are in opacity units per second.
	/// </summary>
	public float wiperTrailBuildUpSpeed = 1f;

	public float blurTrailBuildUpSpeed = 1f;
}
