using UnityEngine;

/// <summary>
/// Singleton holding control, audio, headlight and screen settings. Player-facing values are loaded
/// from and saved to PlayerPrefs.
/// </summary>
public class GameSettings : MonoBehaviour
{
	// -----------------------------------------------
	// Car
	// -----------------------------------------------	
	public GameObject carMockupPrefab;
	public PhysicMaterial carPhysic;
	public Shader carShader;
	public Shader crewMaskShader;
	public Texture crewMaskTexture;
	public Shader ghostCarShader;
	public Shader motionBlurShader;

	// -----------------------------------------------
	// Player
	// -----------------------------------------------
	public bool flip;
	[HideInInspector] public bool isDroid;
	public bool MPH;
	[HideInInspector] public float user_settings_SoundVolume;
	[HideInInspector] public float user_settings_MusicVolume;
	[HideInInspector] public float TopWheelSensitivity;
	[HideInInspector] public float TopSliderSensitivity;
	[HideInInspector] public float TopArrowSensitivity;
	[HideInInspector] public float BehindWheelSensitivity;
	[HideInInspector] public float BehindArrowSensitivity;
	[HideInInspector] public float behindWheelSensitivityMin;
	[HideInInspector] public float behindWheelSensitivityMax;
	[HideInInspector] public bool user_settings_AudioOn;
	[HideInInspector] public bool user_settings_ControlBreak;
	[HideInInspector] public ViewMode viewMode;
	[HideInInspector] public ControlMode controlMode;
	[HideInInspector] public bool slowHardware;
	[HideInInspector] public bool isHDController;
	[HideInInspector] public bool isPaused;
	[HideInInspector] public bool isOpenLoginGuide;
	public bool bgmMute;
	public bool soundMute;
	public bool testBedLaunched;
	
	// -----------------------------------------------
	// Headlights
	// -----------------------------------------------
	[HideInInspector] public bool realHeadlights;
	[HideInInspector] public int headlightShadowQuality;
	[HideInInspector] public float globalHeadlightRange;
	[HideInInspector] public float globalHeadlightWidth;
	[HideInInspector] public float globalHeadlightIntensity;
	[HideInInspector] public float globalHeadlightNonPlayerRange;

	// -----------------------------------------------
	// Audio
	// -----------------------------------------------
	public GameObject[] pickupPrefabs;
	public AudioClip[] pickupSounds;
	public AudioClip[] engineSounds;
	
	// Sounds
	public AudioClip[] crashSounds;
	public AudioClip[] skidSounds;

	// Particles
	public ParticleEmitter[] dustEmitters;
	public ParticleEmitter nitroBurstEmitter;
	public ParticleEmitter skidMarkEmitter;
	public GameObject prefTrailRenderer;

	// -----------------------------------------------
	// Particle Effects
	// -----------------------------------------------
	public GameObject rainSand;
	public GameObject rainSand905;
	public GameObject rainSand906;

	// -----------------------------------------------
	// Resources
	// -----------------------------------------------
	public Font defaultFont;
	public ParticleEmitter rainAsphaltDustEmitter;
	public CarCollisionParticleHandler carCollisionParticleHandler;
	
	// -----------------------------------------------
	// Instance
	// -----------------------------------------------
	private static GameSettings m_instance;
	
	public bool keyboardControl = true;
	public float sliderControllerSensitivity = 0.2f;
	public float sliderControllerSensitivityEdge10 = 0.1f;
	public bool enableEngineSound = true;
	public bool enableParticle = true;
	public bool enableShadow = true;
	
	[HideInInspector] public bool isAutoConnectFB;
	
	// WheelSensitivity
	[HideInInspector] public float topWheelSensitivityMin;
	[HideInInspector] public float topWheelSensitivityMax;
	[HideInInspector] public float topArrowSensitivityMin;
	[HideInInspector] public float topArrowSensitivityMax;
	[HideInInspector] public float topSliderSensitivityMin;
	[HideInInspector] public float topSlidersensitivityMax;
	
	[HideInInspector] public float behindArrowsensitivityMin;
	[HideInInspector] public float behindArrowsensitivityMax;	
	
	public enum ControlMode{ WHEEL, ARROW, SLIDER };
	public enum ViewMode{ TOP_VIEW, BEHIND_VIEW};
	
	#region Unity CallBack
	/// <summary>
	/// Only the first instance measures the screen and, in Start, loads prefs. Duplicates are
	/// destroyed before they can overwrite shared state.
	/// </summary>
	void Awake()
	{
		if( m_instance == null)
		{
			m_instance = this;
			DontDestroyOnLoad(this.gameObject);
			OnAwake();
		}
		else
		{
			Destroy( this.gameObject );
		}
	}	

	void Start()
	{
		if( m_instance == this )
		{
			OnStart();
		}
	}
	#endregion
	
