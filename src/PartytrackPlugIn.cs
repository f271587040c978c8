using Party;

/// <summary>
/// Reports a tracked activity to the Partytrack SDK the first time this player does it.
/// </summary>
public static class PartytrackPlugIn
{
	public static void SendEvent(PartytrackData.Activity activity)
	{
		if (PartytrackData.instance.MarkPlayed(activity))
			Partytrack.sendEvent(activity.ToString());
	}
}
