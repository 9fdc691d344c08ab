/// <summary>
/// Internal event handler signature that passes a ValueHolder object as event data.
/// </summary>
internal delegate void SelectionEventHandler(object sender, ValueHolder e);
