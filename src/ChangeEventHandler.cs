/// <summary>
/// Public event handler signature whose event data is a ColorEventArgs2 instance.
/// </summary>
public delegate void ChangeEventHandler(object sender, ColorEventArgs2 e);
