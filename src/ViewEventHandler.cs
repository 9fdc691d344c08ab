/// <summary>
/// Internal event handler signature whose event data is a TreeNodeEventArgs3 instance.
/// </summary>
internal delegate void ViewEventHandler(object sender, TreeNodeEventArgs3 e);
