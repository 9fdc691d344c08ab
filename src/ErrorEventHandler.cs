/// <summary>
/// Internal event handler signature whose event data is an ItemEventArgs instance.
/// </summary>
internal delegate void ErrorEventHandler(object sender, ItemEventArgs e);
