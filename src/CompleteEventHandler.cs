/// <summary>
/// Public event handler signature that receives the sender plus FontChangedEventArgs data.
/// </summary>
public delegate void CompleteEventHandler(object sender, FontChangedEventArgs e);