	public static GameSettings instance
	{
		get
		{
			return m_instance;
		}
	}
	
	public float GetSoundPlayVol()
	{
		if(soundMute)
			return 0.0f;
				
		return user_settings_SoundVolume;
	}
	
	public float GetMusicPlayVol()
	{
		if(bgmMute)
			return 0.0f;
				
		return user_settings_MusicVolume;
	}
	
	#region ScreenSetting
	private int m_screenWidth;
	private int m_screenHeight;
	private float m_screenAspect;
	private float m_screenPhysicalSize;
	
	public int screenWidth
	{
		get
		{
			return m_screenWidth;
		}
	}
	
	public int screenHeight
	{
		get
		{
			return m_screenHeight;
		}
	}
	
	public float screenAspect
	{
		get
		{
			return m_screenAspect;
		}
	}
	
	public float screenPhysicalSize
	{
		get
		{
			return m_screenPhysicalSize;
		}
	}
	#endregion
	
	#region Awake/Start
	private void OnAwake()
	{	
		// Find out the screen size.
		SetScreenAspect();
	}
	
	/// <summary>
	/// Prefs are loaded first. The fields set after that are never loaded, so they reset to these
	/// defaults on every launch.
	/// </summary>
	private void OnStart()
	{
		LoadPrefs();
		
		// Enable components
		user_settings_AudioOn = true;
		user_settings_ControlBreak = true;
		
		slowHardware = false;
		isHDController = false;
		isPaused = false;
		isOpenLoginGuide = true;
		
		// Initialise popup settings
		realHeadlights = true;
		headlightShadowQuality = 1;
		
		// Initialise lighting
		globalHeadlightRange = 12.0f;
		globalHeadlightWidth = 63.0f;
		globalHeadlightIntensity = 2.0f;
		globalHeadlightNonPlayerRange = 0.75f;
			
		// SliderController
		topWheelSensitivityMin = 1.0f;
		topWheelSensitivityMax = 9.0f;
		
		topArrowSensitivityMin = 1.5f;
		topArrowSensitivityMax = 5.5f;
		
		topSliderSensitivityMin = 3.0f;
		topSlidersensitivityMax = 7.0f;
		
		behindArrowsensitivityMin = 0.5f;
		behindArrowsensitivityMax = 4.5f;
			
		// These two values are saved by SavePrefs but never loaded, so these defaults always apply
		// at start.
		behindWheelSensitivityMax = 8f;
		behindWheelSensitivityMin = 1f;
	}
	#endregion
	
