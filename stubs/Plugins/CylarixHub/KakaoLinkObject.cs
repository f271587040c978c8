// Stand-in for the Kakao link message of the Cylarix hub SDK: what SendKakaoLink sends.
public class KakaoLinkObject
{
	public string ButtonText;
	public string LabelText;
	public string ImageUrl;
	public int ImageWidth;
	public int ImageHeight;
}
