/// <summary>
/// Internal event handler signature that passes a TreeNodeState object as event data.
/// </summary>
internal delegate void SortEventHandler(object sender, TreeNodeState e);
