/*
 * Leans the child named CarBody to suggest body roll from the rigidbody's velocity. A roll angle
 * follows sideways drift and a rock angle follows changes in speed, and each eases toward a
 * clamped target. Balance, set by SetProperties, softens both and lowers the ride height. Start
 * caches the body and its rest X and Y, and Update rewrites the body's rotation and position every
 * frame, so other writes to that transform do not last.
 */
using UnityEngine;

/// <summary>
/// 主要是用于对车身倾斜的处理
/// </summary>
public class CarBodyRoll : MonoBehaviour 
{
    /// <summary>
    /// 车身倾斜的最大值，单位是（度）
    /// </summary>
    public float maxCarRoll = 35; // 车身倾斜的最大值，单位是（度）

    /// <summary>
    /// 车身的晃动最大值
    /// </summary>
    public float maxCarRock = 10; //车身的晃动最大值

    /// <summary>
    /// 车身倾斜的速度量。这个参数决定你的车转弯有多灵活。
    /// </summary>
    public float carRollSpeed = 0.1f; //车身倾斜的速度量。这个参数决定你的车转弯有多灵活。

    /// <summary>
    /// 车身晃动的速度量。这个参数是晃动幅度对应汽车速度变化的比值。
    /// </summary>
    public float carRockSpeed = 0.2f; //车身晃动的速度量。这个参数是晃动幅度对应汽车速度变化的比值。

    Rigidbody thisCarRigidBody; //车身刚体
    Vector3 car2DVelocity;      //车在2维平面上的速度
    Vector3 car2DDirection;     //车在2位平面上的方向
    Transform thisCarBodyTrans; //车的transform
    public float thisCarBodyRoll;    //车身倾斜
    public float thisCarBodyRock;    //车的晃动
    float thisCarPrevSpeed;    //上一帧的车速度

    public float driftSpeedModifier = -0.033f; //速度改变的时候车身倾斜速度改变的基准幅度
    public float rockSpeedModifier = -15.0f;   //车速改变的时候车身晃动的基准幅度

    public float balance;   //载车的平衡量
    public float targetBodyRoll;    //车身倾斜最后要达到的目标度数
    public float targetBodyRock;    //车身晃动最后要达到的目标幅度
    public float drift;     //漂移值

    float rideHeight = 0.1f; // 车身高度

    float upgradedRideHeight = 0.1f;
    float defaultPosX;
    float defaultPosY;

	// Use this for initialization
	void Start () 
    {
        thisCarRigidBody = rigidbody;
        thisCarBodyTrans = thisCarRigidBody.transform.Find("CarBody").transform;
        thisCarBodyRoll = 0;
        thisCarBodyRock = 0;
        thisCarPrevSpeed = 0;

        //初始化z为0
        Vector3 tempPos = thisCarBodyTrans.localPosition;
        tempPos.z = 0;
        thisCarBodyTrans.localPosition = tempPos;
        defaultPosX = thisCarBodyTrans.localPosition.x;
        defaultPosY = thisCarBodyTrans.localPosition.y;
	}

    /// <summary>
    /// 当游戏开始时，根据载车的重量处理进行处理
    /// </summary>
    /// <param name="p_balance"></param>
    public void SetProperties(float p_balance)
    {
        this.balance = p_balance;

        // A heavier balance lowers the body: balance 2 gives 0.1 - 0.035 = 0.065. Any balance
        // above about 5.7 would go negative, so the height is floored at 0.
        upgradedRideHeight = rideHeight - 0.0175f * balance;
        if (upgradedRideHeight < 0)
        {
            upgradedRideHeight = 0;
        }
    }

    //处理车身的倾斜
    void UpdateBodyRoll(Vector3 carVelocity)
    {
        //计算速度方向与车鼻子之间的漂移量
        drift = Utils.GetSignedXZAngle(carVelocity, thisCarBodyTrans.right);

        //漂移状态下的车身倾斜的目标值，，(balance*0.5f+1)这个值是影响倾斜的幅度大小
        targetBodyRoll = drift * carVelocity.magnitude * driftSpeedModifier / (balance * 0.5f + 1);

        //防止钻入地下
        targetBodyRoll = Mathf.Clamp(targetBodyRoll, -maxCarRoll, maxCarRoll);

        //渐近赶上目标值
        thisCarBodyRoll = Mathf.Lerp(thisCarBodyRoll, targetBodyRoll, carRollSpeed);
    }

    //获取车轮的影响
    void UpdateBodyRock(Vector3 carVelocity)
    {
        // Accumulates the change in speed since the last frame. Speeding up by 1 with balance 2
        // adds 1 × -15 / 3 = -5, and the 0.9 decay leaves -4.5, so the rock fades while speed
        // stays steady.
        targetBodyRock += (carVelocity.magnitude - thisCarPrevSpeed) * rockSpeedModifier / (balance + 1);
        targetBodyRock *= 0.9f;

        //防止钻入地下
        targetBodyRock = Mathf.Clamp(targetBodyRock, -maxCarRock, maxCarRock);

        //渐近靠近
        thisCarBodyRock = Mathf.Lerp(thisCarBodyRock, targetBodyRock, carRockSpeed);
    }


	// Update is called once per frame
	void Update () {

        Vector3 carVelocity = thisCarRigidBody.velocity;
        // The roll target is drift × speed × -0.033 / (balance/2 + 1): drift 10, speed 20 and
        // balance 2 give -3.3 degrees. It is clamped to ±35 and approached by 10% per frame.
        UpdateBodyRoll( carVelocity );
        UpdateBodyRock( carVelocity );
        // Stored after UpdateBodyRock has read it, so the rock step sees the previous frame's
        // speed; storing it earlier would make the change always zero.
        thisCarPrevSpeed = carVelocity.magnitude;

        //设置车身偏转，这里留意一下Vector3的轴，可以知该方法之前先了解一下unity的坐标轴
        thisCarBodyTrans.localEulerAngles = new Vector3(thisCarBodyRoll, thisCarBodyRock, 0);
        // Z carries the ride height and replaces the zero written in Start; X and Y keep their
        // rest values.
        thisCarBodyTrans.localPosition = new Vector3(defaultPosX, defaultPosY, upgradedRideHeight);
    }
}
