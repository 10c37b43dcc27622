/// <summary>
/// Event names of the opera (story) scenes, dispatched by name through EventDispatcher.GameWorld
/// (CFightStage.ActionChooseNameConfirm). An event's name is its own text.
/// </summary>
public static class COperaEvents
{
	public const string operaChooseNameConfirm = "operaChooseNameConfirm";
}