	#region Preferences
	/// <summary>
	/// Missing keys fall back to the defaults given here. Every sensitivity defaults to 0.5.
	/// </summary>
	public void LoadPrefs()
	{
		isAutoConnectFB = PlayerPrefs.GetInt("FacebookAutoLogin", 0) == 0 ? false : true;
		
		user_settings_SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1.0f);
		user_settings_MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1.0f);
		TopWheelSensitivity = PlayerPrefs.GetFloat("TopWheelSensitivity", 500 / 1000.0f);
		TopSliderSensitivity = PlayerPrefs.GetFloat("TopSliderSensitivity", 500 / 1000.0f);
		TopArrowSensitivity = PlayerPrefs.GetFloat("TopArrowSensitivity", 500 / 1000.0f);
		BehindWheelSensitivity = PlayerPrefs.GetFloat("BehindWheelSensitivity", 500 / 1000.0f);
		BehindArrowSensitivity = PlayerPrefs.GetFloat("BehindArrowSensitivity", 500 / 1000.0f);
		
		viewMode = (ViewMode)PlayerPrefs.GetInt("ViewMode", (int)ViewMode.TOP_VIEW);
		controlMode = (ControlMode)PlayerPrefs.GetInt("ControlMode", (int)ControlMode.WHEEL);
		// A saved SLIDER mode is always loaded as ARROW, so slider control is never restored from
		// prefs.
		if (controlMode == ControlMode.SLIDER)
			controlMode = ControlMode.ARROW;
		// When the language index is 1, MPH defaults to on. Otherwise it defaults to off, and a
		// saved value overrides either default.
		if(Localization.instance.languageIndex == 1)
		{
			MPH = PlayerPrefs.GetInt("MPH", 1) == 0 ? false : true;
		}
		else
		{
			MPH = PlayerPrefs.GetInt("MPH", 0) == 0 ? false : true;
		}
		
		flip = PlayerPrefs.GetInt("Flip", 0) == 0 ? false : true;
		
		bgmMute = PlayerPrefs.GetInt("BgmMute", 0) == 0 ? false : true;
		soundMute = PlayerPrefs.GetInt("SoundMute", 0) == 0 ? false : true;
		enableEngineSound = PlayerPrefs.GetInt("enableEngineSound", 1) == 0 ? false : true;
		enableParticle = PlayerPrefs.GetInt("enableParticle", 1) == 0 ? false : true;
		enableShadow = PlayerPrefs.GetInt("enableShadow", 1) == 0 ? false : true;
	}
	
	/// <summary>
	/// Only writes values through PlayerPrefs. Nothing here calls PlayerPrefs.Save, so flushing to
	/// disk is left to Unity.
	/// </summary>
	public void SavePrefs()
	{
		PlayerPrefs.SetFloat("SoundVolume", user_settings_SoundVolume);
		PlayerPrefs.SetFloat("MusicVolume", user_settings_MusicVolume);
		PlayerPrefs.SetFloat("TopWheelSensitivity", TopWheelSensitivity);
		PlayerPrefs.SetFloat("TopSliderSensitivity", TopSliderSensitivity);
		PlayerPrefs.SetFloat("TopArrowSensitivity", TopArrowSensitivity);
		PlayerPrefs.SetFloat("BehindWheelSensitivity", BehindWheelSensitivity);
		PlayerPrefs.SetFloat("BehindArrowSensitivity", BehindArrowSensitivity);
		PlayerPrefs.SetFloat("behindWheelSensitivityMax", behindWheelSensitivityMax);
		PlayerPrefs.SetFloat("behindWheelSensitivityMin", behindWheelSensitivityMin);
		
		PlayerPrefs.SetInt("ViewMode", (int)viewMode);
		PlayerPrefs.SetInt("ControlMode", (int)controlMode);
		PlayerPrefs.SetInt("Flip", flip ? 1 : 0);
		PlayerPrefs.SetInt("MPH", MPH ? 1 : 0);
		PlayerPrefs.SetInt("BgmMute", bgmMute ? 1 : 0);
		PlayerPrefs.SetInt("SoundMute", soundMute ? 1 : 0);
		PlayerPrefs.SetInt("enableEngineSound", enableEngineSound ? 1 : 0);
		PlayerPrefs.SetInt("enableParticle", enableParticle ? 1 : 0);
		PlayerPrefs.SetInt("enableShadow", enableShadow ? 1 : 0);
		
		PlayerPrefs.SetInt("FacebookAutoLogin", isAutoConnectFB ? 1 : 0);
	}
	#endregion
	
	public void Initialise()
	{
	}
	
	private void SetScreenAspect()
	{
		// Find out the screen width and height.
		m_screenWidth = Screen.width;
		m_screenHeight = Screen.height;

		// It's possible that it uses landscape (Screen.width > Screen.height) or portrait (Screen.width < Screen.height) but
		// we'll have to cope with either one. We assume our aspect ratio is landscape (like a standard 4:3 or 16:9), so we'll
		// swap the width and height if the screen height is wider than the width. This makes the next code a lot easier.
		if(m_screenHeight > m_screenWidth)
		{
			int tempSize = m_screenHeight;
			m_screenHeight = m_screenWidth;
			m_screenWidth = tempSize;
		}

		// Now we can calculate the screen aspect.
		// Note: this will be from 1.0 to bigger - screens tend to be wider than they are high. 4:3 monitors have an aspect
		// of 1.33, 16:9 LCD HD monitors have an aspect of 1.77 for example. Tablets have a slightly lower aspect (1.33 on
		// the iPad for example), phones are slightly larger (1.5), but widescreen phones are longer still (like 1.77, the
		// same as a 16:9 HD monitor).
		m_screenAspect = (float)m_screenWidth / (float)m_screenHeight;

		// Figure out the screen height in inches. Screen.dpi gives the DPI, which is the scale of the accuracy of the
		// screen - high end phones and tablets will have a high dpi, so our textures can have a high resolution, because
		// when both textures are shown at the same width and height, the one with the higher dpi will have more detail. We
		// can calculate the physical size of the screen by making a right-angled triangle from both sides, and then use
		// Pythagorus' theorem to calculate the length of the hypotenuse, which is the screen size.
		// Note: this will almost certainly only work for Android - iOS only supports high dpi on the later phones, and
		// it's likely that Unity just doesn't pick up the correct dpi in other cases, but that really only affects the
		// texture resolution and makes the user interface progress bars grow very big on the screen.
		if(Screen.dpi > 0.0f)
		{
			// Diagonal in inches. For example, 1920x1080 at 440 dpi gives about 2203 / 440, which
			// is roughly 5.0 inches. The swap above does not change this value.
			m_screenPhysicalSize = Mathf.Sqrt((m_screenWidth * m_screenWidth) + (m_screenHeight * m_screenHeight)) / Screen.dpi;
		}
		else // Expect all modern phones and tablets to have a dpi. If they don't, 3.5 inches is a best guess.
		{
			// Apple 3.5" first iPhone and iPhone 3G
			// Apple 3.5" iPhone 3GS
			// Apple 3.5" iPhone 4 and 4S
			// Apple 4" iPhone 5
			m_screenPhysicalSize = 3.5f;
		}
	}
}
