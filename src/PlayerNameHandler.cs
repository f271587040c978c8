/*
 * Keeps a car's name label, and optionally a driver picture, over the car on screen. Each
 * LateUpdate, after the cars have moved, it projects the car's position to viewport coordinates
 * from 0 to 1 and adds an offset. Nothing moves until SetTransformMPPlayerName supplies the label.
 * SetCard needs that label and Start's camera, and it nests the label under the picture.
 */
using UnityEngine;

/// <summary>
/// 控制部分车的文字显示部分
/// </summary>
public class PlayerNameHandler : MonoBehaviour
{
    /// <summary>
    /// Find("GUI").Find("GUITopText") 这里的控制
    /// 3d坐标 - 转换后 - 坐标信息显示
    /// </summary>
    private Transform _transformMPPlayerName;

    /// <summary>
    /// Main Camera
    /// 根据世界坐标 - 转换后 - 设置 - 转换后2d图层
    /// </summary>
    private Camera _refMainCamera;

    public GUITexture texDriver;            
    private GameObject goDriver;
    public Vector3 driverOffset;
    public Vector3 nickNameOffset;
    public Vector3 scale;

	// Use this for initialization
	void Start () {

        //Main Camera
        _refMainCamera = GameObject.Find("Main Camera").camera;

        // These offsets are in viewport units, so 0.14 lifts the label by 14% of the screen
        // height. They replace any values set in the inspector.
        driverOffset = new Vector3(-0.06f, 0.14f, 0f);
        nickNameOffset = new Vector3(0f, 0.14f, 0f);
        scale = new Vector3(1f, 1f, 1f);
	}

    //每次调用Update结束后去调用LateUpdate
    void LateUpdate()
    {
        if (_transformMPPlayerName && _refMainCamera)
        {
            Vector3 vrWorldPos = this.transform.position;

            //如果有卡片，修改卡片的位置
            if (goDriver)
            {
                //3d-2d(0-1)
                goDriver.transform.position = _refMainCamera.WorldToViewportPoint(vrWorldPos);
                goDriver.transform.position += driverOffset;
            }
            else //没有卡片直接修改经过3d-2d后的坐标
            {
                _transformMPPlayerName.position = _refMainCamera.WorldToViewportPoint(vrWorldPos);
                _transformMPPlayerName.position += nickNameOffset;
            }
        }
    }

    /// <summary>
    /// 设置车的名字
    /// </summary>
    /// <param name="nameTrans"></param>
    public void SetTransformMPPlayerName(Transform nameTrans)
    {
        this._transformMPPlayerName = nameTrans;
        // Scales the font with screen width against a 1200 reference: 1920 wide gives 32, and 1366
        // gives 22 after truncation.
        _transformMPPlayerName.GetComponent<GUIText>().fontSize =
                               (int)(20 * ((float)Screen.width) / 1200);
    }

    /// <summary>
    /// 车设置卡片信息
    /// </summary>
    /// <param name="carId"></param>
    /// <param name="tex"></param>
    public void SetCard(int carId, Texture tex)
    {
        goDriver = new GameObject("Driver" + carId);
        goDriver.transform.parent = _transformMPPlayerName.parent;

        // Parenting the label at local zero makes it follow the picture, which is why LateUpdate
        // moves only the picture once it exists.
        _transformMPPlayerName.parent = goDriver.transform;
        _transformMPPlayerName.localPosition = new Vector3(0f, 0f, 0f);
        
        Vector3 vrWorldPos = this.transform.position;
        vrWorldPos += driverOffset;
        goDriver.transform.position = _refMainCamera.WorldToViewportPoint(vrWorldPos);

        texDriver = goDriver.AddComponent<GUITexture>();
        texDriver.texture = tex;

        float texchangeHeight = texDriver.texture.height;
        float texchangeWidth = texDriver.texture.width;
        float normalScreenheight = Screen.height;
        float normalScreenWidth = Screen.width;
        float fixScreenHeight = Screen.currentResolution.height;
        float fixScreenWidth = Screen.currentResolution.width;

        // Texture size against a 1200×720 reference becomes a screen fraction: a 300×180 picture
        // gives a scale of 0.25 × 0.25.
        scale.x = texchangeWidth / 1200;
        scale.y = texchangeHeight / 720;
        texDriver.transform.localScale = scale;
        // Shifts the label right and down by half the picture's pixel size: at 1920×1080 with
        // scale 0.25, that is (240, -135).
        _transformMPPlayerName.GetComponent<GUIText>().pixelOffset =
		new Vector2((normalScreenWidth * scale.x )/2, -((normalScreenheight * scale.y) / 2));
        _transformMPPlayerName.GetComponent<GUIText>().anchor = TextAnchor.LowerLeft;
    }
}
