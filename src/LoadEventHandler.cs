/// <summary>
/// Internal event handler signature whose event data is a StringEventArgs instance.
/// </summary>
internal delegate void LoadEventHandler(object sender, StringEventArgs e);
