//최종 확정
public class AndroidPushOption : IOSPushOption
{
	/// <summary>
	/// Android push display options, layered on the iOS option fields.
	/// </summary>
	private string mTicker;
	//안드로이드 status bar에 보이는 글자
	private string mTitle;
	//알림창에서 보이는 title 
	private string mImageResName; 
	//알림창에 보이는 큰 아이콘, 이미지 res를 찾을 url
	//이미지를 정해진 규칙대로 자르는건 server side에서 한다
	private string mGameLogoResName; 
	//왼쪽에 보이는 삼각형 그림, 이미지 res를 찾을 url
	private bool mVibrateEnabled;
	//진동여부
	private bool mRingingEnabled;
	//벨소리 울림 여부 
	//false (default) : 무음
	private bool mIsPopup; 
	//true이면 popup 강제 실행
	//false (default) : 강제 실행 하지 않음.
	private int mNotiType; 
	//알림 우선도 밑 종류?
	private int mCategory = -1;
	// 푸시 분류
	// - 0 - 1단계 
	// - 1 - 2단계 
	// - 2 - 즉시 
	// - 3 - 차단

	public AndroidPushOption ()
	{
	}

	public string Ticker {
		get {
			return this.mTicker;
		}
		set {
			mTicker = value;
		}
	}

	public string Title {
		get {
			return this.mTitle;
		}
		set {
			mTitle = value;
		}
	}

	public string ImageResName {
		get {
			return this.mImageResName;
		}
		set {
			mImageResName = value;
		}
	}

	public string GameLogoResName {
		get {
			return this.mGameLogoResName;
		}
		set {
			mGameLogoResName = value;
		}
	}

	public int NotiType {
		get {
			return this.mNotiType;
		}
		set {
			mNotiType = value;
		}
	}

	/// <summary>
	/// Starts at -1, meaning no category was set. The field comments list 0 to 3 as the valid
	/// values.
	/// </summary>
	public int Category {
		get {
			return this.mCategory;
		}
		set {
			mCategory = value;
		}
	}

	public bool VibrateEnabled {
		get {
			return this.mVibrateEnabled;
		}
		set {
			mVibrateEnabled = value;
		}
	}

	public bool RingingEnabled {
		get {
			return this.mRingingEnabled;
		}
		set {
			mRingingEnabled = value;
		}
	}

	public bool IsPopup {
		get {
			return this.mIsPopup;
		}
		set {
			mIsPopup = value;
		}
	}
}
