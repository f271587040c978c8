/*
 * Simulates one race car. It reads the car's stats from the race data and adds crew bonuses, then
 * on every physics step turns controller output into Rigidbody forces, yaw, nitro use and friction
 * changes. Awake and Start gather references and effect prefabs. After the car id is set,
 * initialiseCarData loads the stats and attaches a user or AI controller; driving input is applied
 * only while ready is true. Update handles sound, particles, shadow, ground probing and roll
 * recovery, and FixedUpdate handles speed, controls, auto-acceleration and crash detection.
 * Terrain setters swap dust, skid sound and friction, and the collision callbacks keep a contact
 * count that lowers grip while cars touch.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;
using MTCryptDataType;

public class CarBaseLogic : MonoBehaviour
{
    /// <summary>
    /// Stays -1 until SetCarId runs. Id 0 is treated as the local player in initialiseCarData and
    /// SetProperties, and the id also indexes raceCarData, startPosition and the
    /// "MPNameText"/"ShadowPlane" object names.
    /// </summary>
    [HideInInspector] public int carId = -1;
    [HideInInspector] public Rigidbody rigidBody;
    [HideInInspector] public Transform carTrans;
    [HideInInspector] public GameObject carObj;
    [HideInInspector] public int carSkin;
    /// <summary>
    /// Awake only fills this from the current position when it is still zero, so a value set
    /// earlier is kept.
    /// </summary>
    [HideInInspector] public Vector3 carPreviousPos = Vector3.zero;

    [HideInInspector] public GameObject carControllerGO;
    [HideInInspector] public CarControllerLogic carControllerLogic;
    /// <summary>
    /// In auto-drive the user's controller is parked here by AttachAIController, so its nitro and
    /// brake inputs still count in UpdateControls while the AI steers.
    /// </summary>
    [HideInInspector] public CarControllerLogic sub_carControllerLogic; //AI Car control

    /// <summary>
    /// Set to 2.7 in SetProperties and multiplied into every engine, nitro and auto-accelerator
    /// force; while it is zero, UpdateControls applies no engine or nitro force and burns no nitro.
    /// </summary>
    [HideInInspector] public float carMassMultiplier;
    float carSteerSpeed;
    public float CarSteerSpeed { get { return carSteerSpeed; } set { carSteerSpeed = value; } }

    /// <summary>
    /// Engine force per speed band; GetPartAcceleration picks P1 at or below carMaxSpeedP1, P2 at
    /// or below carMaxSpeedP2, otherwise P3.
    /// </summary>
    [HideInInspector] public float carAccelerationP1;
    [HideInInspector] public float carAccelerationP2;
    [HideInInspector] public float carAccelerationP3;

    /// <summary>
    /// Recomputed each FixedUpdate as the Rigidbody velocity magnitude; it drives sound pitch,
    /// particle rates, grip bands and speed limits.
    /// </summary>
    public float carCurrentSpeed;
    /// <summary>
    /// Seconds the car may go without a ground hit before CheckForRoll respawns it;
    /// initialiseCarData overwrites this with 6.
    /// </summary>
    [HideInInspector] public float maximumRollTime = 5f;
    /// <summary>
    /// Grace time after touching ground before HasCrashed may flag a crash; initialiseCarData
    /// replaces it with the CarShader value.
    /// </summary>
    [HideInInspector] public float maximumCrashTime = 2.5f;
    [HideInInspector] public bool carGrounded = true;
    /// <summary>
    /// Upper speed limits of the three bands. P3 is the engine's top speed; terrain penalties may
    /// lower it for the local player, and nitro may push past it by nitroSpeed.
    /// </summary>
    [HideInInspector] public float carMaxSpeedP1;
    [HideInInspector] public float carMaxSpeedP2;
    [HideInInspector] public float carMaxSpeedP3;
    /// <summary>
    /// Grip currently applied to the collider; for AI cars UpdateGrip stores it already scaled by
    /// raceCarData.steer / 450.
    /// </summary>
    float carGrip;
    [HideInInspector] public float carGripP1;
    [HideInInspector] public float carGripP2;
    [HideInInspector] public float carGripP3;

    /// <summary>
    /// Remaining nitro, kept in an MTFloat whose random key and error handler are set in
    /// SetProperties; reads go through _PlainValue and writes through _Value.
    /// </summary>
    public MTFloat nitroVol = new MTFloat(0f);
    /// <summary>
    /// Ceiling for recharging; SetProperties sets it only for the local player or when a mechanic
    /// crew entry is found.
    /// </summary>
    public float nitroMaxVol;
    /// <summary>
    /// Baseline per-step cost, restored by AdjustNitroConsumption when the team skill period ends.
    /// </summary>
    float initNitroConsumption = 0.003f;
    public float nitroConsumption = 0.003f;
    /// <summary>
    /// Overwritten with the sound volume when a fade-out starts, so the nitro sound fades at a rate
    /// matching its volume.
    /// </summary>
    public float nitroVolumeFadeOut = 0.01f;
    /// <summary>
    /// True only while grounded, not resetting and with nitro left; UpdateControls recomputes it
    /// each step.
    /// </summary>
    [HideInInspector] public bool nitroPossible;

    [HideInInspector] public int racePosition;
    [HideInInspector] public int raceLap;
    [HideInInspector] public int raceLastCheckpoint;
    [HideInInspector] public Transform respawnPoint;
    [HideInInspector] public bool ready;

    /// <summary>
    /// Steering pivot angle at full lock; TurnWheels multiplies it by the steering input.
    /// </summary>
    [HideInInspector] public float frontTyresMaxSteer = 55f;
    [HideInInspector] public float[] frontTyresResetAngle;

    [HideInInspector] public float control_Steering;

    [HideInInspector] public bool isLocalPlayer = false;
    [HideInInspector] public bool isGhostPlayer = false;
    [HideInInspector] public bool controlFireNitro = false;
    float nozLeft = 0;
    /// <summary>
    /// Nitro force, recharge per step and extra top speed, taken from raceCarData and raised by
    /// mechanic bonuses in SetProperties.
    /// </summary>
    float nitrousPower;
    private float nitroCharge;
    float nitroSpeed;
    /// <summary>
    /// Magnitude of the negative force used while a slow-down is active.
    /// </summary>
    private float brakePower = 0.1f;
    private bool nitroActivated;
    [HideInInspector] public Transform carShadow;

    /// <summary>
    /// currentTerrainType selects dust, skid sound and friction; baseTerrainType is the track's
    /// default that RevertTerrainType returns to; inTerrainPenaltyArea makes off-road terrain also
    /// cut top speed.
    /// </summary>
    TerrainType currentTerrainType = TerrainType.Asphalt;
    TerrainType baseTerrainType;
    bool inTerrainPenaltyArea = false;

    // COMPONENT REFERENCES
    public Transform[] carTyres;
    public Transform[] carSteeringPivot;
    public AudioSource carAudio;
    public AudioSource carAudio_Skidding;
    public AudioSource asNitroFire;
    public AudioSource asNitroEmpty;
    /// <summary>
    /// Scale factors for engine volume and skid volume, and the pitch range the engine sound maps
    /// speed into.
    /// </summary>
    float carEngineSoundModifier = 0.4f;
    float skidSoundModifier = 0.5f;
    float carAudioMinPitch = 0.5f;
    float carAudioMaxPitch = 2f;
    public CarBodyRoll carBodyRoll;
    public Transform dustEmitSource;

    /// <summary>
    /// Time.time deadlines: noGroundTime for roll reset and noCrashTime for crash detection; both
    /// are pushed forward on each ground hit and each reset.
    /// </summary>
    float noCrashTime = 0;
    float noGroundTime = 0;
    bool isResetting;
    bool crashed;
    int groundLayerMask = 65536;
    /// <summary>
    /// Length of the downward probe cast from the first tyre in DetectGround.
    /// </summary>
    float kMaxRayCastDistance = 0.8f;
    bool isSkidding;

    public AudioClip[] terrainSkidSound;
    float wheelRotation;
    /// <summary>
    /// Friction values staged by SetProperties and written to the collider material in SetReady,
    /// adjusted there for rain and terrain.
    /// </summary>
    float readyToStaticFriction1;
    float readyToStaticFriction2;
    float readyToDynamicFriction1;
    float readyToDynamicFriction2;

    GUIText txtName;
    /// <summary>
    /// Latched when nitro pushes speed beyond carMaxSpeedP3 + nitroSpeed; while set, the next
    /// qualifying step only clears it and adds no engine force.
    /// </summary>
    bool speedOverMax;
    Transform trName;
    GameUIHandler gameUIHandler = null;
    private Renderer refCarBodyRenderer;
    bool controlledByAI = false;
    public Transform dustEmitterTransform;

    /// <summary>
    /// Fractional emit accumulators: each frame adds a rate, and one particle is emitted per whole
    /// unit.
    /// </summary>
    private float dustEmitCount = 0;
    private float skidEmitCount = 0;

    public ParticleEmitter[] particleEmitterHolder = null;
    public ParticleEmitter dustEmitter = null;
    public ParticleEmitter skidMarkEmitter = null;
    public ParticleEmitter nitroBurstEmitter = null;
    public ParticleSystem rainSandDustEmitterLeft = null;
    public ParticleSystem rainSandDustEmitterRight = null;
    public ParticleEmitter rainAsphaltDustEmitter = null;
    public Transform skidMarkEmitterTransform = null;
    public Transform nitroBurstEmitterTransform = null;
    private BaseGameLogic baseGameLogic = null;
    private Camera refMainCamera = null;
    /// <summary>
    /// Solver iteration counts from the race data, defaulting to 4 when the data gives zero or
    /// less.
    /// </summary>
    int minIterations = 0;
    int maxIterations = 0;
    bool slowHardware = false;
    /// <summary>
    /// Toggled every dust emit on slow hardware, so dust emits on every other call.
    /// </summary>
    private bool emitFrame = true;
    /// <summary>
    /// Counts calls so DetectGround casts its ray only on every fourth call.
    /// </summary>
    int detectGroundFrequency = 0;
    string driverName;
    Font fMpNameFont;
    /// <summary>
    /// Speed limit requested by SlowDownSpeed; isSlowDown stays true until FixedUpdate sees speed
    /// at or below it.
    /// </summary>
    private float slowDownSpeed = 0;
    private bool isSlowDown;

    private float toConsumeAiNitro = 0;     // Amount to consume from AI cars' nitro remaining
    RaceData raceData;
    RaceCarData raceCarData;
    /// <summary>
    /// Ensure the team skill discount is applied once and removed once per race.
    /// </summary>
    private bool teamSkillStart = false;
    private bool teamSkillEnd = false;
    MotionBlur mBlur;
    /// <summary>
    /// Set while nitro is released, so the next press restarts the fire sound from the beginning of
    /// its logic.
    /// </summary>
    bool nitroKeyUp = false;

    /// <summary>
    /// Auto-accelerator state from SetAutoAccelerator: force per step, seconds left and push
    /// direction.
    /// </summary>
    float accel;
    float accelRemainTime;
    Vector3 direction = Vector3.zero;
    /// <summary>
    /// Driver top-speed bonus, kept so terrain changes can rebuild carMaxSpeedP3 from the base
    /// speed.
    /// </summary>
    float driverSpeed3;


    // asNitroFire 별도 관리
    private bool asNitroFired;
    /// <summary>
    /// Number of Car-tagged colliders currently touching; above zero, UpdateGrip forces low grip.
    /// </summary>
    private int cntCrash;
    /// <summary>
    /// True while the nitro sound is fading after release, so the fade rate is captured only once.
    /// </summary>
    private bool asNitroFadeOuting;

    /// <summary>
    /// Caches components and a fresh empty respawn transform before other scripts call in.
    /// </summary>
    void Awake()
    {
        isSlowDown = false;

        gameObject.tag = "Car";
        rigidBody = transform.rigidbody;
        carTrans = transform;
        carObj = gameObject;
        // Expects a child named "CarBody" with a Renderer; UpdateShadow checks its visibility.
        refCarBodyRenderer = transform.Find("CarBody").gameObject.GetComponent<Renderer>();
        // A new empty GameObject serves as the respawn marker; SetRespawnPoint copies track points
        // into it instead of holding a reference to them.
        respawnPoint = new GameObject().transform;
        carCurrentSpeed = 0;

        // Physics.gravity is global, so every car instance writes the same value for the whole
        // scene.
        Physics.gravity = new Vector3(0f, -12.5f, 0f);
        carId = -1;

        if (carPreviousPos == Vector3.zero)
            carPreviousPos = gameObject.transform.position;

        fMpNameFont = GameSettings.instance.defaultFont;
    }

    /// <summary>
    /// Looks up scene objects by name and creates per-car effect children; the lookups fail if
    /// "Main Camera", "GameLogic" or "Hud/HUD_UI" are absent.
    /// </summary>
    void Start()
    {
        refMainCamera = GameObject.Find("Main Camera").camera;
        baseGameLogic = GameObject.Find("GameLogic").GetComponent<BaseGameLogic>();
        gameUIHandler = GameObject.Find("Hud/HUD_UI").GetComponent<GameUIHandler>();

        // Seven slots, indexed by the TerrainType value cast to int in SetTerrainType and
        // RevertTerrainType, so terrain values must fall in 0 to 6.
        int tmpLength = 7;
        particleEmitterHolder = new ParticleEmitter[tmpLength];
        terrainSkidSound = new AudioClip[tmpLength];

        for (int i = 0; i < tmpLength; ++i)
        {
            particleEmitterHolder[i] = GameSettings.instance.dustEmitters[i];
            terrainSkidSound[i] = GameSettings.instance.skidSounds[i];
        }

        nitroBurstEmitter = GameSettings.instance.nitroBurstEmitter;
        skidMarkEmitter = GameSettings.instance.skidMarkEmitter;

        // The rain asphalt emitter is instanced per car; the nitro and skid emitters are shared
        // from GameSettings and moved to this car before each emit.
        rainAsphaltDustEmitter = NGUITools.AddChild(gameObject, GameSettings.instance.rainAsphaltDustEmitter.gameObject).GetComponent<ParticleEmitter>();
        nitroBurstEmitterTransform = nitroBurstEmitter.transform;
        skidMarkEmitterTransform = skidMarkEmitter.transform;

        int tmpTrackNo = RaceManager.instance.raceData.trackNo;

        // Tracks 905 and 906 get their own rain sand prefab on the rear tyres (indices 2 and 3);
        // all other tracks use the default.
        if (tmpTrackNo == 905)
        {
            rainSandDustEmitterLeft = NGUITools.AddChild(carTyres[2].gameObject, GameSettings.instance.rainSand905).GetComponent<ParticleSystem>();
            rainSandDustEmitterRight = NGUITools.AddChild(carTyres[3].gameObject, GameSettings.instance.rainSand905).GetComponent<ParticleSystem>();
        }
        else if (tmpTrackNo == 906)
        { 
            rainSandDustEmitterLeft = NGUITools.AddChild(carTyres[2].gameObject, GameSettings.instance.rainSand906).GetComponent<ParticleSystem>();
            rainSandDustEmitterRight = NGUITools.AddChild(carTyres[3].gameObject, GameSettings.instance.rainSand906).GetComponent<ParticleSystem>();
        }
        else
        { 
            rainSandDustEmitterLeft = NGUITools.AddChild(carTyres[2].gameObject, GameSettings.instance.rainSand).GetComponent<ParticleSystem>();
            rainSandDustEmitterRight = NGUITools.AddChild(carTyres[3].gameObject, GameSettings.instance.rainSand).GetComponent<ParticleSystem>();
        }

        // Electronic terrain adds trail renderers to both rear tyres.
        if (baseGameLogic.baseTerrainType == TerrainType.Electronic)
        {
            NGUITools.AddChild(carTyres[2].gameObject, GameSettings.instance.prefTrailRenderer);
            NGUITools.AddChild(carTyres[3].gameObject, GameSettings.instance.prefTrailRenderer);
        }
    }

    /// <summary>
    /// Only starts a slow-down when the car is above the limit; e.g. limit 20 at speed 25 sets
    /// isSlowDown, and FixedUpdate clears it once speed falls to 20 or below.
    /// </summary>
    public void SlowDownSpeed(float limit)
    {
        if (carCurrentSpeed > limit)
        {
            slowDownSpeed = limit;
            isSlowDown = true;
        }
    }

    // Everything that needs to update every frame goes here
    void Update()
    {
        // Particles wait for ready; the other effects run from spawn on.
        if (ready)
            UpdateParticleEffects();

        updateEngineSound();

        // Roll checks are skipped during a reset so the reset coroutine is not restarted.
        if (!isResetting)
            CheckForRoll();

        UpdateShadow();
        DetectGround();
    }

    /// <summary>
    /// Fades the ghost car in by raising the body alpha 0.02 every 0.08 s until it reaches 0.43,
    /// copying the same color to the four wheels; from alpha 0 that takes 22 steps, about 1.76 s.
    /// </summary>
    IEnumerator TweenGhostShaderAlpha()
    {
        while (true)
        {
            // The body and its material are looked up again on every pass through the loop.
            Transform trBody = transform.Find("CarBody");
            
            if (trBody.renderer.material.GetColor("_Color").a < 0.43f)
            {
                Color matColor = trBody.renderer.material.GetColor("_Color");
                matColor.a += 0.02f;
                trBody.renderer.material.SetColor("_Color", matColor);

                // CarBody와 hnd ~ 휠 연결해주기.
                CarGenerator carGenerator = GetComponent<CarGenerator>();

                // Wheels 0 and 1 sit under the CarGenerator steering pivots and 2 and 3 are its
                // rear wheel references; a missing wheel would throw at the SetColor call.
                int wheelNum = 0;
                while (wheelNum < 4)
                {
                    Transform thisCarWheel = null;
                    switch (wheelNum)
                    {
                        case 0:
                            thisCarWheel = carGenerator.steerPivotLeft.Find("WheelFrontLeft");
                            break;
                        case 1:
                            thisCarWheel = carGenerator.steerPivotRight.Find("WheelFrontRight");
                            break;
                        case 2:
                            thisCarWheel = carGenerator.wheelReerLeft;
                            break;
                        case 3:
                            thisCarWheel = carGenerator.wheelReerRight;
                            break;
                        default: break;
                    }
                    thisCarWheel.renderer.material.SetColor("_Color", matColor);

                    ++wheelNum;
                }
                yield return new WaitForSeconds(0.08f);
            }
            else
            {
                yield break;
            }
        }
    }

    // As the team skill may wear off, reset the modifier to normal
    void AdjustNitroConsumption()
    {
        // Runs only for the local player after the race clock starts, and only when all three team
        // skill values are positive; teamSkillEnd stops any further checks once the skill has
        // expired.
        if (isLocalPlayer && !teamSkillEnd && baseGameLogic.raceStartTime._PlainValue > 0f && raceData.teamSkillLv > 0 && raceData.teamSkillDur > 0 && raceData.teamSkillVol > 0)
        {
            // Seconds since race start; e.g. with a duration of 10, the discount is applied on the
            // first check at or before 10 s and removed on the first check after it.
            float tmpPassed = Time.time - baseGameLogic.raceStartTime._PlainValue;
            if (tmpPassed <= raceData.teamSkillDur && !teamSkillStart)
            {
                teamSkillStart = true;
                // A skill volume of 20 gives 0.003 * 80 / 100 = 0.0024 per step, so nitro lasts 25
                // % longer.
                nitroConsumption = initNitroConsumption * (100 - raceData.teamSkillVol) / 100f;
            }
            else if (tmpPassed > raceData.teamSkillDur)
            {
                nitroConsumption = initNitroConsumption;
                teamSkillEnd = true;
                gameUIHandler.AnimateNitro(false);
            }
        }
    }

    // Set Auto-Accelerator (ex. final lap)
    public void SetAutoAccelerator(float a, float art, Vector3 r)
    {
        // a is force per step, art is seconds of push, r is the direction (normalized when
        // applied).
        accel = a;
        accelRemainTime = art;
        direction = r;
    }

    // Update auto-accelerator (ex. final lap)
    private void UpdateAutoAccelrator()
    {
        // Ticks with fixedDeltaTime because it is called from FixedUpdate; e.g. art = 1 gives
        // about 50 pushes at the default 0.02 s step.
        if (accelRemainTime > 0f && accel > 0f)
        {
            accelRemainTime -= Time.fixedDeltaTime;
            rigidBody.AddForce(direction.normalized * accel * carMassMultiplier);
        }
    }

    void FixedUpdate()
    {
        // Speed is refreshed first so slow-down, controls and the HUD all use this step's value.
        carCurrentSpeed = rigidBody.velocity.magnitude;

        if (isSlowDown && slowDownSpeed >= carCurrentSpeed)
            isSlowDown = false;

        // HasCrashed has side effects: the first call that detects a crash sets crashed and starts
        // the Crash coroutine; the second call below then returns false because crashed is already
        // set.
        if (ready && !HasCrashed())
        {
            UpdateControls();
            UpdateAutoAccelrator();
            AdjustNitroConsumption();
        }

        if (!HasCrashed())
            UpdateCarTrans();

        // local player
        if (isLocalPlayer && !baseGameLogic.raceFinished)
        {
            gameUIHandler.SetSpeed(carCurrentSpeed);
        }
    }

    /// <summary>
    /// Clearing ready stops controls, particles and roll checks, while steering visuals and sound
    /// keep updating.
    /// </summary>
    public void StopFixedUpdate()
    {
        ready = false;
    }

    /// <summary>
    /// In the listed modes ready stays true after finishing so the car keeps driving under its
    /// controller; in other modes control stops. The nitro sounds are silenced, and the empty sound
    /// is dropped for the rest of the race.
    /// </summary>
    public void RaceFinish()
    {
        if (raceData.raceMode == RaceMode.Normal || raceData.raceMode == RaceMode.Elimination || raceData.raceMode == RaceMode.TimeExtend || raceData.raceMode == RaceMode.Boss || raceData.raceMode == RaceMode.Reverse)
        {
            ready = true;
        }
        else
            ready = false;

        if (asNitroFire != null)
            asNitroFire.Stop();
        if (asNitroEmpty != null)
        {
            asNitroEmpty.Stop();
            asNitroEmpty = null;
        }

    }

    /// <summary>
    /// Adds 20 % of the car's base nitro volume, capped at nitroMaxVol; e.g. a base of 0.8 adds
    /// 0.16.
    /// </summary>
    public void ChargeNitro()
    {
        // 20%
        nitroVol._Value = Mathf.Min(nitroVol._PlainValue + raceCarData.nitroVol * 0.2f, nitroMaxVol);
    }

    public float GetRemainingNitro()
    {
        return nitroVol._PlainValue;
    }

    /// <summary>
    /// Finds the name label for this car id, fills in the user name, colors it green for the local
    /// player and with ColorManager.color_2 for a ghost, then hands the label to PlayerNameHandler.
    /// </summary>
    public void SetPlayerName()
    {
        GameObject obj = GameObject.Find("MPNameText" + carId);

        if (obj)
        {
            trName = obj.transform;
            GUIText txt = trName.GetComponent<GUIText>();
            txt.text = RaceManager.instance.raceData.raceCarData[carId].userName;
            txt.font = fMpNameFont;

            int driverNo = RaceManager.instance.raceData.raceCarData[carId].driverNo;

            if (isLocalPlayer)
            {
                txt.color = Color.green;
            }
            else if (isGhostPlayer)
            {
                txt.color = ColorManager.color_2;
            }

            GetComponent<PlayerNameHandler>().SetTransformMPPlayerName(trName);

            // 카드 섞여있을 수 있으니까 그냥 넣어보기.
            if ((!isGhostPlayer && (GameManager.isPlayLeague || GameManager.isPlayChallenge || GameManager.isPlayMission || GameManager.isPlayClanMission || GameManager.isPlayClanMatchRecord || GameManager.isPlayClanMatchAttack || GameManager.isPlayClanMatchDefence || GameManager.isPlaySpecialMission || GameManager.isPlayPracticeRace || GameManager.isPlayBlueToothRace))
                || (isGhostPlayer && (GameManager.isPlayClanMatchAttack || GameManager.isPlayClanMatchDefence)))
            {
                // The thousands digit must be 1. The last two digits pick the card texture, e.g.
                // driverNo 1207 passes (1207 / 1000 % 10 = 1) and loads "crew_dr_07s_1207".
                if (driverNo > 0 && driverNo / 1000 % 10 == 1)
                {
                    int usedDriverNo = driverNo % 100;

                    string tmpStrDriverNo = string.Format("{0:D2}", usedDriverNo);
                    StartCoroutine(AssetBundleManager.instance.LoadTexture("Driver", "crew_dr_" + tmpStrDriverNo + "s_" + driverNo.ToString(), delegate(Texture2D texture)
                    {
						GetComponent<PlayerNameHandler>().SetCard(carId, texture);
                    }));

                }
            }
        }
    }

    /// <summary>
    /// Return the car's start nitro rate. If it has not been initialized, return 1.
    /// </summary>
    public int GetStartNitroRate()
    {
        if (raceCarData != null)
            return raceCarData.startNitroRate;
        else
            return 1;
    }

    // Initialise all the car values. This is called just after the car is created
    public void initialiseCarData()
    {
        // Requires carId to be set, since it indexes the race car data.
        raceCarData = RaceManager.instance.raceData.raceCarData[carId];

        // Camera setting - Start
        if (carId == 0)
        {
            // Car 0 is the local player; it gets a disabled motion blur on the main camera that
            // UpdateControls switches on near nitro top speed.
            isLocalPlayer = true;

            mBlur = refMainCamera.gameObject.AddComponent<MotionBlur>();
            mBlur.enabled = false;
            mBlur.shader = GameSettings.instance.motionBlurShader;
            mBlur.blurAmount = 0.6f;
            mBlur.extraBlur = false;
        }
        // Camera setting - End

        SetProperties();
        // SetProperties must come before racePosition below, because it assigns raceData.
        SetPlayerName();
        racePosition = raceData.startPosition[carId];
        carShadow = GameObject.Find("ShadowPlane" + carId).transform;

        UpdateShadow();
        DetectGround();
        // These assignments after DetectGround replace the field defaults for roll reset and crash
        // grace.
        maximumRollTime = 6.0f;
		CarShader CS = GameObject.Find ("CarShader").GetComponent<CarShader> ();
		maximumCrashTime = CS._MaximumCrashTime;

        respawnPoint.name = "Car" + carId + "RespawnPoint";  // 같은 트랙에서도 respawn포인트 구분하기 쉽게.

        CarLapCounterHandler tmpCarLapCounter = transform.Find("LogicCollider").GetComponent<CarLapCounterHandler>();

        tmpCarLapCounter.Initialise();

        // On a Sand, Snow or Water base the car counts as in a penalty area from the start; on
        // other bases terrain only changes effects. Because ready is still false, SetTerrainType
        // does not apply friction here.
        bool emitOnly = true;

        switch (baseGameLogic.baseTerrainType)
        {
            case TerrainType.Sand:
            case TerrainType.Snow:
            case TerrainType.Water:
                emitOnly = false;
                break;
            default: break;
        }

        SetTerrainType(baseGameLogic.baseTerrainType, true, emitOnly, false);

        // The local player gets the HUD input controller, swapped for AI in auto-drive; every
        // other car is AI driven.
        if (carId == 0)
        {
            DetermineControlSource(GameSettings.instance.keyboardControl);

            if (GameManager.isAutoDrive)
                AttachAIController();
        }
        else
        {
            AttachAIController();
        }

        // Frame-rate monitoring runs only when GameSettings marks the platform as droid.
        if (GameSettings.instance.isDroid)
            StartCoroutine(CheckFrameRate());

		#region sound
		asNitroFire.clip = WrtSoundEffect.SoundEffectLoader.instance.LoadClip(WrtSoundEffect.EffectName.NITRO_START);
		asNitroEmpty.clip = WrtSoundEffect.SoundEffectLoader.instance.LoadClip(WrtSoundEffect.EffectName.NITRO_EMPTY);
        #endregion
    }

    /// <summary>
    /// The AI asks for an amount of nitro; UpdateControls treats a positive balance as a held nitro
    /// button and subtracts nitroConsumption per burning step until it reaches zero or the tank
    /// empties.
    /// </summary>
    public void FireAiNitro(float toConsume)
    {
        toConsumeAiNitro = toConsume;
    }

    public void updateEngineSound()
    {
        if (GlobalEventController.isGamePaused)
            carAudio.volume = 0f;
        else
        {
            // Pitch rises linearly with speed and is not clamped; e.g. speed 10 gives 10 * 0.05 *
            // 1.5 + 0.5 = 1.25.
            carAudio.pitch = (carCurrentSpeed * 0.05f) * (carAudioMaxPitch - carAudioMinPitch) + carAudioMinPitch;
            // Volume is speed over top speed, scaled by the sound setting and 0.4, clamped to 0 to
            // 1.
            carAudio.volume = Mathf.Clamp01(carCurrentSpeed / carMaxSpeedP3 * GameSettings.instance.GetSoundPlayVol() * carEngineSoundModifier);

            if (!carAudio.isPlaying)
                carAudio.Play();
        }
    }

    // When a car goes for a pickup
    public void GetPickup(int pickupType)
    {
        if (pickupType == 0)
        {
            if (isLocalPlayer)
            {
                gameUIHandler.AddNitro();
            }
        }
        else if (pickupType == 1)
        {
            baseGameLogic.PickupMiniCollect();
        }

        if (isLocalPlayer)
            AudioSource.PlayClipAtPoint(GameSettings.instance.pickupSounds[pickupType], transform.position, GameSettings.instance.GetSoundPlayVol());
    }

    // Turn the front wheels
    public void TurnWheels(float dir)
    {
        Vector3 tmpAngles0 = carSteeringPivot[0].localEulerAngles;
        Vector3 tmpAngles1 = carSteeringPivot[1].localEulerAngles;

        tmpAngles0.z = dir * frontTyresMaxSteer;
        tmpAngles1.z = dir * frontTyresMaxSteer;

        carSteeringPivot[0].localEulerAngles = tmpAngles0;
        carSteeringPivot[1].localEulerAngles = tmpAngles1;
    }

    // Roll the wheels even when airborn
    public void SpinWheels()
    {
        Vector3 tmpAngles0 = carTyres[0].localEulerAngles;
        Vector3 tmpAngles1 = carTyres[1].localEulerAngles;
        Vector3 tmpAngles2 = carTyres[2].localEulerAngles;
        Vector3 tmpAngles3 = carTyres[3].localEulerAngles;

        tmpAngles0.y = wheelRotation;
        tmpAngles1.y = wheelRotation;
        tmpAngles2.y = wheelRotation;
        tmpAngles3.y = wheelRotation;

        carTyres[0].localEulerAngles = tmpAngles0;
        carTyres[1].localEulerAngles = tmpAngles1;
        carTyres[2].localEulerAngles = tmpAngles2;
        carTyres[3].localEulerAngles = tmpAngles3;
    }

    /// <summary>
    /// Expects "checkpoint;lap", e.g. "3;2". Strings that do not split into exactly two parts are
    /// ignored, and int.Parse throws on non-numeric parts.
    /// </summary>
    public void SetCarRaceProgress(string data)
    {
        string[] ops;
        ops = data.Split(';');

        if (ops.Length == 2)
        {
            int checkpoint = int.Parse(ops[0]);
            int lap = int.Parse(ops[1]);

            if (baseGameLogic == null)
                baseGameLogic = GameObject.Find("GameLogic").GetComponent<BaseGameLogic>();

            baseGameLogic.SetCarRaceProgress(checkpoint, lap);
        }
    }

    // Set the spawn point
    public void SetInitRespawnPoint(Transform newPoint)
    {
        respawnPoint.position = newPoint.position;
        respawnPoint.rotation = newPoint.rotation;

        if (carControllerLogic != null)
            carControllerLogic.SetRespawnNavPoint();
    }

    /// <summary>
    /// Ghost cars keep their respawn point; on reverse tracks the copied rotation is turned 180
    /// degrees about local z.
    /// </summary>
    public void SetRespawnPoint(Transform newPoint)
    {
        if (gameObject.CompareTag("GhostCar"))
            return;

        respawnPoint.position = newPoint.position;
        respawnPoint.rotation = newPoint.rotation;

        if (raceData.isReverseTrack)
        {
            respawnPoint.Rotate(Vector3.forward * 180f);
        }

        if (carControllerLogic != null)
            carControllerLogic.SetRespawnNavPoint();
    }

    // Finish Generating the car
    public void OnGenerated()
    {
        frontTyresResetAngle = new float[2];

        frontTyresResetAngle[0] = carTyres[0].localEulerAngles.z;
        frontTyresResetAngle[1] = carTyres[1].localEulerAngles.z;
    }

    // Set the terrain type. This is called by the AI when it goes in the bushes etc
    public void SetTerrainType(TerrainType terrainType, bool isBase, bool emitOnly, bool unPaved)
    {
        // Disabled components ignore terrain changes entirely.
        if (!enabled)
            return;

        if (isBase)
            baseTerrainType = terrainType;

        inTerrainPenaltyArea = !emitOnly;
        currentTerrainType = terrainType;

        // Terrains without a dust prefab clear the emitter, and EmitDust then returns early.
        if (particleEmitterHolder[(int)currentTerrainType] != null)
        {
            dustEmitter = particleEmitterHolder[(int)currentTerrainType];
            dustEmitterTransform = particleEmitterHolder[(int)currentTerrainType].transform;
        }
        else
        {
            dustEmitter = null;
            dustEmitterTransform = null;
        }

        carAudio_Skidding.clip = terrainSkidSound[(int)currentTerrainType];

        if (ready)
            AdjustTerrainPenalty(unPaved);
    }

    // Return the car's terrain type back to what it was. This is also called by the AI
    public void RevertTerrainType()
    {
        if (!enabled)
            return;

        currentTerrainType = baseTerrainType;

        if (particleEmitterHolder[(int)currentTerrainType] != null)
        {
            dustEmitter = particleEmitterHolder[(int)currentTerrainType];
            dustEmitterTransform = particleEmitterHolder[(int)currentTerrainType].transform;
        }
        else
        {
            dustEmitter = null;
            dustEmitterTransform = null;
        }

        carAudio_Skidding.clip = terrainSkidSound[(int)currentTerrainType];
        inTerrainPenaltyArea = true;
        AdjustTerrainPenalty();
    }

    public void SetCarId(int num)
    {
        carId = num;
    }

    public int GetCarID()
    {
        return carId;
    }

    private bool GetLocalPlayer()
    {
        return isLocalPlayer;
    }

    private void DetermineControlSource(bool AIOrPlayer)
    {
        AttachUserController();
    }

    /// <summary>
    /// After a 4 s warm-up, counts frames in windows of just over 3 s; fewer than about 91 frames
    /// (tempCount * 0.33 &lt; 30, roughly below 30 fps) ends the loop and marks the hardware slow.
    /// </summary>
    IEnumerator CheckFrameRate()
    {
        yield return new WaitForSeconds(4);

        int tempCount = 0;
        float tempTime = Time.time;

        while (true)
        {
            ++tempCount;

            if (Time.time - tempTime > 3)
            {
                if (tempCount * 0.33f < 30)
                    break;

                tempTime = Time.time;
                tempCount = 0;
            }

            yield return null;
        }

        // hardware poor
        slowHardware = true;

        // On slow hardware only the local player keeps laying skid marks.
        if (!isLocalPlayer)
            skidMarkSafe = false;
    }

    private bool skidMarkSafe = true;

    void UpdateParticleEffects()
    {
        // Dust rate grows with speed: at speed 20 and 60 fps each frame adds 0.25, so one dust
        // puff every four frames.
        dustEmitCount += (0.05f + carCurrentSpeed * 0.01f) * 60 * Time.deltaTime;
        // Skid marks are attempted at a fixed 45 per second, independent of frame rate.
        skidEmitCount += 45f * Time.deltaTime;

        if (!HasCrashed())
        {
            if (skidEmitCount >= 1)
            {
                if (carGrounded && currentTerrainType == TerrainType.Asphalt && isSkidding)
                    MakeSkidmarks();

                skidEmitCount -= 1;
            }

            if (carGrounded && dustEmitCount >= 1)
            {
                EmitDust();
                dustEmitCount -= 1;
            }
        }
    }

    /// <summary>
    /// If a controller exists, auto-drive keeps it as sub_carControllerLogic; otherwise it is
    /// destroyed. The new AI starts enabled only when it replaces a controller, and SetReady later
    /// enables it in either case.
    /// </summary>
    public void AttachAIController()
    {
        bool wasEnabled = false;

        if (carControllerLogic != null)
        {
            // existing user controller convert into local input CarControllerLogic
            if (GameManager.isAutoDrive)
            {
                sub_carControllerLogic = carControllerLogic;
            }
            else
            {
                Destroy(carControllerLogic);
            }

            wasEnabled = true;
        }

        carControllerLogic = gameObject.AddComponent<CarControllerAI>();
        controlledByAI = true;
        carControllerLogic.enabled = wasEnabled;

        SetCarTag();

        // Without a prior user controller in auto-drive, the AI itself also fills the sub slot, so
        // the sub-controller reads in UpdateControls have a target.
        if (sub_carControllerLogic == null && GameManager.isAutoDrive)
            sub_carControllerLogic = carControllerLogic;
    }

    /// <summary>
    /// Remove AI controller
    /// </summary>
    private void AttachUserController()
    {
        bool wasEnabled = true;

        if (carControllerLogic != null)
        {
            Destroy(carControllerLogic);
            wasEnabled = true;
        }

        carControllerLogic = GameObject.Find("Hud/HUD_UI").GetComponent<CarControllerUserInput>();

        // 홈버튼 연타해도 keyDown이 true로 남는 문제 해결.
        carControllerLogic.carBaseLogic = this;

        controlledByAI = false;
        carControllerLogic.enabled = wasEnabled;

        SetCarTag();
    }

    /// <summary>
    /// Only the local player's LogicCollider is retagged: "IgnoreMe" while AI drives, "PlayerCar"
    /// under user control.
    /// </summary>
    private void SetCarTag()
    {
        if (isLocalPlayer)
        {
            if (controlledByAI)
            {
                transform.Find("LogicCollider").tag = "IgnoreMe";
            }
            else
            {
                transform.Find("LogicCollider").tag = "PlayerCar";
            }
        }
    }

    /// <summary>
    /// Writes the staged friction to the collider. In rain, asphalt only changes dynamic friction
    /// 1, while off-road terrain changes both values and may cut top speed. It then arms control,
    /// resets the ground and crash deadlines, and enables the controller.
    /// </summary>
    void SetReady()
    {
        rigidBody.collider.material.staticFriction = readyToStaticFriction1;
        rigidBody.collider.material.staticFriction2 = readyToStaticFriction2;

        if (baseGameLogic.isRain())
        {
            switch (currentTerrainType)
            {
                case TerrainType.Asphalt:
                    readyToDynamicFriction1 = carGrip * raceCarData.penaltyRainOnGrip;
                    break;
                case TerrainType.Sand:
                case TerrainType.Snow:
                case TerrainType.Water:
                    readyToDynamicFriction1 = carGrip * raceCarData.penaltyRainOffGrip;
                    readyToDynamicFriction2 = raceCarData.dynamicFriction2 * raceCarData.penaltyRainOffDynamicFriction;

                    PenaltySpeed3();
                    break;
                default: break;
            }
        }
        else
        {
            switch (currentTerrainType)
            {
                case TerrainType.Sand:
                case TerrainType.Snow:
                case TerrainType.Water:
                    readyToDynamicFriction1 = carGrip * raceCarData.penaltyGrip;
                    readyToDynamicFriction2 = raceCarData.dynamicFriction2 * raceCarData.penaltyDynamicFriction;

                    PenaltySpeed3();
                    break;
                default: break;
            }
        }

        rigidBody.collider.material.dynamicFriction = readyToDynamicFriction1;
        rigidBody.collider.material.dynamicFriction2 = readyToDynamicFriction2;

        ready = true;
        carGrounded = true;

        noGroundTime = Time.time + maximumRollTime;
        noCrashTime = Time.time + maximumCrashTime;
        crashed = false;
        carControllerLogic.enabled = true;
    }

    /// <summary>
    /// A crash needs the car airborne, not already crashed or resetting, ready, and past the grace
    /// deadline; it is flagged when the x Euler angle is below 220 or above 320.
    /// </summary>
    bool HasCrashed()
    {
        if (!carGrounded && !crashed && !isResetting && ready && Time.time > noCrashTime)
        {
            if (carTrans.eulerAngles.x < 220 || carTrans.eulerAngles.x > 320)
            {
                crashed = true;
                StartCoroutine(Crash());
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Per physics step: refresh grip, fix the skid state and sound, pick a nitro branch, push
    /// nitro state to the HUD, then apply engine force within the speed band.
    /// </summary>
    void UpdateControls()
    {
        UpdateGrip();

        if (!isResetting && carGrounded)
        {
            // counter wheel slip
            rigidBody.AddRelativeForce(-Vector3.forward * carCurrentSpeed * 0.2f * Mathf.Abs(control_Steering));
        }

        isSkidding = false;

        // degree of drift
        if (carGrounded && !isResetting && Mathf.Abs(carBodyRoll.drift) > 15f && carCurrentSpeed > 1f)
        {
            isSkidding = true;
        }
        else if (!carGrounded || isResetting || Mathf.Abs(carBodyRoll.drift) < 8f)
        {
            isSkidding = false;
        }

        float tmpDriftRate = Mathf.Clamp01(Mathf.Abs(carBodyRoll.drift) * 0.02f);

        if (carAudio_Skidding.isPlaying)
        {
            if (!isSkidding)
            {
                carAudio_Skidding.volume -= 0.02f;
                carAudio_Skidding.pitch -= 0.005f;

                // Volume steps down by 0.02 per step; the source is stopped once it reads exactly
                // zero.
                if (carAudio_Skidding.volume == 0f)
                    carAudio_Skidding.Stop();
            }
            else
            {
                // Skid volume follows speed over top speed; pitch rises up to 15 % with drift,
                // e.g. drift 30 gives 1 + 0.6 * 0.15 = 1.09.
                carAudio_Skidding.volume = (carCurrentSpeed / carMaxSpeedP3) * GameSettings.instance.GetSoundPlayVol() * skidSoundModifier;
                carAudio_Skidding.pitch = 1f + tmpDriftRate * 0.15f;
            }
        }
        else
        {
            if (isSkidding)
                carAudio_Skidding.Play();
        }

        if (carGrounded && !isResetting && nitroVol._PlainValue > 0f)
            nitroPossible = true;
        else
            nitroPossible = false;

        control_Steering = carControllerLogic.outputSteering;
        float tmpAccelerator = carControllerLogic.outputAccelerator;

        // Nitro counts as held from the active controller, the parked user controller in
        // auto-drive, or a pending AI nitro request.
        controlFireNitro = carControllerLogic.UI_controls_Nitro_down || carControllerLogic.NitroKeydown || (GameManager.isAutoDrive && (sub_carControllerLogic.UI_controls_Nitro_down || sub_carControllerLogic.NitroKeydown)) || toConsumeAiNitro > 0;

        // Burn branch: requires more nitro than one step costs. It forces full throttle, starts
        // the fire sound, emits a burst and adds nitro force while under the boosted top speed.
        if (nitroPossible && controlFireNitro && !isResetting && nitroVol._PlainValue > 0 && nitroVol._PlainValue > nitroConsumption)
        {
            tmpAccelerator = 1f;

            if (nitroKeyUp)
            {
                nitroKeyUp = false;
                asNitroFadeOuting = false;
                asNitroFire.Stop();
            }

            if (!asNitroFire.isPlaying)
            {
                if (isLocalPlayer)
                {
                    asNitroFire.volume = GameSettings.instance.GetSoundPlayVol();
                    // A repeat press within the same hold plays the clip from 1 s on; the first
                    // press plays it from the start.
                    if (asNitroFired)
                    {
                        asNitroFire.time = 1;
                        asNitroFire.loop = false;
                        asNitroFire.Play();
                    }
                    else
                    {
                        asNitroFired = true;
                        asNitroFire.time = 0;
                        asNitroFire.loop = false;
                        asNitroFire.Play();
                    }
                }
            }

			emitNitroBurst();

            if (isLocalPlayer)
            {
                // Blur turns on once speed is within 1 of the boosted top speed, e.g. 30 + 5 top
                // and speed 34.2.
                if (carMaxSpeedP3 + nitroSpeed - carCurrentSpeed <= 1f)
                {
                    if (mBlur.shader != null)
                        mBlur.enabled = true;
                }
                else
                    mBlur.enabled = false;
            }

            // Above the boosted limit no nitro force is added and no nitro is consumed, and the
            // latch blocks engine force.
            if (carCurrentSpeed > carMaxSpeedP3 + nitroSpeed)
            {
                speedOverMax = true;
            }
            else
            {
                if (carMassMultiplier != 0)
                {
                    rigidBody.AddRelativeForce(Vector3.right * (nitrousPower * carMassMultiplier / 2f));

                    if (toConsumeAiNitro > 0)
                        toConsumeAiNitro -= nitroConsumption;

                    nitroVol._Value = Mathf.Max(nitroVol._PlainValue - nitroConsumption, 0f);
                }
            }

            if (nitroVol._PlainValue <= 0f)
                toConsumeAiNitro = 0f;
        }
        else if (controlFireNitro && nitroVol._PlainValue < nitroConsumption)
        {
            asNitroFire.Stop();
            asNitroFired = false;
            asNitroFadeOuting = false;

            if (isLocalPlayer)
            {
                mBlur.enabled = false;

                if (asNitroEmpty != null && !asNitroEmpty.isPlaying)
                {
                    asNitroEmpty.volume = GameSettings.instance.GetSoundPlayVol();
                    asNitroEmpty.Play();
                }
            }

        }
        else if (!controlFireNitro && nitroVol._PlainValue <= nitroMaxVol)
        {
            nitroKeyUp = true;
            asNitroFired = false;

            if (asNitroFire.isPlaying)
            {
                if (asNitroFire.volume > 0)
                {
                    if (!asNitroFadeOuting)
                    {
                        asNitroFadeOuting = true;
                        nitroVolumeFadeOut = GameSettings.instance.GetSoundPlayVol();
                    }
                    // Fades at twice the volume per second, so a full-volume clip goes silent in
                    // about half a second.
                    asNitroFire.volume -= nitroVolumeFadeOut * Time.deltaTime * 2;
                }
            }
            else
                asNitroFadeOuting = false;

            if (isLocalPlayer)
                mBlur.enabled = false;

            nitroVol._Value = Mathf.Min(nitroVol._PlainValue + nitroCharge, nitroMaxVol);
        }
        else if (!nitroPossible && asNitroFire.isPlaying && isLocalPlayer)
        {
            asNitroFired = false;
            asNitroFadeOuting = false;
            asNitroFire.Stop();
        }

        if (isLocalPlayer)
        {
            gameUIHandler.SetNitro(nitroVol._PlainValue);
        }

        // Engine force needs throttle above -0.5, speed under top speed, ground contact and no
        // reset.
        if (tmpAccelerator > -0.5f && carCurrentSpeed < carMaxSpeedP3 && carGrounded && !isResetting)
        {
            if (speedOverMax)
            {
                if (carCurrentSpeed < carMaxSpeedP3)
                    speedOverMax = false;
            }
            else
            {
                // A negative band force is clamped to zero; otherwise an active slow-down replaces
                // it with negative brake power.
                float tmpForce = GetPartAcceleration();

                if (carControllerLogic.outputBreak == 1f)
                {
                    tmpForce = brakePower * -1;
                }
                else if (GameManager.isAutoDrive && sub_carControllerLogic.outputBreak == 1f)
                {
                    tmpForce = brakePower * -1;
                }

                if (tmpForce < 0)
                    tmpForce = 0;
                else if (isSlowDown)
                    tmpForce = brakePower * -1;

                if (carMassMultiplier != 0)
                {
                    // 속력팩
                    float tmpSpeedRate = 1f;

                    // Force along local +x, the car's driving axis here, scaled by the throttle;
                    // nitro forces throttle to 1.
                    rigidBody.AddRelativeForce(Vector3.right * (tmpForce * carMassMultiplier) * tmpAccelerator * tmpSpeedRate);
                }
            }
        }
    }

    void UpdateCarTrans()
    {
        // Nothing turns until a controller is attached.
        if (carControllerLogic == null) return;

        // keyboard
        control_Steering = carControllerLogic.outputSteering;
        TurnWheels(control_Steering);

        // Spin advances speed * 100 degrees per second, wrapped at 360; e.g. speed 10 at 60 fps
        // adds about 16.7 degrees per frame.
        wheelRotation = (wheelRotation + (Time.deltaTime * carCurrentSpeed * 100)) % 360;
        SpinWheels();
         
        Vector3 t1 = carTrans.localEulerAngles;
        if (carGrounded)
        {
            // Yaw per step is steering * steer speed scaled to 60 fps, e.g. 1 * 4.5 gives 4.5
            // degrees per frame; in the air it is a tenth of that.
            t1.y += control_Steering * carSteerSpeed * (Time.deltaTime * 60);
        }
        else
        {
            t1.y += control_Steering * carSteerSpeed * 0.1f * (Time.deltaTime * 60);
        }

        carTrans.localEulerAngles = t1;
    }

    float GetPartAcceleration()
    {
        if (carCurrentSpeed <= carMaxSpeedP1)
            return carAccelerationP1;
        else if (carCurrentSpeed <= carMaxSpeedP2)
            return carAccelerationP2;
        else
            return carAccelerationP3;
    }

    /// <summary>
    /// Sets carGrip from the speed band with no AI scaling; AdjustTerrainPenalty uses it before
    /// rewriting friction.
    /// </summary>
    void GetPartGrip()
    {
        if (carCurrentSpeed <= carMaxSpeedP1)
            carGrip = carGripP1;
        else if (carCurrentSpeed <= carMaxSpeedP2)
            carGrip = carGripP2;
        else
            carGrip = carGripP3;
    }

    void UpdateGrip()
    {
        float tmpGrip;
        // While touching another car, grip drops to 0.5 for car 0 and 0.1 for others.
        if (cntCrash > 0)
            tmpGrip = carId == 0 ? 0.5f : 0.1f;
        else
            if (carCurrentSpeed <= carMaxSpeedP1)
                tmpGrip = carGripP1;
            else if (carCurrentSpeed <= carMaxSpeedP2)
                tmpGrip = carGripP2;
            else
                tmpGrip = carGripP3;

        // Friction is only rewritten when the chosen grip differs from the stored carGrip.
        if (tmpGrip != carGrip)
        {
            if (carId > 0)
            {
                // AI grip scales with difficulty steer; e.g. steer 225 halves the grip, and 450
                // leaves it unchanged.
                carGrip = tmpGrip * (raceCarData.steer) / 450f; // 난이도별로 적용되는 코너링
            }
            else
            {
                carGrip = tmpGrip;
            }

            if (baseGameLogic.isRain())
            {
                switch (currentTerrainType)
                {
                    case TerrainType.Asphalt:
                        rigidBody.collider.material.dynamicFriction = carGrip * raceCarData.penaltyRainOnGrip;
                        break;
                    case TerrainType.Sand:
                    case TerrainType.Snow:
                    case TerrainType.Water:
                        rigidBody.collider.material.dynamicFriction = carGrip * raceCarData.penaltyRainOffGrip;
                        break;
        
                    default: break;
                }
            }
            else
            {
                switch (currentTerrainType)
                {
                    case TerrainType.Asphalt:
                        rigidBody.collider.material.dynamicFriction = carGrip;
                        break;
                    case TerrainType.Sand:
                    case TerrainType.Snow:
                    case TerrainType.Water:
                        rigidBody.collider.material.dynamicFriction = carGrip * raceCarData.penaltyGrip;
                        break;
                    default: break;
                }
            }
        }
    }

    void DetectGround()
    {
        // Counter trace: calls with 0, 1 and 2 increment and return, the call at 3 resets to 0 and
        // casts, so one ray per four calls.
        if (detectGroundFrequency < 3)
        {
            ++detectGroundFrequency;

            return;
        }

        detectGroundFrequency = 0;


        Vector3 tmpVec0 = carTyres[0].position;
        // Grounded means a hit on the ground mask within 0.8 along the car's local -z from the
        // first tyre; each hit pushes both deadlines forward.
        carGrounded = Physics.Raycast(tmpVec0, -carTrans.forward, kMaxRayCastDistance, groundLayerMask);

        if (carGrounded)
        {
            noGroundTime = Time.time + maximumRollTime;
            noCrashTime = Time.time + maximumCrashTime;
        }

    }

    void UpdateShadow()
    {
        if (carShadow == null) return;

        // Shadows of off-screen cars are shrunk to zero to skip the raycast.
        if (!refCarBodyRenderer.isVisible)
        {
            carShadow.localScale = Vector3.zero;
            return;
        }

        RaycastHit tmpRH;
        tmpRH = new RaycastHit();

        Vector3 raycastOffset = new Vector3(0f, 0.25f, 0f);
        float clipPlaneCamera = 4;
        float clipPlaneCar = 1;
        float rayMaxDistance = 16f;
        float constHeightOffset = 0.1f;
        float limitFlatAmount = 0.225f;

        Vector3 raycastPosition = carTrans.position + raycastOffset;
        Vector3 finalShadowPos;

        int groundOnlyLayerMask = 65536;
        Vector3 hitNormal = Vector3.up;
        float shadowScale = 1f;

        // Use reflection vector (incoming - normal) for raycast direction instead of straight down
        Vector3 reflectionVector = Vector3.Reflect(refMainCamera.transform.forward, -Vector3.up);

        // Fine-tune the reflection vector at extreme viewing angles so it doesn't burrow into the floor
        float viewFlatteningAmount = 1f - Vector3.Dot(reflectionVector, Vector3.up);
        // Zero until the view flattening reaches 0.45 and full at 0.675, so only shallow camera
        // angles bend the ray toward straight down.
        float flatteningSmoothing = Mathf.Clamp01(viewFlatteningAmount / limitFlatAmount - 2);
        Vector3 finalDirection = Vector3.Lerp(reflectionVector, Vector3.up, flatteningSmoothing);

        bool didHit = Physics.Raycast(raycastPosition, -finalDirection, out tmpRH, rayMaxDistance, groundOnlyLayerMask);

        if (didHit)
        {
            finalShadowPos = tmpRH.point;
            finalShadowPos.y += constHeightOffset;
            hitNormal = tmpRH.normal;
            // Scale shrinks with the distance to the ground; e.g. a hit at 4 gives 1 - 3 / 3 / 6 =
            // 0.83, and a hit at 16 gives about 0.17.
            shadowScale = 1f - (tmpRH.distance - clipPlaneCar) / (clipPlaneCamera - clipPlaneCar) / 6f;
            if (shadowScale < 0f) shadowScale = 0f;  // 너무 높이 떠있으면 그냥 처리
            carShadow.position = finalShadowPos;
            // The shadow plane faces along the ground normal and is turned to follow the car's
            // heading.
            carShadow.rotation = Quaternion.LookRotation(hitNormal, -carTrans.up);
            carShadow.localScale = new Vector3(shadowScale, shadowScale, shadowScale);
        }
        else
        {
            // 그림자가 안보이는 현상
            carShadow.localScale = Vector3.zero;
        }
    }

    IEnumerator DelayNitrous()
    {
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Freezes the controller for 0.1 s, starts a respawn, then re-enables control and clears the
    /// crash flag.
    /// </summary>
    IEnumerator Crash()
    {
        carControllerLogic.enabled = false;

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(ResetCar());

        carControllerLogic.enabled = true;
        crashed = false;
    }

    /// <summary>
    /// Respawns once noGroundTime passes, i.e. after maximumRollTime without a ground hit while
    /// ready.
    /// </summary>
    public void CheckForRoll()
    {
        if (Time.time > noGroundTime && ready)
        {
            StartCoroutine(ResetCar());
            crashed = false;
        }
    }

    /// <summary>
    /// The guard keeps overlapping calls from Crash and CheckForRoll from respawning twice. The car
    /// is placed 1 unit above the respawn point with zero velocity, nitro inputs are cleared, and
    /// isResetting stays true for one frame.
    /// </summary>
    IEnumerator ResetCar()
    {
        if (isResetting == false)
        {
            isResetting = true;

            carControllerLogic.UI_controls_Nitro_down = false;
            carControllerLogic.NitroKeydown = false;
            Vector3 tempPos = respawnPoint.position;
            tempPos.y++;
            carTrans.position = tempPos;
            rigidBody.velocity = Vector3.zero;
            carTrans.rotation = respawnPoint.rotation;

            noGroundTime = Time.time + maximumRollTime;
            noCrashTime = Time.time + maximumCrashTime;
            carControllerLogic.Respawned();
            yield return null;

            isResetting = false;
        }
    }

    void SetProperties()
    {
        // The nitro value is guarded with a random key; a detected mismatch calls
        // MemoryCorruptionDetected.
        nitroVol.SetCryptErrorHandler(MemoryCorruptionDetected);
        nitroVol.SetCryptKey((uint)UnityEngine.Random.Range(Int32.MinValue, Int32.MaxValue));

        nitroVol._Value = raceCarData.nitroVol;

        raceData = RaceManager.instance.raceData;

        if (isLocalPlayer)
        {
            // The local player's nitro tank option adds 0.15, capped at 1, and the result becomes
            // its nitro ceiling.
            if (raceData.nitroTank)
                nitroVol._Value = Mathf.Min(nitroVol._PlainValue + 0.15f, 1f);

            nitroMaxVol = nitroVol._PlainValue;
            carObj.AddComponent<AudioListener>();
        }

        nitrousPower = raceCarData.nitroPower;
        nitroSpeed = raceCarData.nitroSpeed;
        brakePower = raceCarData.brakePower;
        nitroCharge = raceCarData.nitroCharge;

        carAccelerationP1 = raceCarData.accelP1;
        carAccelerationP2 = raceCarData.accelP2;
        carAccelerationP3 = raceCarData.accelP3;

        carBodyRoll.SetProperties(raceCarData.balance);


        carMaxSpeedP1 = raceCarData.speedP1;
        carMaxSpeedP2 = raceCarData.speedP2;
        carMaxSpeedP3 = raceCarData.speedP3;

        carGrip = carGripP1 = raceCarData.gripP1;
        carGripP2 = raceCarData.gripP2;
        carGripP3 = raceCarData.gripP3;

        if (carId == 0)
        {
            float tmpMaxSteer = GameSettings.instance.topWheelSensitivityMax;
            float tmpMinSteer = GameSettings.instance.topWheelSensitivityMin;
            float tmpUserConfigSteer = 0.5f;

            if (GameSettings.instance.viewMode == GameSettings.ViewMode.TOP_VIEW)
            {
                if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
                {
                    tmpUserConfigSteer = GameSettings.instance.TopWheelSensitivity;
                    tmpMaxSteer = GameSettings.instance.topWheelSensitivityMax;
                    tmpMinSteer = GameSettings.instance.topWheelSensitivityMin;
                }
                else if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
                {
                    tmpUserConfigSteer = GameSettings.instance.TopArrowSensitivity;
                    tmpMaxSteer = GameSettings.instance.topArrowSensitivityMax;
                    tmpMinSteer = GameSettings.instance.topArrowSensitivityMin;
                }
            }
            else //BEHIND
            {
                if (GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
                {
                    tmpUserConfigSteer = GameSettings.instance.BehindWheelSensitivity;
                    tmpMaxSteer = GameSettings.instance.behindWheelSensitivityMax;
                    tmpMinSteer = GameSettings.instance.behindWheelSensitivityMin;
                }
                else if (GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
                {
                    tmpUserConfigSteer = GameSettings.instance.BehindArrowSensitivity;
                    tmpMaxSteer = GameSettings.instance.behindArrowsensitivityMax;
                    tmpMinSteer = GameSettings.instance.behindArrowsensitivityMin;
                }
            }

            // Maps the 0 to 1 sensitivity setting into the mode's range; e.g. 0.5 with min 2 and
            // max 6 gives 4. AI cars use a fixed 4.5.
            carSteerSpeed = tmpUserConfigSteer * (tmpMaxSteer - tmpMinSteer) + tmpMinSteer;
        }
        else
            carSteerSpeed = 4.5f;

        rigidBody.drag = raceCarData.drag;
        rigidBody.angularDrag = raceCarData.angularDrag;
        rigidBody.mass = raceCarData.mass;

        carMassMultiplier = 2.7f;
        rigidBody.centerOfMass = raceCarData.centerOfMass;
        rigidBody.collider.material.bounciness = raceCarData.bounciness;
        readyToStaticFriction1 = raceCarData.staticFriction;
        readyToStaticFriction2 = raceCarData.staticFriction2;

        // Dynamic friction starts at gripP3; SetReady adjusts it for rain or off-road before
        // applying it.
        readyToDynamicFriction1 = raceCarData.gripP3;
        readyToDynamicFriction2 = raceCarData.dynamicFriction2;
        rigidBody.collider.material.frictionCombine = raceCarData.frictionCombine;
        rigidBody.collider.material.bounceCombine = raceCarData.bounceCombine;

        minIterations = raceData.solverIterationCountMin;
        maxIterations = raceData.solverIterationCountMax;

        if (minIterations <= 0)
            minIterations = 4;
        if (maxIterations <= 0)
            maxIterations = 4;

        // A test bed launch skips the crew bonuses and the HUD nitro update.
        if (GameSettings.instance.testBedLaunched)
            return;

        short driverID = (short)raceCarData.driverNo;
        short mehcanicID = (short)raceCarData.mechanicNo;

        player_crew_info tmpPlayerCrewInfo = null;
        Dictionary<short, player_crew_info> tmpPlayerCrewDic = DataManager.instance.playerCrewInfo;

        // Driver.
        if (tmpPlayerCrewDic.TryGetValue(driverID, out tmpPlayerCrewInfo))
        {
            // Crew level comes from the player's crew properties and selects a row of the crew's
            // level stat table; both lookups throw if the key is missing.
            int tempLevel = tmpPlayerCrewInfo.GetPropTable((short)685);
            game_crew_info tempGCInfo = CrewDataManager.instance.gameCrewInfo[driverID];

            game_crew_level_stat_table_info tempGCLSTInfo = tempGCInfo.GetLevelStatTableInfo();
            game_crew_level_stat_info tempGCLSInfo = tempGCLSTInfo.GetLevelStatTable()[(short)tempLevel];

            int tempGripP1 = tempGCLSInfo.GetPropTable((short)441);
            int tempGripP2 = tempGCLSInfo.GetPropTable((short)442);
            int tempGripP3 = tempGCLSInfo.GetPropTable((short)443);

            int tempAccelP1 = tempGCLSInfo.GetPropTable((short)444);
            int tempAccelP2 = tempGCLSInfo.GetPropTable((short)445);
            int tempAccelP3 = tempGCLSInfo.GetPropTable((short)446);

            int tempSpeedP1 = tempGCLSInfo.GetPropTable((short)447);
            int tempSpeedP2 = tempGCLSInfo.GetPropTable((short)448);
            int tempSpeedP3 = tempGCLSInfo.GetPropTable((short)449);

            // Grip and acceleration bonuses are scaled by 0.001 and speed bonuses by 0.01; e.g. a
            // speed value of 150 adds 1.5.
            carGripP1 += tempGripP1 * 0.001f;
            carGripP2 += tempGripP2 * 0.001f;
            carGripP3 += tempGripP3 * 0.001f;

            carAccelerationP1 += tempAccelP1 * 0.001f;
            carAccelerationP2 += tempAccelP2 * 0.001f;
            carAccelerationP3 += tempAccelP3 * 0.001f;


            carMaxSpeedP1 += tempSpeedP1 * 0.01f;
            carMaxSpeedP2 += tempSpeedP2 * 0.01f;

            // The P3 speed bonus is kept separately so terrain penalties can rebuild top speed
            // including it.
            driverSpeed3 = tempSpeedP3 * 0.01f;
            carMaxSpeedP3 += driverSpeed3;
        }

        // Mechanic.
        if (tmpPlayerCrewDic.TryGetValue(mehcanicID, out tmpPlayerCrewInfo))
        {
            int tempLevel = tmpPlayerCrewInfo.GetPropTable((short)685);  // get player crew

            game_crew_info tempGCInfo = CrewDataManager.instance.gameCrewInfo[mehcanicID];
            game_crew_level_stat_table_info tempGCLSTInfo = tempGCInfo.GetLevelStatTableInfo();
            game_crew_level_stat_info tempGCLSInfo = tempGCLSTInfo.GetLevelStatTable()[(short)tempLevel];

            int tempNitrousVol = tempGCLSInfo.GetPropTable((short)450);
            int tempNitrousPower = tempGCLSInfo.GetPropTable((short)458);
            int tempNitrousCharge = tempGCLSInfo.GetPropTable((short)670);
            int tempNitrousSpeed = tempGCLSInfo.GetPropTable((short)459);


            // The mechanic's volume bonus, scaled by 0.01 and capped at 1, also becomes the
            // ceiling for every car that has this crew entry; charge is scaled by 1e-7, e.g. 5000
            // adds 0.0005 per step.
            nitroVol._Value = Mathf.Min(nitroVol._Value + tempNitrousVol * 0.01f, 1f);
            nitroMaxVol = nitroVol._PlainValue;
            nitrousPower += tempNitrousPower * 0.001f;
            nitroCharge += tempNitrousCharge * 0.0000001f;
            nitroSpeed += tempNitrousSpeed * 0.001f;
        }

        if (isLocalPlayer)
        {
            gameUIHandler.SetNitro(nitroVol._PlainValue);
        }
    }

    /// <summary>
    /// 지형 별로 페널티
    /// </summary>
    void AdjustTerrainPenalty(bool unPaved = false)
    {
        // Returns before initialiseCarData has loaded stats.
        if (raceCarData == null)
        {
            return;
        }

        GetPartGrip();

        switch (currentTerrainType)
        {
            case TerrainType.Asphalt:
                {
                    if (baseGameLogic.isRain())
                    {
                        float tmpGrip = carGrip * raceCarData.penaltyRainOnGrip;
                        rigidBody.collider.material.dynamicFriction = tmpGrip;
                        rigidBody.collider.material.dynamicFriction2 = raceCarData.dynamicFriction2;
                    }
                    else
                    {
                        rigidBody.collider.material.dynamicFriction = carGrip;
                        rigidBody.collider.material.dynamicFriction2 = raceCarData.dynamicFriction2;
                    }

                    // Back on asphalt the local player's top speed returns to base plus the driver
                    // bonus.
                    if (isLocalPlayer)
                    {
                        carMaxSpeedP3 = raceCarData.speedP3 + driverSpeed3;
                        gameUIHandler.SetSpeed3(carMaxSpeedP3);
                    }
                    break;
                }

            case TerrainType.Sand:
            case TerrainType.Snow:
            case TerrainType.Water:
                {
                    // In rain, off-road friction is always reduced but top speed is cut only
                    // inside a penalty area; in dry weather both changes need the penalty area.
                    if (baseGameLogic.isRain())
                    {
                        float tmpGrip = carGrip * raceCarData.penaltyRainOffGrip;
                        float tmpD2 = raceCarData.dynamicFriction2 * raceCarData.penaltyRainOffDynamicFriction;

                        rigidBody.collider.material.dynamicFriction = tmpGrip;
                        rigidBody.collider.material.dynamicFriction2 = tmpD2;

                        if (inTerrainPenaltyArea)
                            PenaltySpeed3();
                    }
                    else if (inTerrainPenaltyArea)
                    {
                        float tmpGrip = carGrip * raceCarData.penaltyGrip;
                        float tmpD2 = raceCarData.dynamicFriction2 * raceCarData.penaltyDynamicFriction;

                        rigidBody.collider.material.dynamicFriction = tmpGrip;
                        rigidBody.collider.material.dynamicFriction2 = tmpD2;

                        PenaltySpeed3();
                    }

                    // Road-edge factors multiply whatever friction was just set, so they stack on
                    // the rain or off-road penalty.
                    if (unPaved)
                    {
                        float tmpGrip = raceCarData.edgeRoadGrip;
                        float tmpD2 = raceCarData.edgeRoadDynamicFriction2;

                        rigidBody.collider.material.dynamicFriction *= tmpGrip;
                        rigidBody.collider.material.dynamicFriction2 *= tmpD2;
                    }
                    break;
                }

            default: break;
        }

    }

    /// <summary>
    /// Only the local player's top speed changes; e.g. speedP3 30, penalty 0.2 and driver bonus 1.5
    /// give 30 * 0.8 + 1.5 = 25.5.
    /// </summary>
    void PenaltySpeed3()
    {
        if (isLocalPlayer)
        {
            carMaxSpeedP3 = raceCarData.speedP3 * (1f - raceCarData.penaltyOffroadSpeed3) + driverSpeed3;
            gameUIHandler.SetSpeed3(carMaxSpeedP3);
        }
    }

    void EmitDust()
    {
        // No dust below speed 2 or on terrains without a dust prefab; in rain, sand and asphalt
        // use their own emitters.
        if (carCurrentSpeed < 2)
            return;

        if (dustEmitter == null)
            return;

        if (currentTerrainType == TerrainType.Sand && baseGameLogic.isRain())
        {
            RainSandDustEmit();
            return;
        }

        if (currentTerrainType == TerrainType.Asphalt && baseGameLogic.isRain())
        {
            RainAsphaltDustEmit();
            return;
        }

        dustEmitterTransform.position = dustEmitSource.position;

        // Ignore frames to save performance
        if (slowHardware)
            emitFrame = !emitFrame;

        if (emitFrame)
            dustEmitter.Emit(1);
    }

    void RainAsphaltDustEmit()
    {
        Transform tmpTransform = rainAsphaltDustEmitter.transform;
        tmpTransform.position = dustEmitSource.position;

        rainAsphaltDustEmitter.Emit();
    }

    /// <summary>
    /// Places each rain sand system on a rear tyre, aligned to the tyre's parent and turned 270
    /// degrees about up, then plays it.
    /// </summary>
    void RainSandDustEmit()
    {
        //왼쪽 바퀴
        Transform tmpTransform2 = rainSandDustEmitterLeft.transform;
        Vector3 tmpTargetPosition = carTyres[2].position;

        tmpTransform2.position = tmpTargetPosition;
        tmpTransform2.rotation = carTyres[2].parent.rotation;
        tmpTransform2.Rotate(Vector3.up, 270);

        rainSandDustEmitterLeft.Play();

        //오른쪽 바퀴
        Transform tmpTransform3 = rainSandDustEmitterRight.transform;
        Vector3 tmpTargetPosition2 = carTyres[3].position;

        tmpTransform3.position = tmpTargetPosition2;
        tmpTransform3.rotation = carTyres[3].parent.rotation;
        tmpTransform3.Rotate(Vector3.up, 270);
        rainSandDustEmitterRight.Play();
    }

	/// <summary>
	/// Moves the shared burst emitter to this car's dust source before emitting one particle.
	/// </summary>
	private void emitNitroBurst()
	{
        nitroBurstEmitterTransform.position = dustEmitSource.position;
        nitroBurstEmitter.Emit(1);
	}

    //Laying skid marks
    void MakeSkidmarks()
    {
        Vector3 tmpVec0 = carTyres[2].position;
        tmpVec0.y -= 0.3f;

        skidMarkEmitterTransform.position = tmpVec0;

        if (skidMarkSafe)
            skidMarkEmitter.Emit(1);

        Vector3 tmpVec1 = carTyres[3].position;
        tmpVec1.y -= 0.3f;

        skidMarkEmitterTransform.position = tmpVec1;

        if (skidMarkSafe)
            skidMarkEmitter.Emit(1);
    }

    // Memory Corruption 발생시 종료
    bool MemoryCorruptionDetected(string errorMessage)
    {
        CylarixHubPlugin.GooglePlayOnDestroy();
        CylarixHubPlugin.CylarixStopSession();
        Application.Quit();
        return true;
    }

    /// <summary>
    /// Enter and exit with Car-tagged objects adjust cntCrash by one each, so the count tracks
    /// current car-to-car contacts.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Car"))
        {
            cntCrash++;
        }
    }

    void OnCollisionStay(Collision other)
    {
    }

    void OnCollisionExit(Collision other)
    {
        if (other.gameObject.CompareTag("Car"))
        {
            cntCrash--;
        }
    }

}
