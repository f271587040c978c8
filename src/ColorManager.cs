using Common;
using UnityEngine;

/// <summary>
/// Holds shared colour constants as static fields; the MonoBehaviour itself does nothing per frame,
/// so the values are usable without any instance in the scene.
/// </summary>
public class ColorManager : MonoBehaviour
{
    public static Color color_1 = new Color(1f, 1f, 1f, 1f);
    public static Color color_2 = new Color(0.75686276f, 0.75686276f, 0.75686276f, 1f);
    public static Color color_3 = new Color(0.49803922f, 0.49803922f, 0.49803922f, 1f);
    public static Color color_4 = new Color(0.88235295f, 0.68235296f, 0.18039216f, 1f);
    public static Color color_5 = new Color(0.3529412f, 0.6f, 0.9098039f, 1f);
    public static Color color_6 = new Color(0.50980395f, 0.37254903f, 0.105882354f, 1f);
    public static Color color_7 = new Color(0.80784315f, 0.3254902f, 0.05882353f, 1f);

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
