/*
 * Runs one race scene from setup to finish: it places the camera, spawns and initialises the cars,
 * plays the countdown, tracks lap progress and ranks, applies the rules of each race mode, and
 * records and replays ghost car transforms. Start creates the ghost buffers and launches Init.
 * Init ends by starting beginRaceCountDown or opening a tutorial. The countdown sets ready, and
 * that flag gates the ghost work in Update and FixedUpdate and the camera following in LateUpdate.
 * Lap events arrive through SetCarRaceProgress, which re-sorts carLapInfoData, rebuilds the
 * currentCarToRank map and sends lap completions to the per-mode handlers and to RaceFinish. The
 * race clocks are MTFloat values whose error handler quits the application.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine;

using tellalix.protocol;

using ICSharpCode.SharpZipLib.BZip2;
using System.Linq;
using MTCryptDataType;

/// <summary>
/// Scene controller for one race; it reads its settings from RaceManager.instance.raceData, which
/// must be filled before Awake runs.
/// </summary>
public class BaseGameLogic : MonoBehaviour
{
    // Track data
    public TerrainType baseTerrainType;

    // local car data
    private int numOfPlayer;

    // game start data
    private bool ready;
    /// <summary>
    /// Camera component of mainCam, cached in Awake so the per-frame camera code does not look it
    /// up again.
    /// </summary>
    private Camera mainCamera;
    /// <summary>
    /// World position the camera is moving toward. UpdateCamera fills it from the car and the
    /// offsets below, the behind-view helpers overwrite it, and the movement helpers in LateUpdate
    /// lerp toward it.
    /// </summary>
    private Vector3 mainCamOffset;
    /// <summary>
    /// Awake replaces the X and Z offsets with the components of a 20-unit step backwards along the
    /// camera's forward axis. Init then sets the Y offset to 18, so the defaults written here are
    /// never used.
    /// </summary>
    private float mainCamXOffset = 8.0f;
    private float mainCamYOffset = 12.5f;
    private float mainCamZOffset;
    public Transform mainCam;
    private Transform cameraTarget;
    /// <summary>
    /// Init lowers these FOV bounds to 55 and 30 before the race begins; the speed-based zoom in
    /// UpdateCamera interpolates between them.
    /// </summary>
    private float mainCamMaxFOV = 70;
    private float mainCamMinFOV = 45;
    public float mainCamDamp = 5;
    /// <summary>
    /// Top-view FOV the camera eases toward. It is recomputed every 30th frame from the car's
    /// speed.
    /// </summary>
    private float mainCamTargetFOV = 70;
    /// <summary>
    /// Multiplies the smoothed frame time in the SmoothStep zoom step. Init raises it to 8.5.
    /// </summary>
    private float maxZoomSpeed = 2;
    private bool dynamicZoom = true;
    private Vector3 carAccelDir;
    /// <summary>
    /// Fallback spawn points that initialisePickups uses when the scene has no PickupZone objects.
    /// </summary>
    public Transform[] nitrousSpawns;
    private Transform[] pickupSpawnPoints;
    private GameObject[] pickupObjects;
    private AudioClip[] pickupSounds;
    /// <summary>
    /// Counted by PickupMiniCollect. Once it reaches 3, SpawnPickup always spawns prefab index 0
    /// instead of a random one.
    /// </summary>
    private int cashPickupsCollected;
    private GameObject[] bonusPickupGOs;
    private int bonusCollectCount;
    private int numOfBonusPickup;

    public AudioClip raceCountdownSound;
    public AudioClip lapCompleteSound;
    public AudioClip finalLapSound;
    public AudioClip newBestLapSound;
    public AudioClip raceCompletedSound;
    public AudioClip raceWonSound;

    private StartSoundHandler startSoundHandler;
    /// <summary>
    /// Static flag that allows pausing. Start clears it, Init sets it near the end of setup, and
    /// the local player's finish clears it again.
    /// </summary>
    public static bool pauseReady = false;
    public GameObject[] startCams;
    public GameObject[] reverseCams;
    public GameObject endCam0;
    private Quaternion camRotReset;
    /// <summary>
    /// Taken from GameSettings in Start. At 1.7 or more, the end camera uses a fixed FOV of 35
    /// instead of endCam0's FOV.
    /// </summary>
    private float screenAspect = 0.0f;

    [HideInInspector]
    //UI
    public static GameUIHandler gameUIHandler;
    private GameObject uiIngameGO;
    private GameObject hudGo;

    //game rules
    private RaceData raceData;
    private int numberOfAICars;
    private int playerStartPosition;
    /// <summary>
    /// Car id of the car flagged isLocalPlayer, set in Init. Lap sounds, ghost recording and finish
    /// results are keyed on it.
    /// </summary>
    private int localPlayerCarID;
    private int totalLaps;
    [HideInInspector]
    public bool raceFinished = false;
    private Transform carTrans;
    private CarBaseLogic localCarBaseLogic;

    /// <summary>
    /// Elapsed race time in seconds, Time.time minus raceStartTime, refreshed every physics step
    /// while the race runs. It is stored in an MTFloat with a random key per run; a consistency
    /// failure calls MemoryCorruptionDetected.
    /// </summary>
    private MTFloat raceTime = new MTFloat(0f);
    /// <summary>
    /// Time.time at the moment the race clock starts. It is set half a second after ready, so ghost
    /// timestamps run about 0.5 s ahead of race time.
    /// </summary>
    public MTFloat raceStartTime = new MTFloat(0f);

    /// <summary>
    /// Time.time when ready became true. Both recording and playback use timestamps relative to
    /// this value, so the recorded ghost and the replayed ghost line up.
    /// </summary>
    public float ghostStartTime;
    /// <summary>
    /// Indexed by car number. It holds the Time.time when that car's current lap began, and
    /// SetCarRaceProgress subtracts it to get each lap time.
    /// </summary>
    private float[] carLapStartTime;

    [HideInInspector]
    public bool postRaceCountdownFinished = false;

    [HideInInspector]
    public static float directionOfCamera;

    /// <summary>
    /// Lap progress for each car, indexed by current rank. Array.Sort reorders it on every progress
    /// update, and each entry carries its carNo and index.
    /// </summary>
    private CarLapInfo[] carLapInfoData;
    /// <summary>
    /// Inverse of carLapInfoData: maps a car number to its current rank, which is also its index in
    /// carLapInfoData. It is rebuilt after every sort.
    /// </summary>
    private int[] currentCarToRank;
    private RaceMode raceMode;
    /// <summary>
    /// Number of finishers so far in Normal and Boss modes, compared with clearCutLine in
    /// RaceFinish(int).
    /// </summary>
    private int numOfFinishedPlayer;

    //RaceMode.Boss
    private int clearCutLine = 0;

    // RaceMode.Elimination
    private float remainEliminationTime = 0.0f;
    private float eliminationTime;
    private int remainPlayer;

    /// <summary>
    /// Elimination bookkeeping: row lap-1, column rank holds the car number that completed that lap
    /// at that rank. -1 marks an empty slot.
    /// </summary>
    private int[,] cutSafePerLap;
    /// <summary>
    /// Indexed by car number; false once the car has been cut.
    /// </summary>
    private bool[] remainPlayerAgainstCut;
    private int fastedCutLap;
    /// <summary>
    /// Cars not yet cut. It starts at numOfPlayer, and at 1 or fewer the remaining car wins alone.
    /// </summary>
    private int numOfCutTailSurvivor;

    // RaceMode.TimeExtend
    private float remainExtendedTime;
    /// <summary>
    /// missionParams in milliseconds. Index 0 is the starting allowance, and index n is the bonus
    /// for completing lap n.
    /// </summary>
    private int[] extendedTime;
    /// <summary>
    /// Turned on at the race start and off on expiry or on the local finish; TimeExtendTimer and
    /// TimeExtendLapComplete do nothing while it is off.
    /// </summary>
    private bool isTimeExtendedActive;

    /// <summary>
    /// The declaration order is the order TimeExtendTimer relies on: None &lt; w1 &lt; … &lt; w5
    /// &lt; w10 &lt; Init, and each warning branch needs the current value to be at or above its
    /// own level.
    /// </summary>
    private enum timeExtendedWarningType {
        None,
        w1,
        w2,
        w3,
        w4,
        w5,
        w10,
        Init,
    }
    /// <summary>
    /// Init is above w10, so the first warning to fire is the 10-second one.
    /// </summary>
    private timeExtendedWarningType timeExtendedWarning = timeExtendedWarningType.Init;

    //Wheather
    private int rainParticleCount = 0;

    //LAP RANK
    private UILabel labelRemainTimeText;
    private Transform trLapRank;
    private UILabel label1Rank;
    private UILabel label1LapTime;
    private UILabel label2Rank;
    private UILabel label2LapTime;
    private UILabel label3Rank;
    private UILabel label3LapTime;
    private Color rankColor = new Color(0.588235F, 1.0F, 1.0F);
    private List<AvgLapTime> copyList = new List<AvgLapTime>();
    /// <summary>
    /// Average lap time in seconds of each ranked opponent, filled in Init for League and Challenge
    /// races. SetTrackLapTime compares the player against it.
    /// </summary>
    private List<AvgLapTime> avgLapTimeList = new List<AvgLapTime>();
    /// <summary>
    /// One opponent's id paired with a time in seconds. The same type holds a per-lap average in
    /// avgLapTimeList and a projected total in copyList.
    /// </summary>
    public class AvgLapTime
    {
        public long id;
        public Decimal avgTime;
        public AvgLapTime(long id, Decimal avgTime)
        {
            this.id = id;
            this.avgTime = avgTime;
        }
    }
    #region GHOST
    /// <summary>
    /// Holds the ghost bytes read by ghostDeserialize.
    /// </summary>
    private MemoryStream replayStream;
    /// <summary>
    /// Receives the local car's recorded states through bw. convertByteArray compresses its
    /// contents.
    /// </summary>
    private MemoryStream recordStream;
    private BinaryWriter bw;
    public static bool soundState = true;

    public enum SkyTex
    {
        sky,
        sky_n
    }

    //for custome deserialize
    public struct State
    {
        /// <summary>
        /// One ghost sample. It is written as a double, seven floats and a bool, which BinaryWriter
        /// packs into 8 + 28 + 1 = 37 bytes per record.
        /// </summary>
        public double timestamp;

        public Vector3 pos;
        public Quaternion rot;
        public bool nitro;
    }

    /// <summary>
    /// Ghost samples in timestamp order. Only the modes that Start sets up create this list.
    /// </summary>
    private List<State> replayList;

    /// <summary>
    /// Network.time at the last Pause and the last Resume. Resume uses them to shift the network
    /// clock by the length of the pause.
    /// </summary>
    private static double lastPauseTime;
    private static double lastResumetime;
    private static double pausedTime;

    /// <summary>
    /// Exposes the replay list object itself, not a copy.
    /// </summary>
    public List<State> ghostState
    {
        get { return this.replayList; }
    }
    #endregion	//GHOST

    /// <summary>
    /// Set by OnCrewSkip; it ends WaitCrewBonusShow early.
    /// </summary>
    private bool crewSkip = false;

    public Vector3 orgMainCameraLocalEulerAngle;

    public SkyTex skyTexName;
    /// <summary>
    /// Chooses between the reverse and the start camera sets and between the ReverseObject and
    /// ForwardObject tags.
    /// </summary>
    private bool isReverse;
    private Transform trCrewBonus;
    /// <summary>
    /// View and control modes seen last frame; LateUpdate compares them with the current settings
    /// to detect a change.
    /// </summary>
    private GameSettings.ViewMode preViewMode;
    private GameSettings.ControlMode preControlMode;

    /// <summary>
    /// Runs before Start, so raceData, the camera offsets and the start pose are ready before the
    /// Init coroutine and the first LateUpdate. It expects a scene object named MPNames.
    /// </summary>
    private void Awake()
    {
        GameObject lastName = GameObject.Find("MPNames");
        lastName.transform.localScale = Vector3.one;

        firstNetworkLocalTime = 0;

        // raceData is cached here, and every later step of the race reads it.
        raceData = RaceManager.instance.raceData;
        isReverse = raceData.isReverseTrack;

        GameObject startPosObj;
        if (isReverse) {
            startPosObj = reverseCams[0];
        } else {
            startPosObj = startCams[0];
        }

        orgMainCameraLocalEulerAngle = mainCam.camera.transform.localEulerAngles;

        mainCamera = mainCam.camera;
        camRotReset = mainCam.rotation;
        // The offset places the camera 20 units behind itself along its scene-authored forward
        // axis, so top view keeps the viewing angle the scene was built with.
        float mainCameraDistance = 20;
        Vector3 offsetDist = new Vector3(0, 0, 0) + -mainCam.forward * mainCameraDistance;
        mainCamXOffset = offsetDist.x;
        mainCamYOffset = offsetDist.y;
        mainCamZOffset = offsetDist.z;

        // Auto adjust the direction of the camera based on track
        directionOfCamera = 90 - Vector3.Angle(Vector3.Scale(mainCam.forward, new Vector3(1, 0, 1)), new Vector3(0, 0, 1));
        // directionOfCamera was computed above from the camera's authored orientation, before the
        // camera is moved to the start pose. It is 90 minus the angle between the flattened
        // forward and +Z, so a forward along +Z gives 90 and one along +X gives 0. The move has to
        // come after that computation.
        mainCam.position = startPosObj.transform.position;
        mainCam.rotation = startPosObj.transform.rotation;
        mainCam.camera.fieldOfView = startPosObj.camera.fieldOfView;
        // Recording the current modes here prevents LateUpdate from treating the first frame as a
        // mode change.
        preViewMode = GameSettings.instance.viewMode;
        preControlMode = GameSettings.instance.controlMode;
    }

    /// <summary>
    /// Loads the sky texture from the Resources folder SkyTexture, using "sky_r" in rain and
    /// otherwise the name of skyTexName. It does nothing when the scene has no object named sky.
    /// </summary>
    private void LoadSkyTexture()
    {
        string texName = string.Empty;
        if (isRain())
        {
            texName = "sky_r";
        }
        else
        {
            texName = skyTexName.ToString();
        }

        GameObject skyGO = GameObject.Find("sky");
        if (skyGO != null)
        {
            Texture2D skyTex = Resources.Load("SkyTexture/" + texName, typeof(Texture2D)) as Texture2D;
            skyGO.renderer.material.mainTexture = skyTex;
            skyGO.renderer.enabled = true;
        }
    }

    /// <summary>
    /// Frees the sky texture asset and hides the sky renderer, but only outside behind view,
    /// because behind view needs the sky.
    /// </summary>
    private void UnLoadSkyTexture()
    {
        if (GameSettings.instance.viewMode == GameSettings.ViewMode.BEHIND_VIEW)
        {
            return;
        }

        string texName = string.Empty;
        if (isRain())
        {
            texName = "sky_r";
        }
        else
        {
            texName = skyTexName.ToString();
        }

        GameObject skyGO = GameObject.Find("sky");
        if (skyGO != null)
        {
            Resources.UnloadAsset(skyGO.renderer.material.mainTexture);
            skyGO.renderer.material.mainTexture = null;
            skyGO.renderer.enabled = false;
        }
    }

    /// <summary>
    /// Keys the encrypted race clocks, sets the frame rate, prepares ghost buffers for the modes
    /// that record or replay, and starts Init.
    /// </summary>
    void Start()
    {
        // Check for cheating
        raceTime.SetCryptErrorHandler(MemoryCorruptionDetected);
        // A new random key on each run means the stored encrypted bytes of the race clocks differ
        // from run to run.
        raceTime.SetCryptKey((uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue));

        raceStartTime.SetCryptErrorHandler(MemoryCorruptionDetected);
        raceStartTime.SetCryptKey((uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue));

        Application.targetFrameRate = Common.Def.InGameFrameRate;

        screenAspect = GameSettings.instance.screenAspect;

        raceMode = raceData.raceMode;
        switch (raceMode)
        {
            case RaceMode.League:
            case RaceMode.Cup:
            case RaceMode.Practice:           
                // League, Cup and Practice record the local car and also replay a stored ghost;
                // the clan modes below prepare the same record and replay buffers.
                replayStream = new MemoryStream();
                recordStream = new MemoryStream();
                bw = new BinaryWriter(recordStream);

                // The list must exist before ghostDeserialize runs, because that method appends to
                // it.
                replayList = new List<State>();
                ghostDeserialize();
                break;
            case RaceMode.ClanRecord:
            case RaceMode.ClanAttack:
            case RaceMode.ClanDefence:
                recordStream = new MemoryStream();
                bw = new BinaryWriter(recordStream);

                replayList = new List<State>();
                ghostDeserialize();
                break;
        }

        // These statics outlive the scene, so each race resets them here before Init starts.
        soundState = true;
        pauseReady = false;

        StartCoroutine(Init());

    }

    /// <summary>
    /// Tells the other peers that the countdown is starting, then polls every 0.01 s until
    /// NetworkGameManager reports readyToCount.
    /// </summary>
    private IEnumerator WaitForOthersReady()
    {
        NetworkGameManager.instance._networkView.RPC("OnCountDownStart", RPCMode.Others);

        while (NetworkGameManager.instance.readyToCount == false)
        {
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// The countdown sequence: an optional peer sync, 2 s, the UI countdown, 1 s, an optional team
    /// skill, the start sound and camera placement, three 1-second waits, ready, then 0.5 s more
    /// before the race clock starts. Init or StartRaceCountDown starts it.
    /// </summary>
    private IEnumerator beginRaceCountDown()
    {
        if (raceFinished)
        {
            yield break;
        }

        if (GameManager.isPlayBlueToothRace)
        {
            yield return StartCoroutine(WaitForOthersReady());
        }
        

        yield return new WaitForSeconds(2);

        gameUIHandler.StartRaceCountdown();
        yield return new WaitForSeconds(1);

        
        // The team skill intro runs only when its level, volume and duration are all positive.
        if (raceData.teamSkillLv > 0 && raceData.teamSkillVol > 0 && raceData.teamSkillDur > 0)
        {
            yield return StartCoroutine(gameUIHandler.PrepareManager());
            WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.TEAM_SKILL); 

            gameUIHandler.ActiveTeamSkill(true);
        }

        startSoundHandler.SoundTrigger();


        GameSettings.ViewMode viewMode = GameSettings.instance.viewMode;
        // Behind view: the camera goes 12 units along the negative right axis of the car and 9
        // units above it, then looks at a point targetPosOffsetY above the car. A lerp or slerp
        // factor of 1 jumps straight to the target.
        if (viewMode == GameSettings.ViewMode.BEHIND_VIEW) {
            float offsetDist = 12.0f;

            mainCamOffset = (cameraTarget.position - (cameraTarget.right * offsetDist));
            mainCamOffset.y = cameraTarget.position.y + 9;
            mainCam.position = Vector3.Lerp(mainCam.position, mainCamOffset, 1);

            Vector3 targetPos = cameraTarget.position;
            targetPos.y += targetPosOffsetY;

            Quaternion rotation = Quaternion.LookRotation(targetPos - mainCamera.transform.position);
            mainCamera.transform.rotation = Quaternion.Slerp(mainCamera.transform.rotation, rotation, 1);
            mainCamera.fieldOfView = 50;
        }
        else
        {
            // Top view snaps to mainCamOffset, which UpdateCamera computed during the countdown
            // frames in LateUpdate.
            mainCam.position = Vector3.Lerp(mainCam.position, mainCamOffset, 1);
            Camera.main.fieldOfView = mainCamMinFOV;
            mainCam.rotation = camRotReset;
        }
        gameUIHandler.SendMessage("SetCameraMove");

        yield return new WaitForSeconds(1);

        yield return new WaitForSeconds(1);

        yield return new WaitForSeconds(1);

        // From here on, Update, FixedUpdate and the camera follow in LateUpdate become active.
        ready = true;
        gameUIHandler.SendMessage("SetReady");
        ghostStartTime = Time.time;


        // Every Car-tagged object receives SetReady through SendMessage, so each car starts in the
        // same frame.
        GameObject[] carGOs = GameObject.FindGameObjectsWithTag("Car");
        foreach (GameObject carObj in carGOs)
        {
            carObj.GetComponent<CarBaseLogic>().SendMessage("SetReady");
        }


        GameObject[] ghostCarGOs = GameObject.FindGameObjectsWithTag("GhostCar");
        foreach (GameObject carObj in ghostCarGOs)
        {
            carObj.GetComponent<CarBaseLogic>().SendMessage("TweenGhostShaderAlpha");
        }


        yield return new WaitForSeconds(0.5f);

        startSoundHandler.DestroyOneThing();

        // ActiveMessage is invoked by its name, so renaming that method stops this call from
        // reaching it.
        Invoke("ActiveMessage", 0.5f);

        raceStartTime._Value = Time.time;

        // In a Bluetooth race the start time is stored locally and sent to the peers together with
        // this car's network view id.
        if (GameManager.isPlayBlueToothRace)
        {
            NetworkViewID nvid = NetworkGameManager.instance.myCarNVID;
            RaceManager.instance.raceData.myRaceStartTime = raceStartTime._Value;
            NetworkGameManager.instance._networkView.RPC("SetRaceStartTime", RPCMode.Others, new object[] { nvid, raceStartTime._PlainValue });
        }
        // The time-extension countdown starts together with the race clock, not earlier in the
        // countdown.
        isTimeExtendedActive = true;

        // Every car's first lap timer starts at the race start, so the first lap time is measured
        // from this moment.
        for (int carNum = 0; carNum < numOfPlayer; carNum++) {
            carLapStartTime[carNum] = raceStartTime._PlainValue;
        }
    }

    #region Cam controls

    /// <summary>
    /// Moves the camera toward a point 12 units along the car's negative right axis and 9 units
    /// above it. The step grows with speed: at 30 units/s and a 0.02 s frame t = 0.6, and at rest t
    /// = 0, so the camera stays where it is. Vector3.Slerp clamps t at 1.
    /// </summary>
    private void SetCameraBehindViewStaticPos()
    {
        if (cameraTarget == null)
        {
            return;
        }
        float tmpTime = Time.deltaTime;
        float offsetDist = 12.0f;

        mainCamOffset = (cameraTarget.position - (cameraTarget.right * offsetDist));
        mainCamOffset.y = cameraTarget.position.y + 9;


        float lerpVal = tmpTime * cameraTarget.rigidbody.velocity.magnitude;
        Vector3 pos = Vector3.Slerp(mainCam.position, mainCamOffset, lerpVal);
        mainCam.position = pos;
    }

    /// <summary>
    /// The same behind-view target, approached at a fixed rate: mainCamDamp 5 with a 0.02 s frame
    /// gives t = 0.1 per frame, whatever the car's speed.
    /// </summary>
    private void SetCameraBehindViewDynamicPos()
    {
        if (cameraTarget == null)
        {
            return;
        }

        float offsetDist = 12.0f;

        mainCamOffset = (cameraTarget.position - (cameraTarget.right * offsetDist));
        mainCamOffset.y = cameraTarget.position.y + 9;

        mainCam.position = Vector3.Slerp(mainCam.position, mainCamOffset, Time.deltaTime * mainCamDamp);
    }

    /// <summary>
    /// Eases the top-view camera toward the mainCamOffset computed by UpdateCamera on the previous
    /// frame.
    /// </summary>
    private void SetCameraTopView() {
        mainCam.position = Vector3.Lerp(mainCam.position, mainCamOffset, Time.deltaTime * mainCamDamp);
    }

    /// <summary>
    /// Computes the camera target, rotation and FOV for the current mode. After the post-race
    /// countdown it pins the camera to endCam0. It needs localCarBaseLogic, which Init sets
    /// together with cameraTarget.
    /// </summary>
    private void UpdateCamera()
    {
        if (!cameraTarget)
            return;

        if (postRaceCountdownFinished) {
            mainCam.position = endCam0.transform.position;
            mainCam.rotation = endCam0.transform.rotation;
            // On screens with an aspect of 1.7 or wider, the end camera uses a narrower fixed FOV
            // of 35.
            if (screenAspect >= 1.7f) {
                mainCam.camera.fieldOfView = 35.0f;
            } else {
                mainCam.camera.fieldOfView = endCam0.camera.fieldOfView;
            }
            mainCam.camera.farClipPlane = endCam0.camera.farClipPlane;
            return;
        }

        // The lag term is min(speed, 15) × 0.5, so a car at 10 gives 5 units and any speed at or
        // above 15 gives the cap of 7.5.
        GameSettings.ViewMode viewMode = GameSettings.instance.viewMode;

        // Lag turns car such that the camera will be on top of the ground making it look weird. This limits the amount it goes forwards.
        float lagOffset = Mathf.Min(localCarBaseLogic.carCurrentSpeed, 15) * 0.5f;

        if (!ready) {
            // While counting down, bring camera above player, up close to the player.
            mainCamOffset = cameraTarget.position + (cameraTarget.right * lagOffset);
            // The lagged car position plus the three offsets from Awake and Init is the top-view
            // spot; LateUpdate snaps there during the countdown.
            mainCamOffset.y = cameraTarget.position.y + 0.0f;
            mainCamOffset.x = mainCamOffset.x + mainCamXOffset;
            mainCamOffset.y = mainCamOffset.y + mainCamYOffset;
            mainCamOffset.z = mainCamOffset.z + mainCamZOffset;
        } else {
            if (viewMode == GameSettings.ViewMode.TOP_VIEW) {
                // When playing, top view
                mainCamOffset = cameraTarget.position + (cameraTarget.right * lagOffset);
                mainCamOffset.y = cameraTarget.position.y + 0.0f;
                mainCamOffset.x = mainCamOffset.x + mainCamXOffset;
                mainCamOffset.y = mainCamOffset.y + mainCamYOffset;
                mainCamOffset.z = mainCamOffset.z + mainCamZOffset;

                // Dynamically change Camera FOV based off velocity
                if (ready && Time.frameCount % 30 == 0) {
                    // With Init's bounds of 55 and 30, speed 10 gives 10 × 0.05 × 25 + 30 = 42.5,
                    // and speed 20 already reaches 55. Faster speeds are clamped to the maximum.
                    mainCamTargetFOV = cameraTarget.rigidbody.velocity.magnitude * 0.05f * (mainCamMaxFOV - mainCamMinFOV) + mainCamMinFOV;
                    if (mainCamTargetFOV > mainCamMaxFOV) {
                        mainCamTargetFOV = mainCamMaxFOV;
                    }
                }
                if (ready && dynamicZoom) {
                    // SmoothStep with a small fraction eases the FOV part of the way toward the
                    // target each frame instead of jumping.
                    mainCamera.fieldOfView = Mathf.SmoothStep(mainCamera.fieldOfView, mainCamTargetFOV, Time.smoothDeltaTime * maxZoomSpeed);
                }

            } else if (viewMode == GameSettings.ViewMode.BEHIND_VIEW) {
                lagOffset = 12.0f;

                // The S key toggles between smoothed look-at and a hard LookAt on the car.
                if (Input.GetKeyUp(KeyCode.S)) {
                    smoothing = !smoothing;
                }

                if (smoothing) {
                    Vector3 targetPos = cameraTarget.position;
                    targetPos.y += targetPosOffsetY;

                    // The camera aims at a point targetPosOffsetY above the car. The slerp turns
                    // it part of the way each frame, and the behind-view FOV stays at 50.
                    Quaternion rotation = Quaternion.LookRotation(targetPos - mainCamera.transform.position);

                    mainCamera.transform.rotation = Quaternion.Slerp(mainCamera.transform.rotation, rotation, Time.deltaTime * smoothAngle);
                    mainCamera.fieldOfView = 50;
                } else {
                    mainCamera.transform.LookAt(cameraTarget);
                }
            }
        }

    }
    #endregion

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs after car movement. It handles the debug keys and view changes, moves the camera,
        // then lets UpdateCamera set the target and rotation for the next frame. The P key
        // switches behind view between speed-scaled and fixed-rate follow.
        if (Input.GetKeyUp(KeyCode.P))
        {
            behindViewCameraDynamicPos = !behindViewCameraDynamicPos;
        }

        // The B key swaps between top and behind view; other view modes are left alone.
        if (Input.GetKeyUp(KeyCode.B)) {
            if (GameSettings.instance.viewMode == GameSettings.ViewMode.TOP_VIEW) {
                GameSettings.instance.viewMode = GameSettings.ViewMode.BEHIND_VIEW;
            } else if (GameSettings.instance.viewMode == GameSettings.ViewMode.BEHIND_VIEW) {
                GameSettings.instance.viewMode = GameSettings.ViewMode.TOP_VIEW;
            }
        }

        GameSettings.ViewMode viewMode = GameSettings.instance.viewMode;
        GameSettings.ControlMode controlMode = GameSettings.instance.controlMode;

        // On a view or control change the controls are rebuilt and the camera jumps straight to
        // the new view instead of easing, and the sky texture is loaded or freed to match.
        if (preViewMode != viewMode || controlMode != preControlMode)
        {
            gameUIHandler.SetControlScheme();

            if (viewMode == GameSettings.ViewMode.TOP_VIEW) {
                // UpdateCamera is called first so that mainCamOffset holds the top-view position
                // before the camera snaps to it.
                UpdateCamera();
                
                mainCam.position = mainCamOffset;
                mainCam.rotation = camRotReset;

                UnLoadSkyTexture();
            } else if (viewMode == GameSettings.ViewMode.BEHIND_VIEW) {
                Vector3 BVcamDistance = new Vector3(12.0f, 9.0f, 0);
                mainCamOffset = (cameraTarget.position - (cameraTarget.right * BVcamDistance.x));
                mainCamOffset.y = cameraTarget.position.y + BVcamDistance.y;

                mainCam.position = mainCamOffset;
                LoadSkyTexture();
            }

            preViewMode = viewMode;
            preControlMode = controlMode;

        }

        // Camera following runs only after the countdown; before that, the camera keeps the start
        // pose set in Awake and beginRaceCountDown.
        if (ready) {
            if (viewMode == GameSettings.ViewMode.TOP_VIEW) {
                SetCameraTopView();
            } else if (behindViewCameraDynamicPos == false) {
                SetCameraBehindViewStaticPos();
            } else {
                SetCameraBehindViewDynamicPos();
            }
        }
        UpdateCamera();
    }

    /// <summary>
    /// Plays the ghost back once per rendered frame while the race runs. ClanDefence plays a ghost
    /// even though FixedUpdate never records in that mode.
    /// </summary>
    private void Update()
    {
        if (ready && raceFinished == false)
        {
            switch (raceMode)
            {
                case RaceMode.League:
                case RaceMode.Cup:
                case RaceMode.ClanRecord:
                case RaceMode.ClanAttack:
                case RaceMode.ClanDefence:
                case RaceMode.Practice:
                    UpdateGhostCar();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Advances the race clock on physics steps and, depending on the mode, ticks the
    /// time-extension timer or records the local car.
    /// </summary>
    void FixedUpdate()
    {
        if (ready && raceFinished == false)
        {
            raceTime._Value = Time.time - raceStartTime._PlainValue;
            switch (raceMode)
            {
                case RaceMode.TimeExtend:
                case RaceMode.Reverse:
                case RaceMode.ClanMission:
                    TimeExtendTimer();
                    break;

                case RaceMode.League:
                case RaceMode.Cup:
                case RaceMode.ClanRecord:
                case RaceMode.ClanAttack:
                case RaceMode.Practice:
                    // Ghost samples use time since ghostStartTime, the same base that
                    // UpdateGhostCar uses for playback.
                    RecordCarTrans(Time.time - ghostStartTime);
                    break;
            }
        }

        if (raceFinished)
        {
            switch (raceMode)
            {
                case RaceMode.League:
                case RaceMode.Cup:
                case RaceMode.ClanRecord:
                case RaceMode.ClanAttack:
                    // After the finish, recording goes on for one more second past the time stored
                    // in raceData.raceTime[0], so the recorded ghost crosses the line rather than
                    // stopping on it.
                    if (Time.time - raceStartTime._PlainValue - raceData.raceTime[0]._PlainValue < 1.0f)
                    {
                        raceTime._Value = Time.time - raceStartTime._PlainValue;
                        RecordCarTrans(Time.time - ghostStartTime);
                    }

                    break;
                default:
                    break;
            }
        }
    }
    
    //network time
    private bool smoothing = true;
    private bool behindViewCameraDynamicPos = true;
    public float targetPosOffsetY = 5.0f;
    public float smoothAngle = 100.0f;
    /// <summary>
    /// Network.time at which the replay clock was anchored. Resume moves it forward by each pause's
    /// length.
    /// </summary>
    public static double firstNetworkLocalTime;

    /// <summary>
    /// Pause and Resume together make getNetworkTime skip paused time. For example, pausing at
    /// 100.0 and resuming at 103.5 moves the anchor forward by 3.5 s.
    /// </summary>
    public static void Pause()
    {
        lastPauseTime = Network.time;
    }

    public static void Resume()
    {
        lastResumetime = Network.time;
        firstNetworkLocalTime += lastResumetime - lastPauseTime;

        pausedTime += lastResumetime - lastPauseTime;
    }

    public void ChangeStartSoundVolume()
    {
        if (soundState)
        {
            startSoundHandler.ChangeVolume();
        }
    }

    /// <summary>
    /// Anchors the replay clock to the first ghost sample. replayList needs at least one state at
    /// this point.
    /// </summary>
    public void setNetworkTime()
    {
        State firstData = replayList[0];
        firstNetworkTime = firstData.timestamp;
        firstNetworkLocalTime = Network.time;
    }

    //for ghost play;
    public void ghostDeserialize()
    {
        // Parses 37-byte records until the stream ends. A read error or a failing ghost table call
        // ends parsing silently, and any states already added stay in replayList.
        try
        {
            replayStream = new MemoryStream(raceData.ghostPlayTable.GetGhostInfo());
            BinaryReader binaryReader = new BinaryReader(replayStream);

            while (replayStream.Position < replayStream.Length)
            {
                State state;
                state.timestamp = binaryReader.ReadDouble();
                state.pos = new Vector3(binaryReader.ReadSingle(), binaryReader.ReadSingle(), binaryReader.ReadSingle());
                state.rot = new Quaternion(binaryReader.ReadSingle(), binaryReader.ReadSingle(), binaryReader.ReadSingle(), binaryReader.ReadSingle());
                state.nitro = binaryReader.ReadBoolean();

                replayList.Add(state);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns the first ghost timestamp plus the Network.time elapsed since the anchor, with
    /// pauses removed by Resume.
    /// </summary>
    private double getNetworkTime()
    {
        return (double)(firstNetworkTime + (Network.time - firstNetworkLocalTime));
    }

    /// <summary>
    /// Index of the sample that starts the segment being played. It only moves forward, so playback
    /// never rewinds.
    /// </summary>
    int ghostPlaySequence = 0;
    double firstNetworkTime = 0;
    /// <summary>
    /// Places the ghost car by interpolating between two consecutive samples around the time since
    /// ghostStartTime. It does nothing when fewer than two samples remain, while paused, or when
    /// there is no ghost car object.
    /// </summary>
    private void UpdateGhostCar()
    {
        if (replayList.Count <= ghostPlaySequence + 1)
        {
            return;
        }

        if (Time.timeScale == 0) {
            return;
        }

        if (raceData.ghostCarGo == null) {
            return;
        }

        double race_time = Time.time - ghostStartTime;

        State requestData = replayList[ghostPlaySequence + 1];
        State firstData = replayList[ghostPlaySequence];

        double diff = requestData.timestamp - firstData.timestamp;
        float t = 0.0f;

        Transform gc = raceData.ghostCarGo.transform;

        if (race_time >= requestData.timestamp)
        {
            // Skips every sample whose successor is already in the past, so a long frame catches
            // the ghost up instead of lagging behind.
            while (replayList.Count > ghostPlaySequence + 1 && replayList[ghostPlaySequence + 1].timestamp < race_time)
            {
                ghostPlaySequence++;
            }

            if (replayList.Count <= ghostPlaySequence + 1)
            {
                return;
            }

            requestData = replayList[ghostPlaySequence + 1];
            firstData = replayList[ghostPlaySequence];

            // Near-zero gaps keep t at 0 rather than dividing by almost nothing.
            if (diff > 0.0001)
            {
                t = (float)((race_time - (double)firstData.timestamp) / diff);
            }

            Vector3 startPos = firstData.pos;
            Vector3 endPos = requestData.pos;

            Quaternion startRot = firstData.rot;
            Quaternion endRot = requestData.rot;

            gc.localPosition = Vector3.Lerp(startPos, endPos, t);
            gc.localRotation = Quaternion.Slerp(startRot, endRot, t);
        } else
        {
            // Between samples at 1.0 s and 1.1 s, a race time of 1.04 gives t = 0.04 / 0.1 = 0.4,
            // which places the ghost 40 % of the way along. A time before the first sample gives a
            // negative t, which Lerp and Slerp clamp to 0.
            if (diff > 0.0001)
            {
                t = (float)((race_time - (double)firstData.timestamp) / diff);
            }

            Vector3 startPos = firstData.pos;
            Vector3 endPos = requestData.pos;

            Quaternion startRot = firstData.rot;
            Quaternion endRot = requestData.rot;

            gc.localPosition = Vector3.Lerp(startPos, endPos, t);
            gc.localRotation = Quaternion.Slerp(startRot, endRot, t);
        }
    }

    /// <summary>
    /// Writes one sample of the local car's transform and nitro flag. Frames while the time scale
    /// is zero are skipped, so the recording holds no paused frames.
    /// </summary>
    private void RecordCarTrans(double race_time)
    {
        if (Time.timeScale == 0)
        {
            return;
        }
        GhostSerialize(race_time, carTrans.localPosition, carTrans.localRotation, localCarBaseLogic.controlFireNitro);
    }

    /// <summary>
    /// The field order must match the read order in ghostDeserialize exactly, or every later record
    /// would be misread.
    /// </summary>
    public void GhostSerialize(double timestamp, Vector3 pos, Quaternion rot, bool nitro)
    {
        bw.Write(timestamp);
        bw.Write(pos.x);
        bw.Write(pos.y);
        bw.Write(pos.z);
        bw.Write(rot.x);
        bw.Write(rot.y);
        bw.Write(rot.z);
        bw.Write(rot.w);
        bw.Write(nitro);
    }

    /// <summary>
    /// Produces a 4-byte length of the uncompressed data followed by its BZip2-compressed bytes.
    /// For example, 100 samples give a prefix of 3700. Closing the zip stream flushes it, and
    /// MemoryStream.ToArray still works on a closed stream.
    /// </summary>
    public byte[] convertByteArray()
    {
        MemoryStream outputStream = new MemoryStream();
        BinaryWriter outputWw = new BinaryWriter(outputStream);

        outputWw.Write((int)recordStream.Length);

        BZip2OutputStream outputZipStream = new BZip2OutputStream(outputStream);
        outputZipStream.Write(recordStream.ToArray(), 0, (int)recordStream.Length);
        outputZipStream.Close();

        return outputStream.ToArray();
    }

    /// <summary>
    /// Counts down each elimination interval. On expiry it shortens the next interval by 1 s and
    /// removes the car ranked last among those left; with 10 s, the next round lasts 9 s. When one
    /// car remains, the mission is cleared and the race ends.
    /// </summary>
    private void EliminationTimer() {
        if (raceFinished) {
            return;
        }

        remainEliminationTime -= Time.deltaTime;
        if (remainEliminationTime <= 0) {
            eliminationTime -= 1;
            remainEliminationTime = eliminationTime;

            if (remainPlayer > 1) {
                gameUIHandler.SetPlayerCount(remainPlayer, numOfPlayer);

                for (int carNum = 0; carNum < numOfPlayer; carNum++) {
                    // The last remaining place has rank remainPlayer - 1 because ranks are
                    // 0-based.
                    if (currentCarToRank[carNum] == remainPlayer - 1) {
                        gameUIHandler.ShowMessage(Localization.Localize("MIG_CAR") + carNum + " " + Localization.Localize("MIG_WAS_ELIMINATED"), 1.0f);
                        StartCoroutine(StopCar(carNum));
                        remainPlayer--;
                        break;
                    }
                }
            } else {
                raceData.missionClear = true;
                RaceFinish();
            }
        }
        gameUIHandler.SetRemainTime(remainEliminationTime);
    }

    /// <summary>
    /// Counts the time allowance down each physics step. On reaching zero it fails the mission
    /// through StopTimeExtended. Otherwise it shows each countdown warning once as it passes its
    /// threshold.
    /// </summary>
    private void TimeExtendTimer() {
        if (isTimeExtendedActive) {
            remainExtendedTime -= Time.deltaTime;

            if (remainExtendedTime <= 0) {
                gameUIHandler.ShowMessage(Localization.Localize("MIG_FAIL_TO_TIME_EXTEND"), 2);
                remainExtendedTime = 0;
                isTimeExtendedActive = false;
                gameUIHandler.HideRemainTime();

                StartCoroutine(StopTimeExtended());
            } else {
                // Each branch lowers timeExtendedWarning by one level, so each message fires once.
                // For example, dropping through 10.5 shows "10" and moves to w5, and 5.5 then
                // shows "5".
                if (remainExtendedTime <= 10.5f && timeExtendedWarning >= timeExtendedWarningType.w10) {
                    gameUIHandler.ShowMessage(string.Format(Localization.Localize("MIG_SECONDS_LEFT"), 10), 2, true, Color.red);
                    timeExtendedWarning = timeExtendedWarningType.w5;
                } else if (remainExtendedTime <= 5.5f && timeExtendedWarning >= timeExtendedWarningType.w5) {
                    gameUIHandler.ShowMessage(string.Format(Localization.Localize("MIG_SECONDS_LEFT"), 5), .9f, true, Color.red);
                    timeExtendedWarning = timeExtendedWarningType.w4;
                } else if (remainExtendedTime <= 4.5f && timeExtendedWarning >= timeExtendedWarningType.w4) {
                    gameUIHandler.ShowMessage(string.Format(Localization.Localize("MIG_SECONDS_LEFT"), 4), .8f, true, Color.red);
                    timeExtendedWarning = timeExtendedWarningType.w3;
                } else if (remainExtendedTime <= 3.4f && timeExtendedWarning >= timeExtendedWarningType.w3) {
                    gameUIHandler.ShowMessage(string.Format(Localization.Localize("MIG_SECONDS_LEFT"), 3), .7f, true, Color.red);
                    timeExtendedWarning = timeExtendedWarningType.w2;
                } else if (remainExtendedTime <= 2.4f && timeExtendedWarning >= timeExtendedWarningType.w2) {
                    gameUIHandler.ShowMessage(string.Format(Localization.Localize("MIG_SECONDS_LEFT"), 2), .6f, true, Color.red);
                    timeExtendedWarning = timeExtendedWarningType.w1;
                } else if (remainExtendedTime <= 1.4f && timeExtendedWarning >= timeExtendedWarningType.w1) {
                    gameUIHandler.ShowMessage(string.Format(Localization.Localize("MIG_SECONDS_LEFT"), 1), .5f, true, Color.red);
                    timeExtendedWarning = timeExtendedWarningType.None;
                }
            }
            gameUIHandler.SetRemainTime(remainExtendedTime);
        }
    }

    /// <summary>
    /// Adds the bonus for the lap just completed, from milliseconds to seconds, and resets the
    /// warning level to match the new total. For example, 3.0 s plus 5000 ms gives 8.0 and w5, so
    /// the next warning shown is 5.
    /// </summary>
    private void TimeExtendLapComplete(int lap) {
        if (isTimeExtendedActive) {
            remainExtendedTime += extendedTime[lap] / 1000.0f;
            gameUIHandler.ShowMessage(Localization.Localize("MIG_TIME_EXTENDED") + (extendedTime[lap] / 1000.0f) + Localization.Localize("MIG_SEC"), 2);
            // Totals between 3.5 and 5.5 start at w3, so the 4-second warning is skipped for them.
            if (remainExtendedTime > 10.5f) {
                timeExtendedWarning = timeExtendedWarningType.w10;
            } else if (remainExtendedTime > 5.5f) {
                timeExtendedWarning = timeExtendedWarningType.w5;
            } else if (remainExtendedTime > 3.5f) {
                timeExtendedWarning = timeExtendedWarningType.w3;
            } else if (remainExtendedTime > 2.5f) {
                timeExtendedWarning = timeExtendedWarningType.w2;
            } else if (remainExtendedTime > 1.5f) {
                timeExtendedWarning = timeExtendedWarningType.w1;
            } else {
                timeExtendedWarning = timeExtendedWarningType.None;
            }
        }
    }

    private void TimeExtendRaceFinish() {
        isTimeExtendedActive = false;
        gameUIHandler.HideRemainTime();
    }

    /// <summary>
    /// Forwards the stop to every Car-tagged object.
    /// </summary>
    public void StopFixedUpdate()
    {
        foreach (GameObject carObj in GameObject.FindGameObjectsWithTag("Car"))
        {

            CarBaseLogic car = carObj.GetComponent<CarBaseLogic>();
            car.StopFixedUpdate();

        }
    }

    /// <summary>
    /// Ends the race once: later calls return at the guard. It tells every car and passes the rank
    /// map to the HUD.
    /// </summary>
    private void RaceFinish()
    {
        if (raceFinished)
        {
            return;
        }
        raceFinished = true;

        foreach (GameObject carObj in GameObject.FindGameObjectsWithTag("Car"))
        {
            CarBaseLogic car = carObj.GetComponent<CarBaseLogic>();
            car.RaceFinish();
        }
        gameUIHandler.RaceFinished(currentCarToRank);
    }

    /// <summary>
    /// Marks the mission as failed and ends the race, one frame after the time allowance runs out.
    /// </summary>
    private IEnumerator StopTimeExtended() {
        raceData.missionClear = false;
        RaceFinish();
        yield return null;
    }

    /// <summary>
    /// Records the car in its lap row at its rank. When the car fills the last safe slot for that
    /// lap (numOfPlayer - lap), the surviving car missing from the row is cut. For example, with 4
    /// cars, if cars 0, 1 and 3 finish lap 1 at ranks 0–2, car 2 is cut.
    /// </summary>
    private void CheckForCutTail(int carNo, int lap, int rank) {
        int numCarAgainstCut = numOfPlayer - lap;

        cutSafePerLap[lap - 1, rank] = carNo;

        if (rank + 1== numCarAgainstCut) {
            int tailId = FindTailId(lap-1, numCarAgainstCut);
            if (tailId >= 0 && tailId < numOfPlayer) {
                gameUIHandler.ShowMessage(RaceManager.instance.raceData.raceCarData[tailId].userName + " " + Localization.Localize("MIG_WAS_ELIMINATED"), 1.0f);
                remainPlayerAgainstCut[tailId] = false;
                numOfCutTailSurvivor--;
                gameUIHandler.SetPlayerCount(remainPlayer, numOfCutTailSurvivor);

                StartCoroutine(StopCar(tailId));
            }
        }

        // With one survivor or fewer, the remaining car's time is stored and it wins after a short
        // delay.
        if (numOfCutTailSurvivor <= 1) {
            raceData.raceTime[carNo]._Value = raceTime._PlainValue;
            StartCoroutine(CutTailWinAlone());
        }
    }

    /// <summary>
    /// Cuts the tail car using the row fastedCutLap - 2 and the safe count numOfPlayer -
    /// fastedCutLap, without waiting for a slot to fill.
    /// </summary>
    private void ForceCutTuttles() {
        int numCarAgainstCut = numOfPlayer - fastedCutLap;

        int tailId = FindTailId(fastedCutLap - 2, numCarAgainstCut);
        if (tailId >= 0 && tailId < numOfPlayer) {
            gameUIHandler.ShowMessage(Localization.Localize("MIG_CAR") + tailId + " " + Localization.Localize("MIG_WAS_ELIMINATED"), 1.0f);
            remainPlayerAgainstCut[tailId] = false;
            numOfCutTailSurvivor--;

            StartCoroutine(StopCar(tailId));
        }
    }

    /// <summary>
    /// Shows the win message, waits 3 s so it can be read, then clears the mission and ends the
    /// race.
    /// </summary>
    private IEnumerator CutTailWinAlone() {
        gameUIHandler.ShowMessage(Localization.Localize("MIG_YOU_WIN"), 1.0f);
        yield return new WaitForSeconds(3);
        raceData.missionClear = true;
        RaceFinish();
    }

    /// <summary>
    /// Marks every car number in the lap row and returns the lowest-numbered surviving car that is
    /// unmarked. It returns -1 when every survivor is in the row; the tailNo argument is not read.
    /// </summary>
    private int FindTailId(int lapIndex, int tailNo) {
        bool[] check = new bool[numOfPlayer];
        for (int i = 0; i < numOfPlayer; i++) {
            if (cutSafePerLap[lapIndex, i] >= 0) {
                check[cutSafePerLap[lapIndex, i]] = true;
            }
        }

        for (int i = 0; i < numOfPlayer; i++) {
            if (check[i] == false && remainPlayerAgainstCut[i]) {
                return i;
            }
        }
        return -1;
    }


    /// <summary>
    /// If the race is still running, the net race is lost and car 0 is stopped; once it has
    /// finished, the result counts as a win.
    /// </summary>
    public void StopMyCar()
    {
        if (!raceFinished)
        {
            raceData.isNetRaceWin = false;
            StartCoroutine(StopCar(0));
        } else {
            raceData.isNetRaceWin = true;
        }
    }

    /// <summary>
    /// Car 0 is the race-ending case: after 1 s the mission fails and the race finishes. Any other
    /// id hides the objects named Car&lt;id&gt;, Cars_Shadows/ShadowPlane&lt;id&gt; and
    /// MPNameText&lt;id&gt;.
    /// </summary>
    private IEnumerator StopCar(int id)
    {
        GameObject car = GameObject.Find("Car" + id);
        GameObject shadow = GameObject.Find("Cars_Shadows/ShadowPlane" + id);

        if (id == 0)
        {
            yield return new WaitForSeconds(1.0f);
            raceData.missionClear = false;
            RaceFinish();
        }
        else
        {
            shadow.SetActive(false);
            car.SetActive(false);

            GameObject goName = GameObject.Find("MPNameText" + id);

            if (goName != null)
            {
                goName.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Pickups collected after the finish are not counted.
    /// </summary>
    public void PickupMiniCollect()
    {
        if (raceFinished)
        {
            return;
        }
        cashPickupsCollected++;
        bonusCollectCount++;
    }

    /// <summary>
    /// True when the car has completed exactly one lap fewer than the total; for a 3-lap race, that
    /// is after lap 2.
    /// </summary>
    public bool IsFinalLap(int carNo) {
        int carIndex = currentCarToRank[carNo];
        return (carLapInfoData[carIndex].NumLapsCompleted() == totalLaps - 1);
    }

    /// <summary>
    /// Receives a car's new marker total, re-ranks all cars and handles a lap completion: lap time
    /// and best lap, the elimination check, the local lap display, nitro charge, sounds and the
    /// finish. Updates after the race ends or after the car has done all laps are ignored.
    /// </summary>
    public void SetCarRaceProgress(int carNo, int totalMarks)
    {
        if (raceFinished) {
            return;
        }

        int carIndex = currentCarToRank[carNo];

        // Ignores the update when the stored marker count already reaches totalMarks multiplied by
        // the number of lap markers on the track.
        if (carLapInfoData[carIndex].markersPassed._PlainValue >= totalMarks * RaceManager.instance.raceData.lapMarkerTransforms.Length) {
            return;
        }

        if (carLapInfoData[carIndex].NumLapsCompleted() == totalLaps) {
            return;
        }

        // The lap count is read before the update, so the comparison after sorting can tell
        // whether this update completed a lap.
        int pastNumLapCompleted = carLapInfoData[carIndex].NumLapsCompleted();
        carLapInfoData[carIndex].markersPassed._Value = totalMarks;

        // CarLapInfo defines the ordering, and the loop below rebuilds the car-to-rank map from
        // the sorted array.
        Array.Sort(carLapInfoData);

        for (int i = 0; i < numOfPlayer; i++) {
            currentCarToRank[carLapInfoData[i].carNo] = i;
            carLapInfoData[i].index = i;
        }

        UpdateRaceUIRacePosition();

        carIndex = currentCarToRank[carNo];

        // After sorting get the numLapsCompleted again
        int numLapsCompleted = carLapInfoData[carIndex].NumLapsCompleted();

        if (numLapsCompleted > pastNumLapCompleted) {
            // Lap time is the time since this car's previous lap mark. The best lap keeps the
            // minimum, then the lap timer restarts.
            float lapTime = Time.time - carLapStartTime[carNo];

            if (lapTime < raceData.bestLapTime[carNo]) {
                raceData.bestLapTime[carNo] = lapTime;
            }

            carLapStartTime[carNo] = Time.time;

            if (raceMode == RaceMode.Elimination) {
                CheckForCutTail(carNo, numLapsCompleted, carIndex);
            }

            if (carNo == localPlayerCarID) {
                //check trackLapTime
                if (GameManager.isPlayLeague == true || GameManager.isPlayChallenge == true) {
                    StartCoroutine(SetTrackLapTime(numLapsCompleted));
                }

                if (raceData.nitroCharger == true) {
                    localCarBaseLogic.ChargeNitro();
                }
            }


            // Completing the last lap sends the car to RaceFinish(int) instead of the lap-complete
            // handling and sounds.
            if (numLapsCompleted < totalLaps) {
                if (carNo == localPlayerCarID) {
                    LocalPlayerLapComplete(numLapsCompleted);

                    if (numLapsCompleted == totalLaps - 1) {
                        AudioSource.PlayClipAtPoint(finalLapSound, mainCam.position, GameSettings.instance.GetSoundPlayVol());
                    } else {
                        AudioSource.PlayClipAtPoint(lapCompleteSound, mainCam.position, GameSettings.instance.GetSoundPlayVol());
                    }
                }
            } else if (numLapsCompleted == totalLaps) {
                RaceFinish(carNo);
            }
        }
    }

    /// <summary>
    /// Compares the player's race time with each opponent's average lap multiplied by the laps
    /// done, and shows a three-row ranking and a gap. For example, 120000 ms over 3 laps gives 40 s
    /// per lap and 80 s after lap 2, so 78.3 s puts the player first. It does nothing when no
    /// opponent times were loaded.
    /// </summary>
    IEnumerator SetTrackLapTime(int lap) {

        if (avgLapTimeList.Count > 0) {
            copyList.Clear();

            foreach (AvgLapTime org in avgLapTimeList) {
                copyList.Add(new AvgLapTime(org.id, org.avgTime * lap));
            }

            //본인 기록 추가
            AvgLapTime playerLaptime = new AvgLapTime(0, (Decimal)raceTime._PlainValue);
            // The player goes in with id 0 and is found again by reference after the sort, so its
            // index is the player's 0-based place.
            copyList.Add(playerLaptime);

            copyList.Sort(delegate(AvgLapTime t1, AvgLapTime t2) {
                return t1.avgTime.CompareTo(t2.avgTime);
            });

            int index = copyList.IndexOf(playerLaptime);
            TimeSpan span1 = TimeSpan.Zero;
            TimeSpan span2 = TimeSpan.Zero;

            string prefixTime = "[FF0000]VS[-] ";

            // The labels are written after the frame ends rather than during the physics update
            // that started this coroutine.
            yield return new WaitForEndOfFrame();

            // In first place, the player's row is on top and the next one or two opponents follow.
            // The gap is measured against the runner-up.
            if (index == 0) {        //1등

                if (copyList.Count == 2) {        //1등 1 vs 2
                    label1Rank.text = string.Format(Localization.Localize("MIG_LAP_CURRENT_RANK"));
                    label1Rank.color = Color.white;
                    label1LapTime.text = Common.Util.RaceTimeToString((int)((Decimal)raceTime._PlainValue * 1000));
                    label1LapTime.color = Color.white;

                    label2Rank.text = string.Format(Localization.Localize("RANKING"), (index + 1).ToString());
                    label2Rank.color = rankColor;
                    label2LapTime.text = Common.Util.RaceTimeToString((int)(copyList[1].avgTime * 1000));

                    span1 = TimeSpan.FromSeconds(raceTime._PlainValue);
                    span2 = TimeSpan.FromSeconds((double)copyList[1].avgTime);

                    label2LapTime.color = rankColor;

                    trLapRank.Find("3").gameObject.SetActive(false);
                }
                else if (copyList.Count > 2) {    //1등 1 vs 2 vs 3

                    label1Rank.text = string.Format(Localization.Localize("MIG_LAP_CURRENT_RANK"));
                    label1Rank.color = Color.white;
                    label1LapTime.text = Common.Util.RaceTimeToString((int)((Decimal)raceTime._PlainValue * 1000));
                    label1LapTime.color = Color.white;

                    label2Rank.text = string.Format(Localization.Localize("RANKING"), (index + 1).ToString());
                    label2Rank.color = rankColor;
                    label2LapTime.text = Common.Util.RaceTimeToString((int)(copyList[1].avgTime * 1000));
                    label2LapTime.color = rankColor;

                    label3Rank.text = string.Format(Localization.Localize("RANKING"), (index + 2).ToString());
                    label3Rank.color = rankColor;
                    label3LapTime.text = Common.Util.RaceTimeToString((int)(copyList[2].avgTime * 1000));
                    label3LapTime.color = rankColor;

                    span1 = TimeSpan.FromSeconds(raceTime._PlainValue);
                    span2 = TimeSpan.FromSeconds((double)copyList[1].avgTime);
                }
                prefixTime += string.Format(Localization.Localize("RANKING"), (index + 1).ToString());
            }
            else if (index > 0) {     // 2등 이하
                // When behind, the gap is measured against the entry just ahead. With three or
                // more entries the window is the last three when the player is last, otherwise the
                // rows before, at and after the player.
                if (copyList.Count == 2) {      // 2등 1 vs 2 

                    label1Rank.text = string.Format(Localization.Localize("RANKING"), index.ToString());
                    label1Rank.color = rankColor;
                    label1LapTime.text = Common.Util.RaceTimeToString((int)(copyList[index - 1].avgTime * 1000));
                    label1LapTime.color = rankColor;

                    label2Rank.text = string.Format(Localization.Localize("MIG_LAP_CURRENT_RANK"));
                    label2Rank.color = Color.white;
                    label2LapTime.text = Common.Util.RaceTimeToString((int)((Decimal)raceTime._PlainValue * 1000));
                    label2LapTime.color = Color.white;
                    trLapRank.Find("3").gameObject.SetActive(false);

                    span1 = TimeSpan.FromSeconds(raceTime._PlainValue);
                    span2 = TimeSpan.FromSeconds((double)copyList[index - 1].avgTime);
                }
                else if (copyList.Count > 2) {  // 2등 1 vs 2 vs 3  내가 3등인 경우같은 마지막인 경우

                    int firstIndex = -1;
                    int secondIndex = -1;
                    int thirdIndex = -1;

                    if (index == copyList.Count - 1) {
                        firstIndex = index - 2;
                        secondIndex = index - 1;
                        thirdIndex = index;
                    }
                    else {
                        firstIndex = index - 1;
                        secondIndex = index;
                        thirdIndex = index + 1;
                    }

                    label1Rank.text = string.Format(Localization.Localize("RANKING"), (firstIndex + 1).ToString());
                    label1Rank.color = rankColor;
                    label1LapTime.text = Common.Util.RaceTimeToString((int)(copyList[firstIndex].avgTime * 1000));
                    label1LapTime.color = rankColor;

                    if (index == copyList.Count - 1) {
                        label3Rank.text = string.Format(Localization.Localize("MIG_LAP_CURRENT_RANK"));
                        label3Rank.color = Color.white;
                        label3LapTime.text = Common.Util.RaceTimeToString((int)(copyList[thirdIndex].avgTime * 1000));
                        label3LapTime.color = Color.white;

                        label2Rank.text = string.Format(Localization.Localize("RANKING"), (secondIndex + 1).ToString());
                        label2Rank.color = rankColor;
                        label2LapTime.text = Common.Util.RaceTimeToString((int)(copyList[secondIndex].avgTime * 1000));
                        label2LapTime.color = rankColor;
                    }
                    else {
                        label2Rank.text = string.Format(Localization.Localize("MIG_LAP_CURRENT_RANK"));
                        label2Rank.color = Color.white;
                        label2LapTime.text = Common.Util.RaceTimeToString((int)(copyList[secondIndex].avgTime * 1000));
                        label2LapTime.color = Color.white;

                        label3Rank.text = string.Format(Localization.Localize("RANKING"), (thirdIndex).ToString());
                        label3Rank.color = rankColor;
                        label3LapTime.text = Common.Util.RaceTimeToString((int)(copyList[thirdIndex].avgTime * 1000));
                        label3LapTime.color = rankColor;
                    }

                    span1 = TimeSpan.FromSeconds(raceTime._PlainValue);
                    span2 = TimeSpan.FromSeconds((double)copyList[index - 1].avgTime);
                }
                prefixTime += string.Format(Localization.Localize("RANKING"), (index).ToString());
            }
            TimeSpan diffSpan = span1 - span2;
            // Custom TimeSpan formats print no sign, so only a positive gap gets the "+", and a
            // lead is shown unsigned. Cutting the last 4 characters drops the fraction, so
            // "01:23.456" becomes "01:23".
            string diffTime = string.Format("{0:mm\\:ss\\.fff}", diffSpan);

            if (diffSpan.TotalMilliseconds > 0) {
                diffTime = "+" + diffTime;
            }

            labelRemainTimeText.text = prefixTime + " [FFAF00]" + diffTime.Substring(0, diffTime.Length - 4) + "[-]";
            // Scaling the panel to 1 makes the lap ranking visible.
            trLapRank.localScale = new Vector3(1, 1, 1);
        }

        yield return new WaitForEndOfFrame();
    } 

    public void pauseStartSound()
    {
        if (soundState)
        {

            startSoundHandler.pauseAudio();
        }
    }

    /// <summary>
    /// Called through Invoke by its name from beginRaceCountDown.
    /// </summary>
    private void ActiveMessage()
    {
        gameUIHandler.ActiveMessaeWindow(true);
    }

    private void StartAudio()
    {
        AudioListener.volume = 1f;
    }

    /// <summary>
    /// Maps the mode number 1 to 5 to a mission key; any other value gives an empty string. Init
    /// passes the RaceMode value as an int.
    /// </summary>
    private string GetMissionModeKey(int raceModeNo)
    {
        switch (raceModeNo)
        {
            case 1:
                return "MISSION_CODE_1";
            case 2:
                return "MISSION_CODE_2";
            case 3:
                return "MISSION_CODE_3";
            case 4:
                return "MISSION_CODE_4";
            case 5:
                return "MISSION_CODE_5";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Builds the race: the HUD, mode state, rank tables, cars, weather, the ghost, the start
    /// sound, mission or ranking data, the sky and the crew panel. It then starts the countdown or
    /// opens a tutorial. Each yield waits for work that the next step needs.
    /// </summary>
    private IEnumerator Init()
    {
        GameObject goTempUI = Resources.Load("Hud/HUD_UI") as GameObject;
        // The HUD is instantiated off to the side at (-100, -100, 0).
        uiIngameGO = Instantiate(goTempUI, new Vector3(-100, -100, 0), Quaternion.identity) as GameObject;
        uiIngameGO.name = "Hud/HUD_UI";
        gameUIHandler = uiIngameGO.GetComponent<GameUIHandler>();

        gameUIHandler.InitialiseUI();
        gameUIHandler.SetRank(raceData.startPosition[0]);

        totalLaps = raceData.numOfLap._PlainValue;

        gameUIHandler.InitialiseLapCounter(totalLaps);

        raceFinished = false;
        // numOfPlayer has to be set here, because the mode arrays and the rank tables below are
        // sized by it.
        numOfPlayer = raceData.numOfPlayer;

        GameObject[] tempObjs;

        //setting reverse obstacles
        tempObjs = GameObject.FindGameObjectsWithTag("ReverseObject");
        foreach (GameObject tempObj in tempObjs)
        {
            tempObj.SetActive(isReverse);
        }
        tempObjs = GameObject.FindGameObjectsWithTag("ForwardObject");
        foreach (GameObject tempObj in tempObjs)
        {
            tempObj.SetActive(!isReverse);
        }

        switch (raceMode)
        {
            case RaceMode.Normal:
                numOfFinishedPlayer = 0;
                clearCutLine = raceData.missionParams[0];
                break;

            case RaceMode.Elimination:
                // One row per lap and one column per rank, all set to -1 so FindTailId skips empty
                // slots.
                cutSafePerLap = new int[totalLaps, numOfPlayer];
                for (int i = 0; i < totalLaps; i++)
                {
                    for (int j = 0; j < numOfPlayer; j++)
                    {
                        cutSafePerLap[i, j] = -1;
                    }
                }

                remainPlayerAgainstCut = new bool[numOfPlayer];
                for (int i = 0; i < numOfPlayer; i++)
                {
                    remainPlayerAgainstCut[i] = true;
                }

                numOfCutTailSurvivor = numOfPlayer;
                fastedCutLap = -1;
                break;

            case RaceMode.TimeExtend:
            case RaceMode.Reverse:
            case RaceMode.ClanMission:
                extendedTime = raceData.missionParams;

                // The starting allowance is missionParams[0] in milliseconds, for example 30000
                // gives 30 s.
                remainExtendedTime = extendedTime[0] / 1000.0f;
                gameUIHandler.SetRemainTime(remainExtendedTime);

                break;
            case RaceMode.Boss:
                numOfFinishedPlayer = 0;

                clearCutLine = raceData.missionParams[0];

                break;
            default:
                break;
        }

        carLapStartTime = new float[numOfPlayer];
        carLapInfoData = new CarLapInfo[numOfPlayer];
        currentCarToRank = new int[numOfPlayer];

        // Identity ranks for now; the car loop below replaces them with each spawned car's
        // racePosition.
        for (int i = 0; i < numOfPlayer; i++)
        {
            raceData.finishedPosition[i] = -1;

            carLapInfoData[i] = new CarLapInfo();
            carLapInfoData[i].markersPassed._Value = -1;
            carLapInfoData[i].carNo = i;
            carLapInfoData[i].index = i;
            currentCarToRank[i] = i;
        }

        //Initialise miniMap
        gameUIHandler.InitialiseMiniMap((Mathf.Abs(raceData.trackNo) - 1) / 2 + 1);

        // Overrides the field defaults for this race: a faster zoom, a higher top-view camera and
        // an FOV range of 30 to 55.
        dynamicZoom = true;
        postRaceCountdownFinished = false;
        maxZoomSpeed = 8.5f;
        mainCamYOffset = 18.0f;
        mainCamMaxFOV = 55;
        mainCamMinFOV = 30;

        Physics.gravity = new Vector3(0f, -12.5f, 0f);

        useGUILayout = false;

        GameObject spawnerGO = GameObject.Find("Spawner");
        Spawner spawners = spawnerGO.GetComponent<Spawner>();

        // Cars must be spawned before the Car-tagged objects are searched for further down.
        yield return StartCoroutine(spawners.SpawnCars());

        yield return StartCoroutine(spawners.AtlasGameObjectTextures());

        GameObject obstacles = GameObject.FindWithTag("Obstacles");
        if (obstacles != null)
        {
            if (raceData.obstacles == 1)
            {
                obstacles.SetActive(true);
            }
            else
            {
                obstacles.SetActive(false);
            }
        }

        rainParticleCount = 0;
        // Every Rain-tagged object is counted, but emission is switched on only in rainy weather;
        // isRain needs both conditions.
        GameObject[] rainParticleGOs = GameObject.FindGameObjectsWithTag("Rain");
        foreach (GameObject particleObj in rainParticleGOs)
        {
            if (raceData.weather == (int)WeatherMode.Rainy)
            {
                particleObj.particleEmitter.emit = true;
            }

            rainParticleCount++;
        }

        if (isRain())
        {
            tempObjs = GameObject.FindGameObjectsWithTag("RainOff");
            foreach (GameObject tempObj in tempObjs)
            {
                tempObj.SetActive(false);
            }

            tempObjs = GameObject.FindGameObjectsWithTag("RainOn");
            foreach (GameObject tempObj in tempObjs)
            {
                tempObj.SetActive(true);
            }
        }
        else
        {
            tempObjs = GameObject.FindGameObjectsWithTag("RainOn");
            foreach (GameObject tempObj in tempObjs)
            {
                tempObj.SetActive(false);
            }
        }

        GameObject[] gos = GameObject.FindGameObjectsWithTag("Car");
        foreach (GameObject carGO in gos)
        {
            CarBaseLogic carBaseLogic = carGO.GetComponent<CarBaseLogic>();
            carBaseLogic.initialiseCarData();

            // The local car becomes the camera target and the recorded ghost source, and it
            // decides localPlayerCarID.
            if (carBaseLogic.isLocalPlayer)
            {
                gameUIHandler.LinkCarToMiniMap(carBaseLogic.carId, carGO.transform, true);

                cameraTarget = carGO.transform;

                localPlayerCarID = carBaseLogic.carId;
                localCarBaseLogic = carBaseLogic;
                carTrans = localCarBaseLogic.transform;
            }
            else
            {
                gameUIHandler.LinkCarToMiniMap(carBaseLogic.carId, carGO.transform, false);
            }
            // Writes both sides of the rank map from the car's starting racePosition.
            currentCarToRank[carBaseLogic.carId] = carBaseLogic.racePosition;
            carLapInfoData[carBaseLogic.racePosition].carNo = carBaseLogic.carId;

            raceData.finishedPosition[carBaseLogic.carId] = -1;
        }

        int realCarNum = numOfPlayer;
        if (raceData.ghostCarGo != null)
        {
            gameUIHandler.LinkCarToMiniMap(raceData.ghostCarNo, raceData.ghostCarGo.transform, false);
            CarBaseLogic ghostCarBaseLogic = raceData.ghostCarGo.GetComponent<CarBaseLogic>();
            // In ClanAttack and ClanDefence the ghost races for real: it gets a lap counter and
            // rank 1. In other modes it is left out of the player count shown.
            if (raceMode == RaceMode.ClanAttack || raceMode == RaceMode.ClanDefence)
            {
                CarLapCounterHandler carlapCounter = raceData.ghostCarGo.transform.Find("LogicCollider").GetComponent<CarLapCounterHandler>();
                carlapCounter.Initialise();

                currentCarToRank[ghostCarBaseLogic.carId] = 1;
                carLapInfoData[ghostCarBaseLogic.racePosition].carNo = ghostCarBaseLogic.carId; ;
            }
            else
            {
                realCarNum--;
            }

            ghostCarBaseLogic.SetPlayerName();
        }
        gameUIHandler.UpdateRacePosition(raceData.startPosition[0]);
        gameUIHandler.SetPlayerCount(remainPlayer, realCarNum);

        cashPickupsCollected = 0;

        GameObject startSound = (GameObject)Instantiate(Resources.Load("Sounds/StartSound"));

        startSound.transform.parent = Camera.main.transform;
        // The lookup depends on the main camera object being named Main Camera and on Unity's
        // (Clone) suffix for the instantiated sound.
        startSoundHandler = GameObject.Find("Main Camera/StartSound(Clone)").GetComponent<StartSoundHandler>();

        // The loading screen stays up until every pending asset bundle request has finished.
        yield return StartCoroutine(WaitForEndOfResourceLoading());
        TransitionManager.instance.HideLoadingScreen();

        BackKeyEventHandler.isEnableBackKey = false;
        labelRemainTimeText = uiIngameGO.transform.Find("Camera/Anchor/Panel/MessageWindow/RemainTimeText").GetComponent<UILabel>();

        if (GameManager.isPlayMission || GameManager.isPlaySpecialMission)
        {
            uiIngameGO.transform.Find("Camera/Anchor/Panel/MissionSubject/Mode").GetComponent<UILabel>().text = Localization.Localize(GetMissionModeKey((int)raceMode));

            string missionSubject = string.Empty;
            Transform tr = uiIngameGO.transform.Find("Camera/Anchor/Panel/MissionSubject/Subject");
            int missionTimeInClock = 0;
            if (raceMode == RaceMode.Normal || raceMode == RaceMode.Boss)
            {
                if (GameManager.isPlayMission)
                {
                    game_race_condition_table_info raceCondTable;
                    if (!StageManager.instance.raceConTable.GetRaceConditionTable((short)StageManager.instance.raceNo, out raceCondTable))
                    {
                        // Without a race condition table, Init stops here, before the sky, pause
                        // permission, crew panel and countdown.
                        yield break;
                    }

                    missionTimeInClock = raceCondTable.GetConditionTable()[(short)1];
                }
                else if (GameManager.isPlaySpecialMission)
                {
                    tellalix.protocol.game_mission_info loadedMissionTableInfo = null;
                    tellalix.protocol.game_each_race_condition_table_info eachRaceCondInfo = null;

                    if (StageManager.instance.specialMissionTable.GetMissionTable((short)StageManager.instance.selectedSpecialMissionNo, out loadedMissionTableInfo))
                    {
                        eachRaceCondInfo = loadedMissionTableInfo.GetRaceConditionTable();

                        missionTimeInClock = eachRaceCondInfo.GetRaceConditionTable()[(short)StageManager.instance.raceNo].GetConditionTable()[(short)1];
                    }
                }
            }

            missionSubject = StageManager.GetMissionModeSubject((int)raceMode, missionTimeInClock, totalLaps);
            tr.GetComponent<UILabel>().text = missionSubject;
            Transform tr2 = uiIngameGO.transform.Find("Camera/Anchor/Panel/MissionSubjectLeft/Subject");
            tr2.GetComponent<UILabel>().text = missionSubject;

            uiIngameGO.transform.Find("Camera/Anchor/Panel/MissionSubject").gameObject.SetActive(true);
            uiIngameGO.transform.Find("Camera/Anchor/Panel/BG").gameObject.SetActive(true);

            // The mission subject is shown in the centre for 3 s, then moved to the side panel.
            yield return new WaitForSeconds(3.0f);

            uiIngameGO.transform.Find("Camera/Anchor/Panel/MissionSubject").gameObject.SetActive(false);
            uiIngameGO.transform.Find("Camera/Anchor/Panel/MissionSubjectLeft").gameObject.SetActive(true);
            uiIngameGO.transform.Find("Camera/Anchor/Panel/BG").gameObject.SetActive(false);
        }
        else if (GameManager.isPlayLeague)
        {
            tellalix.protocol.player_league_race_rank_table_info leagueRaceRankTable = raceData.leagueRaceRankTable;
            foreach (KeyValuePair<short, player_league_race_rank_info> item in leagueRaceRankTable.GetLeagueRaceRankTable())
            {
                int timeInGame = item.Value.GetPropTable(tellalix.prop.race_time);
                uint userNoHigh = (uint)item.Value.GetPropTable(tellalix.prop.player_no_high);
                uint userNoLow = (uint)item.Value.GetPropTable(tellalix.prop.player_no_low);
                // The player number is rebuilt from two 32-bit halves. The uint casts keep the low
                // half from sign-extending into the high bits.
                long userno = ((long)userNoHigh << 32) | (long)userNoLow;

                if (!Common.Util.IsEmptyRaceTime(timeInGame))
                {
                    // For example, 150000 ms over 3 laps averages 50 s per lap. Entries with an
                    // empty race time are skipped.
                    Decimal avgLapTime = (Decimal)timeInGame / 1000 / totalLaps;
                    avgLapTimeList.Add(new AvgLapTime(userno, avgLapTime));
                }
            }
            avgLapTimeList.Sort(delegate(AvgLapTime t1, AvgLapTime t2) {
                return t1.avgTime.CompareTo(t2.avgTime);
            });
        }
        else if (GameManager.isPlayChallenge)
        {
            // The challenge tables are not sorted here; SetTrackLapTime sorts its own copy, so
            // that order does not matter.
            if (ExpertCupManager.instance.isExpertCup)
            {
                tellalix.protocol.player_expert_cup_class_rank_table_info expertCupRaceRankTable = raceData.expertCupRaceRankTable;
                foreach (KeyValuePair<short, player_expert_cup_class_rank_info> item in expertCupRaceRankTable.GetRankTable())
                {
                    uint userNoHigh = (uint)item.Value.GetPropTable(tellalix.prop.player_no_high);
                    uint userNoLow = (uint)item.Value.GetPropTable(tellalix.prop.player_no_low);
                    long userno = ((long)userNoHigh << 32) | (long)userNoLow;
                    int timeInGame = item.Value.GetPropTable(tellalix.prop.race_time);
                    if (!Common.Util.IsEmptyRaceTime(timeInGame))
                    {
                        Decimal avgLapTime = (Decimal)timeInGame / 1000 / totalLaps;
                        avgLapTimeList.Add(new AvgLapTime(userno, avgLapTime));
                    }
                }
            }
            else
            {
                tellalix.protocol.player_cup_class_rank_table_info cupRaceRankTable = raceData.cupRaceRankTable;
                foreach (KeyValuePair<short, player_cup_class_rank_info> item in cupRaceRankTable.GetRankTable())
                {
                    uint userNoHigh = (uint)item.Value.GetPropTable(tellalix.prop.player_no_high);
                    uint userNoLow = (uint)item.Value.GetPropTable(tellalix.prop.player_no_low);
                    long userno = ((long)userNoHigh << 32) | (long)userNoLow;
                    int timeInGame = item.Value.GetPropTable(tellalix.prop.race_time);

                    if (!Common.Util.IsEmptyRaceTime(timeInGame))
                    {
                        Decimal avgLapTime = (Decimal)timeInGame / 1000 / totalLaps;
                        avgLapTimeList.Add(new AvgLapTime(userno, avgLapTime));
                    }
                }
            }
        }
        else
        {
            yield return new WaitForSeconds(1.0f);
        }

        if (GameManager.isPlayLeague == true || GameManager.isPlayChallenge == true)
        {
            // The lap ranking labels are looked up only in the modes that call SetTrackLapTime.
            trLapRank = uiIngameGO.transform.Find("Camera/Anchor/Panel/LapRank");
            label1Rank = trLapRank.Find("1/Rank").GetComponent<UILabel>();
            label1LapTime = trLapRank.Find("1/LapTime").GetComponent<UILabel>();
            label2Rank = trLapRank.Find("2/Rank").GetComponent<UILabel>();
            label2LapTime = trLapRank.Find("2/LapTime").GetComponent<UILabel>();
            label3Rank = trLapRank.Find("3/Rank").GetComponent<UILabel>();
            label3LapTime = trLapRank.Find("3/LapTime").GetComponent<UILabel>();
        }

        if (GameSettings.instance.viewMode == GameSettings.ViewMode.TOP_VIEW) {
            UnLoadSkyTexture();
        } else {
            LoadSkyTexture();
        }

        // Dont allow pausing until this point
        pauseReady = true;

        // StatTest races skip the crew panel.
        if (raceData.raceMode != RaceMode.StatTest)
        {
            yield return StartCoroutine(LoadCrew());
        }

        if (DataManager.instance.tutorial != (int)DataManager.TutorialState.FINISH)
        {
            StartCoroutine(beginRaceCountDown());
        }
        else
        {
            gameUIHandler.OpenTutorial1();
        }
    }

    /// <summary>
    /// Shows the equipped driver's and mechanic's stat bonuses beside the car's base stats, tweens
    /// the panel in and waits for it. If the car's level stats cannot be read, it stops with no
    /// panel.
    /// </summary>
    private IEnumerator LoadCrew() {
        var crewDataMgr = CrewDataManager.instance;
        var dataMan = DataManager.instance;
        player_crew_info playerCrewInfo = null;
        bool showCrewBonus = false;

        GarageDataManager garageDataManager = GarageDataManager.instance;
        var carInfo = garageDataManager.GetGameCarInfo((short)raceData.carNo);
        game_car_level_stat_info orgInfo = null;
        try {
            var levelStatTableDic = carInfo.GetLevelStatTableInfo().GetLevelStatTable();
            orgInfo = levelStatTableDic[(short)raceData.carLv];
        } catch(Exception) {
            yield break;
        }

        trCrewBonus = uiIngameGO.transform.Find("Camera/Anchor/PanelCrewBonus");

        // The crew slot and level keys are passed as fixed numeric property ids defined by the
        // game tables.
        int driverNo = dataMan.playerCrewSetInfo.GetPropTable((short)688);

        if (crewDataMgr.playerCrewInfo.TryGetValue((short)driverNo, out playerCrewInfo)) {
            showCrewBonus = true;
            short driverLv = (short)playerCrewInfo.GetPropTable((short)685);

            var gameCrewInfo = crewDataMgr.gameCrewInfo[(short)driverNo];
            var gameCrewStateTable = gameCrewInfo.GetLevelStatTableInfo();
            var gameCrewStateInfo = gameCrewStateTable.GetLevelStatTable()[driverLv];

            int orgSpeed3 = orgInfo.GetPropTable((short)449);
            int orgAccel1 = orgInfo.GetPropTable((short)444);
            int orgAccel2 = orgInfo.GetPropTable((short)445);
            int orgAccel3 = orgInfo.GetPropTable((short)446);

            int crewSpeed3 = gameCrewStateInfo.GetPropTable((short)449);
            int crewAccel1 = gameCrewStateInfo.GetPropTable((short)444);
            int crewAccel2 = gameCrewStateInfo.GetPropTable((short)445);
            int crewAccel3 = gameCrewStateInfo.GetPropTable((short)446);

            if (GameSettings.instance.MPH) { 
                crewSpeed3 = (int) (crewSpeed3 * 0.62137f);
            }
            // The base speed is divided by 12 and shown with thousands separators. The bonus is
            // rounded to a whole number after the same division, so a bonus of 120 shows as "+10".
            // With the MPH setting, the bonus is first scaled by 0.62137.
            trCrewBonus.Find("Driver/Speed/Value").GetComponent<UILabel>().text = String.Format("{0:n0}", orgSpeed3 / 12) + "[e1ae2e]+" + String.Format("{0:0.#}", System.Math.Round((Decimal)crewSpeed3 / 12, System.MidpointRounding.AwayFromZero)) + "[-]";
            // Acceleration bonuses are tenths rounded to one decimal, so 25 shows as "+2.5".
            trCrewBonus.Find("Driver/Accel1/Value").GetComponent<UILabel>().text = orgAccel1 + "[e1ae2e]+" + String.Format("{0:0.#}", System.Math.Round((Decimal)crewAccel1/10, 1, System.MidpointRounding.AwayFromZero)) + "[-]";
            trCrewBonus.Find("Driver/Accel2/Value").GetComponent<UILabel>().text = orgAccel2 + "[e1ae2e]+" + String.Format("{0:0.#}", System.Math.Round((Decimal)crewAccel2 / 10, 1, System.MidpointRounding.AwayFromZero)) + "[-]";
            trCrewBonus.Find("Driver/Accel3/Value").GetComponent<UILabel>().text = orgAccel3 + "[e1ae2e]+" + String.Format("{0:0.#}", System.Math.Round((Decimal)crewAccel3 / 10, 1, System.MidpointRounding.AwayFromZero)) + "[-]";

            trCrewBonus.Find("Driver/Label_lv").GetComponent<UILabel>().text = driverLv.ToString();
            trCrewBonus.Find("Driver/Name").GetComponent<UILabel>().text = Localization.Localize("CREW_NAME_" + driverNo);

            UITexture texDriver = trCrewBonus.Find("Driver/Texture").GetComponent<UITexture>();
            string asset_name = crewDataMgr.GetCrewTextureNameString(driverNo);

            // The icon loads asynchronously; the callback checks that the texture target still
            // exists before assigning it.
            yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CrewIcon", asset_name, (texture) => {
                if (texDriver != null) {
                    texDriver.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    texDriver.mainTexture = texture;
                }
            }));


            // The hundreds digit of the crew number picks the grade. For example, 12345 gives 3,
            // and the sprite becomes popup_c2.
            int driverGrade = ((driverNo) % 1000) / 100;
            UISprite spriteGrade = trCrewBonus.Find("Driver/Texture/Grade").GetComponent<UISprite>();

            spriteGrade.spriteName = "popup_c" + ((driverGrade - 1));

            crewDataMgr.SetCrewFrameColor(trCrewBonus.Find("Driver/Texture/Texture_frame").GetComponent<UITexture>(), driverGrade);
        }


        int mechanicNo = dataMan.playerCrewSetInfo.GetPropTable((short)689);

        if (crewDataMgr.playerCrewInfo.TryGetValue((short)mechanicNo, out playerCrewInfo)) {
            showCrewBonus = true;
            short mechanicLv = (short)playerCrewInfo.GetPropTable((short)685);

            var gameCrewInfo = crewDataMgr.gameCrewInfo[(short)mechanicNo];
            var gameCrewStateTable = gameCrewInfo.GetLevelStatTableInfo();
            var gameCrewStateInfo = gameCrewStateTable.GetLevelStatTable()[mechanicLv];

            int orgNitroVol = orgInfo.GetPropTable((short)450);
            int orgNitroPower = carInfo.GetPropTable((short)458);
            int orgNitroCharge = carInfo.GetPropTable((short)670);

            game_car_common_info car_common_info = DataManager.instance.carCommonInfo;
            int orgNitroSpeed = car_common_info.GetPropTable((short)459);

            int crewNitroVol = gameCrewStateInfo.GetPropTable((short)450);
            int crewSpeed = gameCrewStateInfo.GetPropTable((short)459);
            int crewPow = gameCrewStateInfo.GetPropTable((short)458);
            int crewCharge = gameCrewStateInfo.GetPropTable((short)670);

            trCrewBonus.Find("Mechanic/NitroVol/Value").GetComponent<UILabel>().text = orgNitroVol + "[e1ae2e]+" + crewNitroVol + "[-]";
            // Power, charge and speed bonuses are hundredths rounded to one decimal, so 150 shows
            // as "+1.5".
            trCrewBonus.Find("Mechanic/NitroPower/Value").GetComponent<UILabel>().text = (orgNitroPower / 10) + "[e1ae2e]+" + String.Format("{0:0.#}", System.Math.Round((Decimal)crewPow / 100, 1, System.MidpointRounding.AwayFromZero)) + "[-]";
            trCrewBonus.Find("Mechanic/NitroCharge/Value").GetComponent<UILabel>().text = (orgNitroCharge * 10) + "[e1ae2e]+" + String.Format("{0:0.#}", System.Math.Round((Decimal)crewCharge / 100, 1, System.MidpointRounding.AwayFromZero)) + "[-]";
            trCrewBonus.Find("Mechanic/NitroSpeed/Value").GetComponent<UILabel>().text = (orgNitroSpeed / 10) + "[e1ae2e]+" + String.Format("{0:0.#}", System.Math.Round((Decimal)crewSpeed / 100, 1, System.MidpointRounding.AwayFromZero)) + "[-]";
            
            trCrewBonus.Find("Mechanic/Label_lv").GetComponent<UILabel>().text = mechanicLv.ToString();
            trCrewBonus.Find("Mechanic/Name").GetComponent<UILabel>().text = Localization.Localize("CREW_NAME_" + mechanicNo);
            
            UITexture texMechanic = trCrewBonus.Find("Mechanic/Texture").GetComponent<UITexture>();
            string asset_name = crewDataMgr.GetCrewTextureNameString(mechanicNo);
            
            yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("CrewIcon", asset_name, (texture) => {
                if (texMechanic != null) {
                    texMechanic.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    texMechanic.mainTexture = texture;
                }
            }));


            int mechanicGrade = ((mechanicNo) % 1000) / 100;
            UISprite spriteGrade = trCrewBonus.Find("Mechanic/Texture/Grade").GetComponent<UISprite>();

            spriteGrade.spriteName = "popup_c" + ((mechanicGrade - 1));

            trCrewBonus.Find("Mechanic").gameObject.SetActive(true);

            trCrewBonus.Find("NoMechanic").gameObject.SetActive(false);

            crewDataMgr.SetCrewFrameColor(trCrewBonus.Find("Mechanic/Texture/Texture_frame").GetComponent<UITexture>(), mechanicGrade);
        }

        // The skip background appears when the tween finishes. WaitCrewBonusShow hides the panel
        // after 4.5 s or on skip.
        if (showCrewBonus == true) {
            EventDelegate.Add(trCrewBonus.GetComponent<TweenPosition>().onFinished, CrewBonusFinish);
            trCrewBonus.GetComponent<TweenPosition>().duration = 0.5f;
            trCrewBonus.GetComponent<TweenPosition>().enabled = true;
            trCrewBonus.GetComponent<TweenPosition>().PlayForward();

            WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.CREW_STAT);

            yield return StartCoroutine(WaitCrewBonusShow());
        }
        else {
            trCrewBonus.gameObject.SetActive(false);
        }
        yield break;
    }

    /// <summary>
    /// Called from the UI skip control; WaitCrewBonusShow checks the flag every 0.1 s.
    /// </summary>
    public void OnCrewSkip() {
        crewSkip = true;
    }

    public void CrewBonusFinish() {
        trCrewBonus.Find("SkipBG").gameObject.SetActive(true);
    }

    /// <summary>
    /// Polls every 0.1 s until 4.5 s have passed or a skip arrives, then hides the panel.
    /// </summary>
    private IEnumerator WaitCrewBonusShow() {
        float startTime = Time.time;
        while (true) {
            if (Time.time - startTime > 4.5f || crewSkip) {
                break;
            }

            yield return new WaitForSeconds(0.1f);
        }

        trCrewBonus.gameObject.SetActive(false);
    }

    public void StartRaceCountDown()
    {
        StartCoroutine(beginRaceCountDown());
    }

    /// <summary>
    /// Polls every 0.2 s until no asset bundle request is pending, then waits another 0.2 s and the
    /// end of the frame.
    /// </summary>
    private IEnumerator WaitForEndOfResourceLoading()
    {
        while (AssetBundleManager.instance.numOfPendingRequest > 0)
        {
            yield return new WaitForSeconds(.2f);
        }
        yield return new WaitForSeconds(.2f);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Collects spawn points from PickupZone1, PickupZone2 and so on up to the first missing
    /// number. Zones 1, 2 and 4 give two points. Without any zones it uses nitrousSpawns. It then
    /// instantiates one hidden object per pickup prefab.
    /// </summary>
    private void initialisePickups()
    {
        int i = 0;
        int j = 0;

        while (true)
        {
            if (GameObject.Find("PickupZone" + (i + 1)))
            {
                i++;
            }
            else
            {
                break;
            }
        }

        if (i > 0)
        {
            pickupSpawnPoints = new Transform[i];

            for (j = 0; j < i; j++)
            {
                pickupSpawnPoints[j] = GameObject.Find("PickupZone" + (j + 1)).transform;
            }
        }
        else
        {
            pickupSpawnPoints = new Transform[nitrousSpawns.Length];

            for (j = 0; j < nitrousSpawns.Length; j++)
            {
                pickupSpawnPoints[j] = nitrousSpawns[j];
            }
        }

        // Disable the parent object that this is child to
        pickupSpawnPoints[0].parent.gameObject.SetActive(false);


        if (GameSettings.instance.pickupPrefabs.Length > 0)
        {
            pickupObjects = new GameObject[GameSettings.instance.pickupPrefabs.Length];
            pickupSounds = new AudioClip[GameSettings.instance.pickupSounds.Length];

            for (i = 0; i < GameSettings.instance.pickupPrefabs.Length; i++)
            {
                // Prefabs are parked below the track at y = -100 + 3.5 × i until spawned.
                pickupObjects[i] = (GameObject)Instantiate(GameSettings.instance.pickupPrefabs[i], new Vector3(0, -100 + (i * 3.5f), 0), Quaternion.identity);
                pickupSounds[i] = GameSettings.instance.pickupSounds[i];
            }
        }


        for (i = 0; i < pickupObjects.Length; i++)
        {
            pickupObjects[i].SetActive(false);
        }
    }

    //pickups has been disabled
    private IEnumerator SpawnPickup()
    {
        // Runs forever: every 24 or 25 s (the integer Random.Range excludes its upper bound) it
        // moves one pickup to a random spawn point and hides it again.
        initialisePickups();

        // Spawn pickups
        int lastLocation = -1;
        while (true)
        {
            int pickupToSpawn = 0;

            if (cashPickupsCollected >= 3)
            {
                pickupToSpawn = 0; // Nitro
            }
            else
            {
                // A random entry of the probability table gives the prefab index, so repeated
                // entries make that pickup more likely.
                pickupToSpawn = (int)raceData.pickupProbability[UnityEngine.Random.Range(0, raceData.pickupProbability.Length)];
            }

            int location = UnityEngine.Random.Range(0, pickupSpawnPoints.Length);
            // Same location as the last spawn - move it two spawn points on
            if (location == lastLocation)
            {
                // A repeated location moves two points on, wrapping around; with 5 points, a
                // repeated 4 becomes 1.
                location = (location + 2) % pickupSpawnPoints.Length;
            }

            pickupObjects[pickupToSpawn].transform.position = pickupSpawnPoints[location].position;
            pickupObjects[pickupToSpawn].SetActive(true);
            lastLocation = location;


            yield return new WaitForSeconds(UnityEngine.Random.Range(24, 26));
            pickupObjects[pickupToSpawn].SetActive(false);
        }
    }

    /// <summary>
    /// Records a car's finish time and place. For the local car it also plays the finish sounds,
    /// hands the car to AI control and counts the lap, then decides the mission result for the
    /// mode. The local finish always ends the race.
    /// </summary>
    private void RaceFinish(int carNo)
    {
        raceData.raceTime[carNo]._Value = raceTime._Value;
        raceData.finishedPosition[currentCarToRank[carNo]] = carNo;

        if (carNo == localPlayerCarID)
        {
            //potential issue with racePosition not being updated yet
            raceData.raceRank = currentCarToRank[carNo] + 1;
            // raceRank is 1-based, so rank index 0 plays the winning sound as well.
            AudioSource.PlayClipAtPoint(raceCompletedSound, mainCam.position, GameSettings.instance.GetSoundPlayVol());
            if (raceData.raceRank == 1)
            {
                AudioSource.PlayClipAtPoint(raceWonSound, mainCam.position, GameSettings.instance.GetSoundPlayVol());
            }

            localCarBaseLogic.AttachAIController();
            raceData.racedLap._Value++;
        }

        switch (raceMode)
        {
            case RaceMode.Normal:
            case RaceMode.Boss:
                // With clearCutLine 3, the local player clears the mission when finishing among
                // the first 3. If three opponents finish first, the third one's finish fails the
                // mission and ends the race.
                numOfFinishedPlayer++;

                if (carNo == localPlayerCarID)
                {
                    if (numOfFinishedPlayer <= clearCutLine)
                    {
                        raceData.missionClear = true;
                        RaceFinish();
                    }
                    else
                    {
                        raceData.missionClear = false;
                        RaceFinish();
                    }
                }
                else
                {
                    if (numOfFinishedPlayer >= clearCutLine)
                    {
                        raceData.missionClear = false;
                        RaceFinish();
                    }
                }
                break;
            case RaceMode.TimeExtend:
            case RaceMode.Reverse:
            case RaceMode.ClanMission:
                if (carNo == localPlayerCarID)
                {
                    TimeExtendRaceFinish();
                }
                break;
        }

        if (carNo == localPlayerCarID)
        {
            if (!raceFinished)
            {
                RaceFinish();
            }
            // Pausing is disabled once the local car has finished.
            pauseReady = false;
        }
    }

    /// <summary>
    /// Adds the time bonus in time-extension modes, counts the lap, and plays the best-lap sound
    /// when the HUD's LapComplete returns true. The HUD receives the number of the lap now
    /// starting.
    /// </summary>
    private void LocalPlayerLapComplete(int numLapsCompleted)
    {
        switch (raceMode)
        {
            case RaceMode.TimeExtend:
            case RaceMode.Reverse:
            case RaceMode.ClanMission:
                TimeExtendLapComplete(numLapsCompleted);
                break;
        }

        raceData.racedLap._Value++;
        if (gameUIHandler.LapComplete(numLapsCompleted + 1))
        {
            AudioSource.PlayClipAtPoint(newBestLapSound, mainCam.position, GameSettings.instance.GetSoundPlayVol());
        }
    }

    /// <summary>
    /// The HUD position is not updated while paused or before the countdown ends.
    /// </summary>
    private void UpdateRaceUIRacePosition()
    {
        if (GlobalEventController.isGamePaused) {
            return;
        }
        if (ready)
        {
            gameUIHandler.UpdateRacePosition(currentCarToRank[localPlayerCarID]);
        }
    }

    /// <summary>
    /// Error handler for the encrypted race clocks: it closes the platform plugin session and quits
    /// the application, then returns true.
    /// </summary>
    private bool MemoryCorruptionDetected(string errorMessage)
    {
        CylarixHubPlugin.GooglePlayOnDestroy();
        CylarixHubPlugin.CylarixStopSession();
        Application.Quit();
        return true;
    }

    /// <summary>
    /// Rain needs both Rain-tagged objects in the scene and rainy weather in the race data.
    /// </summary>
    public bool isRain()
    {
        return rainParticleCount > 0 && raceData.weather == (int)WeatherMode.Rainy;
    }
}
