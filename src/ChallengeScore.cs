/// <summary>
/// The last stage number of the stage-to-track table (DataManager.SetStageRaceTrackTable).
/// </summary>
public enum ChallengeScore
{
	Hakone = 40,
}
