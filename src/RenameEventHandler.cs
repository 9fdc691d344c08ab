/// <summary>
/// Internal event handler signature taking the sender and a TreeNodeEventArgs2 payload.
/// </summary>
internal delegate void RenameEventHandler(object sender, TreeNodeEventArgs2 e);
