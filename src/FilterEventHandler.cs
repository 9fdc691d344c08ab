/// <summary>
/// Internal event handler signature taking the sender and a TextEventArgs2 payload.
/// </summary>
internal delegate void FilterEventHandler(object sender, TextEventArgs2 e);
