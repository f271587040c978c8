// Stand-in for the push SDK's IOSPushOption, the base class of the game's AndroidPushOption. The game
// uses none of its own members, so it holds no data of its own.
public class IOSPushOption
{
}
