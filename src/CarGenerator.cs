/*
 * Dresses a generic car rig with a specific model and its settings. InitialiseCarMeshes copies
 * meshes and scales from the source model's children onto this rig's filters, including an
 * optional collider mesh. InitialiseCarMataData applies the engine sound, friction, beam and wheel
 * positions from a CarPrefabData. Each method calls its callback at the very end, so a failed
 * lookup throws before the callback runs.
 */
using System;
using UnityEngine;

/// <summary>
/// 加载车辆
/// 相当于是管理一辆车的所有部件，
/// 车的轮子等
/// 车的灯光
/// </summary>
public class CarGenerator : MonoBehaviour
{
    public CarBaseLogic carBaseLogic;                       //车核心逻辑
    public CarCollisionEffectHandler collisionEffectHandler;//车碰撞效果
	public AudioSource engineAudio;                         //引擎音效
	public MeshCollider physicMaterial;                     //碰撞体
	public Transform beamLeft;
	public Transform beamRight;				
	public Transform steerPivotLeft;						//转向左
	public Transform steerPivotRight;                       //转向右
	public Transform wheelReerLeft;                         //后轮，左边
	public Transform wheelReerRight;
	public MeshFilter body;									//车身
	public MeshFilter frontLeftwheel;						//左前轮
	public MeshFilter frontRightwheel;
	public MeshFilter rearLeftwheel;
	public MeshFilter rearRightwheel;


	/// <summary>
	/// Written onto the collider's material whenever metadata is applied, which resets all four
	/// friction settings to 1.
	/// </summary>
	float startStaticFriction1 = 1.0f;
	float startStaticFriction2 = 1.0f;
	
	float startDynamicFriction1 = 1.0f;
	float startDynamicFriction2 = 1.0f;

    /// <summary>
    /// 初始化车可以变化的部件
    /// </summary>
    /// <param name="meshTransform"></param>
    /// <param name="OnComplete"></param>
    public void InitialiseCarMeshes(Transform meshTransform, Action OnComplete)
    {
        //车身部分
        Transform _bodyTransform = meshTransform.Find("Body");

        // Accepts either capitalisation of the body child; the model must contain one of them.
        if (_bodyTransform == null)
            _bodyTransform = meshTransform.Find("body");

        //车身网格
        Mesh _bodyMesh = _bodyTransform.GetComponent<MeshFilter>().mesh;

        //前轮
        Mesh _frontWheelMesh = meshTransform.Find("FrontWheel").GetComponent<MeshFilter>().mesh;

        //尾轮
        Mesh _rearWheelMesh = meshTransform.Find("RearWheel").GetComponent<MeshFilter>().mesh;

        //设置车身
		this.body.mesh = _bodyMesh;
        this.body.transform.localScale = _bodyTransform.transform.localScale;

        //设置前轮车
		this.frontLeftwheel.mesh = _frontWheelMesh;
		// Both front filters share the one FrontWheel mesh, and both steering pivots take its
		// scale, so the left and right wheels match.
		this.frontRightwheel.mesh = _frontWheelMesh;
        this.steerPivotLeft.localScale = meshTransform.Find("FrontWheel").transform.localScale;
        this.steerPivotRight.localScale = meshTransform.Find("FrontWheel").transform.localScale;

        //设置尾轮
		this.rearLeftwheel.mesh = _rearWheelMesh;
		this.rearRightwheel.mesh = _rearWheelMesh;
        this.wheelReerLeft.localScale = meshTransform.Find("RearWheel").transform.localScale;
        this.wheelReerRight.localScale = meshTransform.Find("RearWheel").transform.localScale;

        //设置车碰撞体
		Transform _carColliderTransform = meshTransform.Find("CarCollider");
		// The collider child is optional; without it, the MeshCollider keeps the mesh it already
		// had.
		if (_carColliderTransform)
		{
			//网格
            Mesh _carColliderMesh = _carColliderTransform.GetComponent<MeshFilter>().mesh;
			GetComponent<MeshCollider>().sharedMesh = _carColliderMesh;		
		}

		OnComplete();
    }

    /// <summary>
    /// 初始化车的元数据
    /// </summary>
    /// <param name="data"></param>
    /// <param name="OnComplete"></param>
	public void InitialiseCarMataData(CarPrefabData data, Action OnComplete)
	{
		// The engine sound enum value is used as an index into engineSounds, so every enum value
		// needs a clip at that position.
		GameSettings _instance = GameSettings.instance;

		//设置引擎的音效
		engineAudio.audio.clip = _instance.engineSounds[((int)data.engineSound)];

		//设置碰撞体
		physicMaterial.material = _instance.carPhysic;
		physicMaterial.material.staticFriction = startStaticFriction1;
		physicMaterial.material.staticFriction2 = startStaticFriction2;
		physicMaterial.material.dynamicFriction = startDynamicFriction1;
		physicMaterial.material.dynamicFriction2 = startDynamicFriction2;

		// Only beamLeft is checked for null, so a rig that assigns beamLeft must also assign
		// beamRight.
		if (beamLeft != null)
		{
            //横梁的位置
			beamLeft.localPosition = data.beamLeft;
			beamRight.localPosition = data.beamRight;
		}

		// For sleigh only - hide the wheels
		if (data.carName == "Sleigh")
		{
			// The front renderers are on named children of the steering pivots, while the rear
			// renderers are on the wheel transforms themselves. The hidden wheels still get the
			// positions set below.
			steerPivotLeft.Find("WheelFrontLeft").gameObject.renderer.enabled = false;
			steerPivotRight.Find("WheelFrontRight").gameObject.renderer.enabled = false;
			wheelReerLeft.gameObject.renderer.enabled = false;
			wheelReerRight.gameObject.renderer.enabled = false;
		}

		//轮子的位置
		steerPivotLeft.localPosition = data.steerPivotLeft;
		steerPivotRight.localPosition = data.steerPivotRight;
		wheelReerLeft.localPosition = data.wheelReerLeft;
		wheelReerRight.localPosition = data.wheelReerRight;

		OnComplete();
	}
}
