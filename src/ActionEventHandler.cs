/// <summary>
/// Internal event handler signature taking the sender and an ActionEventArgs payload.
/// </summary>
internal delegate void ActionEventHandler(object sender, ActionEventArgs e);
