/// <summary>
/// The login results GameManager tells apart, as Common.ErrorCode numbers them: NONE is success,
/// a token that the login server could not check is reported like a lost network, and an answer
/// that did not decode is a bad protocol.
/// </summary>
public enum NetError : short
{
	NONE = Common.ErrorCode.SUCCESS,
	SELVASAPI_TOKEN_VALIDATE_FAILED = 10002,
	CLIENT_EXC_BAD_PROTOCOL = Common.ErrorCode.LOBBY_DESERIALIZE_ERROR,
	CLIENT_EXC_UNEXPECTED_MSG_TYPE = Common.ErrorCode.AUTH_DESERIALIZE_ERROR
}
