/// <summary>
/// Internal event handler signature taking the sender and a LabelChangedEventArgs payload.
/// </summary>
internal delegate void StatusEventHandler(object sender, LabelChangedEventArgs e);
