/// <summary>
/// Internal event handler signature that passes a SelectionState object as event data.
/// </summary>
internal delegate void ProgressEventHandler(object sender, SelectionState e);
