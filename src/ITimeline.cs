/// <summary>
/// A view of the clan timeline chat: WRTCylarixHubListener passes the hub's timeline callbacks,
/// each with the hub's JSON answer, to the one view registered with it.
/// </summary>
public interface ITimeline
{
	void OnInitTimeline(string msg);
	void OnGetTimelineList(string msg);
	void OnNewTimeline(string msg);
	void OnRefreshTimeline(string msg);
	void OnSendTimelineMessage(string msg);
	void OnFailedToSendTimelineMessage(string msg);
}
