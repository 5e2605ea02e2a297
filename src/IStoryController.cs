/// <summary>
/// What the HUD asks of the mode that runs a stage (StoryController for story missions).
/// </summary>
public interface IStoryController
{
    bool isOver { get; }
}
